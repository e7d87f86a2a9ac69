/*
 * Fills a pickup panel for a gear-set gacha feature. It shows the chosen stage's attack, HP and
 * total power, and places four pooled gear icons. It also lists the five attack and five defence
 * attribute values, each ordered from highest to lowest. Calling Setup again returns the earlier
 * icons to the pool before making new ones, and OnDestroy returns them too.
 */
using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;
using System;

namespace Simulation
{
    public class SimUIGachaPickupListSet : MonoBehaviour
    {
        [SerializeField]
        private Transform[] _trsIcons;

        [SerializeField]
        private UILabel _attack;

        [SerializeField]
        private UILabel _hp;

        [SerializeField]
        private UILabel _totalPower;

        [SerializeField]
        private AttributeInfo[] _attributes;

        [SerializeField]
        private AttributeInfo[] _attributesDefence;

        private List<SimUIGearIcon> _icons = new List<SimUIGearIcon>();

        private List<SimJsonGearData> _gearDatas = new List<SimJsonGearData>();

        public List<SimUIGearIcon> icons { get { return _icons; } }
        public List<SimJsonGearData> gearDatas { get { return _gearDatas; } }

        /// <summary>
        /// revIndex picks the gearSet entry to show, with 0 being the first. A null feature, or any
        /// cell other than 1, only hides the object.
        /// </summary>
        public void Setup(SimJsonGachaFeatureData featureData, int revIndex = 0)
        {
            if (featureData == null || featureData.cell != 1)
            {
                gameObject.SetActive(false);
                return;
            }

            gameObject.SetActive(true);
            _attack.text = featureData.gearSet[revIndex].power.ToString();
            _hp.text = featureData.gearSet[revIndex].hp.ToString();
            _totalPower.text = featureData.gearSet[revIndex].totalPower.ToString();
            // The icon list is appended to rather than replaced, so earlier pooled icons must go
            // back first.
            release_();
            _gearDatas.Clear();
            _gearDatas.Add(featureData.gearSet[revIndex].head);
            _gearDatas.Add(featureData.gearSet[revIndex].armor);
            _gearDatas.Add(featureData.gearSet[revIndex].gauntlet);
            _gearDatas.Add(featureData.gearSet[revIndex].weapon);
            // Exactly four icons are made, in the order head, armor, gauntlet, weapon, so
            // _trsIcons needs at least four anchors.
            for (int i = 0; i < 4; ++i)
            {
                _icons.Add(SimObjectPool.CreateGearIcon(_trsIcons[i]));
                _icons[i].Setup(_gearDatas[i], false, false);
            }

            // 属性攻撃
            List<AttributeData> powers = new List<AttributeData>();
            powers.Add(new AttributeData { id = 1, num = featureData.gearSet[revIndex].attackFire });
            powers.Add(new AttributeData { id = 2, num = featureData.gearSet[revIndex].attackWater });
            powers.Add(new AttributeData { id = 3, num = featureData.gearSet[revIndex].attackWood });
            powers.Add(new AttributeData { id = 5, num = featureData.gearSet[revIndex].attackDark });
            powers.Add(new AttributeData { id = 4, num = featureData.gearSet[revIndex].attackLight });
            // Orders entries by num, highest first. With fire 30 and water 50, water's entry comes
            // first and fills the first slot.
            powers.Sort((p, q) => -(p.num - q.num));
            // Slots are filled by position from the five sorted entries, so this array can hold no
            // more than five.
            for (int i = 0; i < _attributes.Length; ++i)
            {
                _attributes[i]._label.text = powers[i].num.ToString();
                _attributes[i]._sprite.spriteName = "spr_attribute_{0}".FormatString(SimIconUtil.GetAttributePostFix(powers[i].id));
            }

            // 属性防御
            List<AttributeData> defences = new List<AttributeData>();
            defences.Add(new AttributeData { id = 1, num = featureData.gearSet[revIndex].defenceFire });
            defences.Add(new AttributeData { id = 2, num = featureData.gearSet[revIndex].defenceWater });
            defences.Add(new AttributeData { id = 3, num = featureData.gearSet[revIndex].defenceWood });
            defences.Add(new AttributeData { id = 5, num = featureData.gearSet[revIndex].defenceDark });
            defences.Add(new AttributeData { id = 4, num = featureData.gearSet[revIndex].defenceLight });
            defences.Sort((p, q) => -(p.num - q.num));
            for (int i = 0; i < _attributesDefence.Length; ++i)
            {
                _attributesDefence[i]._label.text = defences[i].num.ToString();
                _attributesDefence[i]._sprite.spriteName = "spr_attribute_{0}".FormatString(SimIconUtil.GetAttributePostFix(defences[i].id));
            }
        }

        /// <summary>
        /// Returns each non-null pooled icon to the pool, then empties the list.
        /// </summary>
        private void release_()
        {
            for (int i = 0; i < _icons.Count; ++i)
            {
                if (_icons[i] != null)
                {
                    SimObjectPool.ReleaseGearIcon(_icons[i]);
                    _icons[i] = null;
                }
            }
            _icons.Clear();
        }

        void OnDestroy()
        {
            release_();
        }

        /// <summary>
        /// Serializable so each label and sprite pair can be assigned in the inspector.
        /// </summary>
        [Serializable]
        private class AttributeInfo
        {
            public UILabel _label;
            public UISprite _sprite;
        }

        /// <summary>
        /// One attribute's id, which picks its sprite, and its value, which is used for sorting and
        /// the label.
        /// </summary>
        private class AttributeData
        {
            public int id;
            public int num;
        }
    }
}
