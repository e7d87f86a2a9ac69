/*
 * Shows the icon for one gacha capsule result and plays its reveal effects. Setup, for a single
 * item, or SetupGearSet, for a gear set, first calls Initialize to hide every sprite. It then
 * picks the icon sprite and icon Animation, and setupEffect_ picks a CapsuleAnimation row from the
 * serialized table. PlayEffect later plays these choices, either animated or jumped to their end,
 * and IsPlaying and PlayTime let a caller wait on them.
 */
using System;
using UnityEngine;
using DRAROTEC;


namespace Simulation
{
    public class SimUICapsuleIcon : MonoBehaviour
    {
        #region Variable

        /// <summary>
        /// One row of the effect table; setupEffect_ picks the row whose itemType, rarity and hide
        /// all match, falling back to a Default row of the same rarity.
        /// </summary>
        [Serializable]
        public class CapsuleAnimation
        {
            public SimItemType itemType;
            public int rarity;
            public int hide;
            public Animation effect;
        }

        [SerializeField]
        Transform _trsGearIcon;
        [SerializeField]
        Animation _animationGearIcon;
        [SerializeField]
        UISprite _spriteGearIcon;
        public UISprite spriteGearIcon { get { return _spriteGearIcon; } }

        [SerializeField]
        Transform _trsSoulIcon;
        [SerializeField]
        Animation _animationSoulIcon;
        [SerializeField]
        UISprite _spriteSoulIcon;
        public UISprite spriteSoulIcon { get { return _spriteSoulIcon; } }

        [SerializeField]
        Transform _trsGearSetIcon;
        [SerializeField]
        Animation _animationGearSetIcon;
        [SerializeField]
        UISprite _spriteGearSetIcon;
        public UISprite spriteGearSetIcon { get { return _spriteGearSetIcon; } }
        public UISprite spriteGearSetIcon2 { get { return _spriteGearSetIcon2; } }
        public UISprite spriteGearSetIcon3 { get { return _spriteGearSetIcon3; } }

        [SerializeField]
        UISprite _spriteGearSetIcon2;

        [SerializeField]
        UISprite _spriteGearSetIcon3;

        [SerializeField]
        Transform _trsItemIcon;
        [SerializeField]
        Animation _animationItemIcon;
        [SerializeField]
        UISprite _spriteItemIcon;
        public UISprite spriteItemIcon { get { return _spriteItemIcon; } }

        [SerializeField]
        CapsuleAnimation[] _capsuleAnimations;

        /// <summary>
        /// setupEffect_ switches off every effect in this array before PlayEffect activates the
        /// selected one.
        /// </summary>
        [SerializeField]
        Animation[] _effectAnimations;

        int itemId_;
        SimItemType itemType_;
        int rarity_;

        /// <summary>
        /// Row chosen by setupEffect_; it is null when no row matched, and PlayEffect and IsPlaying
        /// then skip it.
        /// </summary>
        CapsuleAnimation capsuleAnimation_;
        Animation iconAnimation_;

        /// <summary>
        /// Extra effect prefab for gear of rarity 4 or more; PlayEffect instantiates it under
        /// trsEffect_.
        /// </summary>
        GameObject prefabEffect_;
        Transform trsEffect_;

        #endregion

        #region Function

        /// <summary>
        /// The icon object is deactivated and reparented under the gear or item transform. Gear
        /// gets the weapon frame sprite, and every other type, Soul and BreedMonster included,
        /// falls into the item branch.
        /// </summary>
        public void Setup(GameObject icon, int itemId, int rarity)
        {
            Initialize();

            itemId_ = itemId;
            itemType_ = SimItemUtil.GetItemType(itemId_);

            icon.SetActive(false);
            switch (itemType_)
            {
                case SimItemType.Gear:
                    {
                        rarity_ = rarity;
                        icon.transform.parent = _trsGearIcon.transform;
                        icon.transform.Initialize();

                        iconAnimation_ = _animationGearIcon;
                        _spriteGearIcon.enabled = true;
                        // Frame suffix by rarity: 4 and above gives gold, 3 gives silver, anything
                        // lower gives normal.
                        _spriteGearIcon.spriteName = "spr_result_ deliverables_weapon_" + (rarity >= 4 ? "gold" : rarity >= 3 ? "silver" : "normal");

                        if (rarity_ >= 4)
                        {
                            // The prefab name takes the rarity clamped to 1..5 as two digits, so
                            // rarity 4 loads _04 and rarity 6 loads _05.
                            prefabEffect_ = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimGearContinuationEff_{0:d2}.prefab".FormatString(Mathf.Clamp(rarity_, 1, 5)));
                            trsEffect_ = _trsGearIcon;
                        }
                    }
                    break;
                case SimItemType.BreedMonster:
                default:
                    {
                        rarity_ = rarity;
                        icon.transform.parent = _trsItemIcon.transform;
                        icon.transform.Initialize();

                        iconAnimation_ = _animationItemIcon;
                        _spriteItemIcon.enabled = true;
                        // Sprite suffix: rarity 4 and above gives 3, rarity 3 gives 2, lower gives
                        // 1, so rarity 2 yields spr_item_01.
                        _spriteItemIcon.spriteName = "spr_item_0" + (rarity >= 4 ? "3" : rarity >= 3 ? "2" : "1");
                    }
                    break;
            }

            setupEffect_(itemType_,rarity_);
        }
        /// <summary>
        /// capsuleColor overrides the rarity used for the effect lookup: 2 forces 7, 0 forces 5,
        /// and any other colour keeps capsuleData.rarity. The first gear-set sprite shows for the
        /// two change effect rates; otherwise colour 2 shows the third sprite, colour 1 the second,
        /// and any other colour the first.
        /// </summary>
        public void SetupGearSet(SimJsonGachaCapsuleData capsuleData)
        {
            Initialize();

            iconAnimation_ = _animationGearSetIcon;
            var rarity = capsuleData.rarity;
            if (capsuleData.capsuleColor == 2)
            {
                rarity = 7;
            }
            if (capsuleData.capsuleColor == 0)
            {
                rarity = 5;
            }
            int hide = getHide(capsuleData);
            if(capsuleData.effectRate == (int)GearGachaAnimationCapsuleColorType.WHITE_CHANGE || capsuleData.effectRate == (int)GearGachaAnimationCapsuleColorType.BLUE_WHITE_CHANGE)
            {
                _spriteGearSetIcon.enabled = true;
            }
            else if(capsuleData.capsuleColor == 2)
            {
                _spriteGearSetIcon3.enabled = true;
            }
            else if(capsuleData.capsuleColor == 1)
            {
                _spriteGearSetIcon2.enabled = true;
            }
            else
            {
                _spriteGearSetIcon.enabled = true;
            }
            setupEffect_(SimItemType.GearSet, rarity, hide);
        }
        /// <summary>
        /// Returns 1 only when effectRate is one of the two change types and capsuleColor is 1 or
        /// 2, which selects the hide=1 rows of the effect table.
        /// </summary>
        int getHide(SimJsonGachaCapsuleData capsuleData)
        {
            if (capsuleData.effectRate == (int)GearGachaAnimationCapsuleColorType.WHITE_CHANGE || capsuleData.effectRate == (int)GearGachaAnimationCapsuleColorType.BLUE_WHITE_CHANGE)
            {
                if (capsuleData.capsuleColor == 2 || capsuleData.capsuleColor == 1)
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Soul is looked up as Item, and rarity is clamped to 1..7, so rarity 9 searches rows with
        /// rarity 7. The Default fallback ignores hide.
        /// </summary>
        public void setupEffect_(SimItemType itemType,int rarity,int hide = 0)
        {
            if (itemType == SimItemType.Soul)
                itemType = SimItemType.Item;
            rarity = Mathf.Clamp(rarity, 1, 7);
            capsuleAnimation_ = _capsuleAnimations.Find(p => p.itemType == itemType && p.rarity == rarity && p.hide == hide);
            if(capsuleAnimation_ == null)
            {
                capsuleAnimation_ = _capsuleAnimations.Find(p => p.itemType == SimItemType.Default && p.rarity == rarity);
            }


            foreach (var animation in _effectAnimations)
                animation.gameObject.SetActive(false);
        }

        /// <summary>
        /// With immediate true, both animations are set to their last frame instead of being
        /// played, and the gear prefab is not spawned. The gear-set sprites are hidden at the end
        /// whichever setup ran.
        /// </summary>
        public void PlayEffect(bool immediate = false)
        {
            if (iconAnimation_ != null)
            {
                if (!immediate)
                {
                    iconAnimation_.Play();
                }
                else
                {
                    iconAnimation_.SetLastFrame();
                }
            }

            if (capsuleAnimation_ != null)
            {
                capsuleAnimation_.effect.gameObject.SetActive(true);
                if (!immediate)
                {
                    capsuleAnimation_.effect.Play();
                }
                else
                {
                    capsuleAnimation_.effect.SetLastFrame();
                }
            }

            if (!immediate && prefabEffect_ != null)
            {
                prefabEffect_.InstantiateAsChild(trsEffect_);
            }

            _spriteGearSetIcon.enabled = false;
            _spriteGearSetIcon2.enabled = false;
            _spriteGearSetIcon3.enabled = false;
        }

        public bool IsPlaying()
        {
            if (iconAnimation_ != null && iconAnimation_.isPlaying == true)
            {
                return true;
            }
            else if (capsuleAnimation_ != null && capsuleAnimation_.effect.isPlaying == true)
            {
                return true;
            }

            return false;
        }

        public float PlayTime()
        {
            // Returns the time of the first AnimationState in the effect, or 0 if it has none.
            // capsuleAnimation_ is used without a null check, so a matching row must have been
            // found.
            foreach (AnimationState state in capsuleAnimation_.effect)
            {
                return state.time;
            }
            return 0f;
        }

        /// <summary>
        /// Both setups call this first, so sprites enabled by an earlier setup do not stay visible.
        /// </summary>
        public void Initialize()
        {
            _trsGearIcon.Initialize();
            _trsSoulIcon.Initialize();
            _trsItemIcon.Initialize();

            _spriteGearIcon.enabled = false;
            _spriteSoulIcon.enabled = false;
            _spriteGearSetIcon.enabled = false;
            _spriteGearSetIcon2.enabled = false;
            _spriteGearSetIcon3.enabled = false;
            _spriteItemIcon.enabled = false;
        }

		#endregion
	}
}
