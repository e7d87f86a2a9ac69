/*
 * Shows a gear's level, maximum level, burst name, name, current awake ability and orb slots.
 * Setup colors the level red when it is below the base limit level and then draws the orb slots.
 * SetupOrb marks an empty slot red when it only opens at an awake stage the gear has not reached,
 * and instantiates an orb icon for each filled slot.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// 武器屋_武具進化 武具進化ウィンドウ
    /// 対象武具のパラメーターを表示する
    /// </summary>
    public class SimUIEvolutionParam : MonoBehaviour
    {
        private SimUIOrbIcon[] orbIcon_ = new SimUIOrbIcon[8];
        [SerializeField]
        private Transform _iconRoot;
        public Transform iconRoot
        {
            get { return _iconRoot; }
        }

        [SerializeField]
        private UILabel _levelLabel;
        [SerializeField]
        private UILabel _maxLevelLabel;
        [SerializeField]
        private UILabel _gearBurstLabel;
        [SerializeField]
        private UILabel _abilityLabel;
        [SerializeField]
        private UILabel _nameLabel;
        [SerializeField]
        private Transform[] _orbRoot;
        [SerializeField]
        private UISprite[] _orbSprite;

        public void Setup(SimJsonGearData gearData, bool isEvolution = false)
        {
            // The limit is taken with no exceed. Passing isEvolution sets it to 0, so any
            // non-negative level shows white.
            int limitLevel = SimGearLevelUtil.getLimitLevelMax(SimBaseDataUtil.GetBaseData(gearData), 0);
            if (isEvolution)
            {
                limitLevel = 0;
            }

            if (gearData.level >= limitLevel)
            {
                _levelLabel.color = Color.white;
            }
            else
            {
                _levelLabel.color = Color.red;
            }

            _levelLabel.text = SysTextData.GetText("profile_level") + " " + gearData.level.ToString();
            // The maximum level shown takes the gear's own exceedLimit into account.
            _maxLevelLabel.text = SysTextData.GetText("equip_max_level", SimGearLevelUtil.getLimitLevelMax(SimBaseDataUtil.GetBaseData(gearData), gearData.exceedLimit).ToString());
            _gearBurstLabel.text = SimBaseDataUtil.GetBaseData(gearData).gearBurstName;
            _nameLabel.text = SimBaseDataUtil.GetBaseData(gearData).name;
            if (SimBaseDataUtil.GetBaseData(gearData).awake.Length > 0)
            {
                // The ability shown is the awake entry at the gear's current awakeCount.
                _abilityLabel.text = SimBaseDataUtil.GetBaseData(gearData).awake[gearData.awakeCount].abilityName;
            }
            else
            {
                _abilityLabel.text = string.Empty;
            }

            SetupOrb(gearData);
        }

        private void SetupOrb(SimJsonGearData gearData)
        {
            for (int i = 0; i < gearData.orb.Length; i++)
            {
                bool AbilityUp = false;
                bool flag = false;
                int j = 0;
                // Slots 0 to 3 give a negative Num and are never red. For a later slot, j ends at
                // the index of the first awake entry whose orbSlotOpen[i-4] is above 0. Example:
                // for slot 5, Num is 1; if awake[1] is the first entry with orbSlotOpen[1] > 0,
                // then j is 1, and with awakeCount 0 and slotLevel 0 the slot turns red.
                int Num = i - 4;
                foreach (SimJsonGearAwakeBaseData gearAwake in SimBaseDataUtil.GetBaseData(gearData).awake)
                {
                    if (Num >= 0 && gearAwake.orbSlotOpen.Length > Num && gearAwake.orbSlotOpen[Num] > 0)
                    {
                        AbilityUp = true;
                        break;
                    }
                    ++j;
                }
                if (AbilityUp && gearData.awakeCount < j)
                {
                    flag = true;
                }
                if (gearData.orb[i].slotLevel == 0 && flag)
                {
                    _orbSprite[i].color = Color.red;
                }
                else
                {
                    _orbSprite[i].color = Color.white;
                }
                // The sprite name is built from the slot level.
                _orbSprite[i].spriteName = "spr_orb_slot_s_" + gearData.orb[i].slotLevel;

                // An orb id of 0 means the slot is empty, so no icon is created.
                if (gearData.orb[i].id == 0)
                {
                    continue;
                }

                // A new orb icon is instantiated on every call, with no check for one already
                // under this root.
                SimUIOrbIcon icon = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIOrbIcon.prefab").InstantiateAsChild(_orbRoot[i]).GetComponent<SimUIOrbIcon>();
                orbIcon_[i] = icon;
                orbIcon_[i].Setup(gearData.orb[i]);
                orbIcon_[i].showType = false;
            }
        }
    }
}
