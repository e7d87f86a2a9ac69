/*
 * Fills and switches a gear detail screen built from serialized UI parts. Setup takes one
 * SimJsonGearData and looks up its base record through SimBaseDataUtil. It then writes the name,
 * icon, monster texture, orb slots, stat panel, potential icons, bow or cannon affect, rod and
 * ex-affect plates and moncore info. At its end it returns the panels to the gear view and resets
 * zoom. The Switch methods flip panels afterwards, treating the attribute panel, potential plate,
 * rod plate, affect plate and moncore detail as alternatives, so Setup must run first for the
 * plates to hold this gear's data. SwitchMoncoreParam hides or restores the same objects that the
 * end of Setup shows.
 */
using DRAROTEC;
using System;
using System.Linq;
using UnityEngine;

namespace Simulation
{
	public class SimUIDetailGearProfile : MonoBehaviour
	{
		[SerializeField] private                SimUIDetailOrbPlates                    _orbPlates;
		[SerializeField] private                SimUIDetailMiniOrbPlates                _miniOrbPlates;
		[SerializeField] private                SimUIDetailParameter                    _parameterAttack;
		[SerializeField] private                SimUIDetailParameter                    _parameterDefence;
		/// <summary>
		/// One object per orb slot, matched by index to the base data's orbSlotInfo. Setup reads
		/// orbSlotInfo[index] for every element, so that array must be at least as long as this
		/// one.
		/// </summary>
		[SerializeField] private                GameObject[]                            _goOrbSlots;
		[SerializeField] private                Transform                               _rootIcon;
		[SerializeField] private                UILabel                                 _labelName;
		[SerializeField] private                SimUIButton                             _buttonFavorite;
		[SerializeField] private                SimUIButton                             _buttonAwake;
		[SerializeField] private                SimUIButton                             _buttonStrengthen;
		[SerializeField] private                SimUIButton                             _buttonEvolve;
		[SerializeField] private                SimUIButton                             _buttonZoom;
		[SerializeField] private                Animation                               _zoomAnimation;
		[SerializeField] private                UISprite                                _zoomIn;
		[SerializeField] private                UISprite                                _zoomOut;
		[SerializeField] private                UILabel                                 _labelFavorite;
		[SerializeField] private                UISprite                                _spriteFavorite;
		/// <summary>
		/// Setup gives every label here the same ability heading text.
		/// </summary>
		[SerializeField] private                UILabel[]                              _labelAbilityTitle;
		[SerializeField] private                SimUITextureLoader                      _texMonster;
		[SerializeField] private                UISprite                                _spriteAffect;
		[SerializeField] private                UILabel                                 _labelAffect;
		[SerializeField] private                UILabel                                 _labelClass;
		[SerializeField] private                UILabel                                 _labelFamily;
		[SerializeField] private                SimUIButton                             _buttonOrbOk;
		[SerializeField] private                SimUIPotentialButton                    _potentialButton;
		[SerializeField] private                GameObject                              _goAttribute;
		[SerializeField] private                SimUIPotentialPlate                     _potentialPlate;
		/// <summary>
		/// Setup fills these potential icon holders from the front. Holders beyond the number of
		/// potentials have their texture disabled.
		/// </summary>
		[SerializeField] private                SimUITextureLoader[]                    _texPotentials;
		[SerializeField] private                SimUIButton                             _buttonDetailBurst;
		[SerializeField] private                SimUIButton                             _buttonDetailAbility;
		[SerializeField] private                SimUIButton                             _buttonSkillMatch;
		[SerializeField] private                SimUIButton                             _buttonOrbSlot;
		[SerializeField] private                SimUIButton                             _buttonOrbSlotClose;
		[SerializeField] private                SimUIButton                             _buttonRod;
		[SerializeField] private                SimUIRodPlate                           _rodPlate;
		[SerializeField] private                SimUIButton                             _buttonOrbEquip;
        [SerializeField] private                SimUIButton                             _buttonOrbSlotStrength;
		[SerializeField]                        UILabel                                 _labelCategory;
		[SerializeField] private                UISprite                                _spriteAffectIcon;
		[SerializeField] private                UILabel                                 _labelAffectEx;
		[SerializeField] private                SimUIButton                             _buttonAffect;
		[SerializeField] private                SimUIAffectExPlate                      _affectPlate;
		        /// <summary>
		        /// SetOrbTrailFreePeriode writes this label's text but toggles its parent
		        /// GameObject, so the label must have a parent transform.
		        /// </summary>
		        public  UILabel                                                         _orbToreruPeriode;
		[SerializeField] private                UISprite								_spriteEffectiveHideType;
		[SerializeField] private                UILabel									_labelEffectiveHideType;
        /// <summary>
        /// May be left unassigned in the inspector. Setup then looks it up by the name btn_moncore
        /// and keeps what it finds.
        /// </summary>
        [SerializeField] private                SimUIButton                             _moncoreButton;
        [SerializeField] private                UILabel                                 _moncoreLevel;
        [SerializeField] private                UILabel                                 _moncoreLevelLabel;
		[SerializeField] private                GameObject                              _moncoreDetail;
        [SerializeField] private                SimUIEquipMoncore                       _uiEquipMoncore;
        [SerializeField] private                GameObject                              _gearAbility;
        [SerializeField] private                GameObject                              _gearBurst;
		/// <summary>
		/// May be left unassigned. Setup then looks it up by the name btn_strengthen_moncore and
		/// keeps what it finds.
		/// </summary>
		[SerializeField] private                SimUIButton                             _moncoreStrButton;
		/// <summary>
		/// Extra objects that Setup shows together with the gear view and SwitchMoncoreParam hides
		/// or restores along with it. Null entries are skipped.
		/// </summary>
		[SerializeField] private              GameObject[]                _gearDetailObjList;

        /// <summary>
        /// Icon instance created by the last Setup call, kept so the next Setup can destroy it
        /// before building a new one.
        /// </summary>
        private SimUIGearIcon gearIcon_;

        public SimUIDetailOrbPlates orbPlates
        {
            get { return _orbPlates; }
        }

        public SimUIDetailMiniOrbPlates miniOrbPlates
        {
            get { return _miniOrbPlates; }
        }

        public SimUIDetailParameter parameterAttack
        {
            get { return _parameterAttack; }
        }

        public SimUIDetailParameter parameterDefence
        {
            get { return _parameterDefence; }
        }

        public SimUIButton buttonFavorite
		{
            get { return _buttonFavorite; }
		}

        public SimUIButton buttonAwake
		{
            get { return _buttonAwake; }
		}

        public SimUIButton buttonStrengthen
		{
            get { return _buttonStrengthen; }
		}

        public SimUIButton buttonEvolve
		{
            get { return _buttonEvolve; }
		}

        public SimUIButton buttonZoom
        {
            get { return _buttonZoom; }
        }

        public Animation zoomAnimation
		{
            get { return _zoomAnimation; }
		}
			
        public SimUIButton buttonOrbOk
        {
            get { return _buttonOrbOk; }
        }

        public SimUIPotentialButton potentialButton
		{
            get { return _potentialButton; }
		}

        public SimUIPotentialPlate potentialPlate
        {
            get { return _potentialPlate; }
        }

        public SimUIButton buttonDetailBurst
		{
            get { return _buttonDetailBurst; }
		}

        public SimUIButton buttonDetailAbility
		{
            get { return _buttonDetailAbility; }
		}

        public SimUIButton buttonSkillMatch
        {
            get { return _buttonSkillMatch; }
        }

        public SimUIButton buttonOrbSlot
        {
            get { return _buttonOrbSlot; }
        }

        public SimUIButton buttonOrbSlotClose
        {
            get { return _buttonOrbSlotClose; }
        }

        public SimUIButton buttonRod
        {
            get { return _buttonRod; }
        }

        public SimUIRodPlate rodPlate
        {
            get { return _rodPlate; }
        }

        public SimUIButton buttonOrbEquip 
		{
            get { return _buttonOrbEquip; }
		}

        public SimUIButton buttonOrbSlotStrength
        {
            get { return _buttonOrbSlotStrength; }
        }

        public SimUIButton buttonAffect
        {
            get { return _buttonAffect; }
        }

        public SimUIAffectExPlate affectPlate
        {
            get { return _affectPlate; }
        }

        public SimUIButton moncoreButton
        {
            get { return _moncoreButton; }
        }

        public UILabel moncoreLevelLabel
        {
            get { return _moncoreLevelLabel; }
        }

		public GameObject moncoreDetail
        {
            get { return _moncoreDetail; }
        }

        public SimUIEquipMoncore uiEquipMoncore
        {
            get { return _uiEquipMoncore; }
        }

		public SimUIButton moncoreStrButton
		{
			get
			{
				return _moncoreStrButton;
			}
		}

		/// <summary>
		/// Rebuilds the whole view for one gear and can be called again for another gear on the
		/// same component. Optional parts are null-checked. _parameterAttack, _parameterDefence,
		/// _goOrbSlots, _labelAbilityTitle, _texPotentials and _gearDetailObjList are used without
		/// checks and must be assigned.
		/// </summary>
		public void Setup(SimJsonGearData gearData)
        {
            if (orbPlates != null)
            {
                orbPlates.Setup(gearData);
            }

            if (miniOrbPlates != null)
            {
                miniOrbPlates.Setup(gearData);
            }

			// _moncoreDetail is switched on here and off again near the end of Setup. Unity's
			// GameObject.Find, used for the two name lookups in between, returns only active
			// objects.
			if(_moncoreDetail != null)
			{
				_moncoreDetail.SetActive(true);
			}

			// When SimHunterUtil.IsWeapon is true the attack panel shows, otherwise the defence
			// panel. Exactly one of the two is active after this block.
			if (SimHunterUtil.IsWeapon(gearData.id))
			{
				_parameterAttack.gameObject.SetActive(true);
				_parameterAttack.Setup(gearData);

				_parameterDefence.gameObject.SetActive(false);
			}
			else
			{
				_parameterAttack.gameObject.SetActive(false);

				_parameterDefence.gameObject.SetActive(true);
				_parameterDefence.Setup(gearData);
			}

			// Re-shows the attribute panel that SwitchDisplyParameter, SetSwitchDisplyParameter or
			// SwitchMoncoreParam may have hidden.
			if (_goAttribute != null)
			{
				_goAttribute.SetActive(true);
			}

			// 頭なら「「Xの獲得スキル」」
			var abilityCommonId = SimBaseDataUtil.GetBaseData(gearData).type != 101 ? "common_ability" : "common_head_ability";
			// abilityCommonId comes from the base data's type: 101 selects common_head_ability,
			// and any other value selects common_ability.
			foreach(var label in _labelAbilityTitle)
			{
				label.text      = SysTextData.GetText(abilityCommonId);
			}

			for (var index = 0; index < _goOrbSlots.Length; index++)
			{
                // A negative orbSlotRarity hides the slot, while zero or above shows it. The
                // sprite name is set either way, e.g. rarity 2 gives spr_orb_slot_s_2.
                _goOrbSlots[index].SetActive(0 <= SimBaseDataUtil.GetBaseData(gearData).orbSlotInfo[index].orbSlotRarity);
                _goOrbSlots[index].GetComponent<UISprite>().spriteName = "spr_orb_slot_s_"+SimBaseDataUtil.GetBaseData(gearData).orbSlotInfo[index].orbSlotRarity.ToString();
			}

			if (_labelName != null)
			{
                _labelName.text = SimBaseDataUtil.GetBaseData(gearData).name;
			}

            // Removes the icon left by a previous Setup so repeated calls don't stack icons under
            // _rootIcon. Unity's Destroy takes effect at the end of the frame, while the reference
            // is cleared at once.
            if (gearIcon_ != null)
            {
                GameObject.Destroy(gearIcon_.gameObject);
                gearIcon_ = null;
            }

			if (_rootIcon != null)
			{
				const string PATH   = "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab";

                // A fresh instance is made on each call from the prefab path above and parented to
                // _rootIcon. The two false flags go straight to SimUIGearIcon.Setup.
                gearIcon_ = SimResourceManager.GetPrefab(PATH).InstantiateAsChild(_rootIcon).GetComponent<SimUIGearIcon>();
                gearIcon_.Setup(gearData, false, false);
			}

			if (_texMonster != null)
			{
                // The monster id is reduced to its item base id and zero-padded to seven digits,
                // e.g. base id 1234 gives mo_0001234_L.png.
                _texMonster.filename = string.Format("Assets/DLC/2DTextures/Monster_Icon_Large/mo_{0:D7}_L.png", SimItemUtil.GetItemBaseId(SimBaseDataUtil.GetBaseData(gearData).monsterId));
			}

			if (_spriteAffect != null)
			{
				// The gear's affectId record drives this panel. Type 115 is passed as isBow and
				// 116 as isCannon, and any other type hides the panel inside SetupBowAffect.
				SetupBowAffect(SimBaseDataUtil.GetGearAffectBaseData(SimBaseDataUtil.GetBaseData(gearData).affectId), SimBaseDataUtil.GetBaseData(gearData).type == 115 ? true : false, SimBaseDataUtil.GetBaseData(gearData).type == 116 ? true : false);
			}

			if (_buttonRod != null)
			{
				// Only type 117 gets rod plate data. For other types SetupRod hides the plate and
				// marks the button as not displayed.
				SetupRod(gearData, SimBaseDataUtil.GetBaseData(gearData).type == 117 ? true : false);
			}

			if (_buttonAffect != null)
			{
				// Must run before the affect button check near the end of Setup, which reads
				// _affectPlate.affectExInfo after this call has run _affectPlate.Setup.
				SetupExAffect(gearData);
			}

			if (_spriteEffectiveHideType != null)
			{
				SetupHideEffective(gearData);
			}
			if (_labelClass != null)
			{
				_labelClass.text = SimBaseDataUtil.GetBaseData(gearData).classisText;
			}
			if (_labelFamily != null)
			{
				_labelFamily.text = SimBaseDataUtil.GetBaseData(gearData).familiaText;
			}
			if (_labelCategory != null)
			{
				_labelCategory.text = SimBaseDataUtil.GetGearCategoryData(SimBaseDataUtil.GetBaseData(gearData)).name;
			}

			if(_potentialButton != null)
			{
				_potentialButton.Setup(SimBaseDataUtil.GetBaseData(gearData));
			}

			// Name lookup fallback for an unassigned field. Once found, the reference is stored
			// and later calls skip the search. If no active object has that name, the field stays
			// null.
			if(_moncoreStrButton == null)
			{
				if(GameObject.Find("btn_strengthen_moncore") != null)
				{
					_moncoreStrButton = GameObject.Find("btn_strengthen_moncore").GetComponent<SimUIButton>();
				}
			}

			var gearBaseData      = SimBaseDataUtil.GetBaseData(gearData);
			var potentialBaseData = SimBaseDataUtil.GetGearGvGPotentialBaseData(gearBaseData);
			// Pairs icons with potentials up to the shorter of the two lengths. For example, 4
			// holders and 2 potentials fill holders 0 and 1, and the next loop disables 2 and 3.
			var minIndex          = Math.Min(_texPotentials.Length, potentialBaseData.Length);
			for (var index = 0; index < minIndex; index++)
			{
				_texPotentials[index].texture.enabled = true;
				// The icon id is zero-padded to eight digits in the file name.
				_texPotentials[index].filename        = "Assets/DLC/2DTextures/Potential_Icon/potential_icon_{0:D8}.png".FormatString(potentialBaseData[index].iconId);

			}
			for (var index = minIndex; index < _texPotentials.Length; index++)
			{
				_texPotentials[index].texture.enabled = false;
			}

			if(_moncoreButton == null)
			{
				if(GameObject.Find("btn_moncore") != null)
				{
					_moncoreButton = GameObject.Find("btn_moncore").GetComponent<SimUIButton>();
				}
			}
			SimJsonAbilityMoncoreBaseData[] moncoreBaseData = SimBaseDataUtil.GetMoncoreBaseData(SimBaseDataUtil.GetBaseData(gearData).monsterId);
			// A monster with no moncore records hides the moncore button. With records, the button
			// shows and the level label reads e.g. モンコアLv5 for moncoreLevel 5.
			if(moncoreBaseData.Length > 0)
			{
				if(_moncoreButton != null)
				{
					_moncoreButton.gameObject.SetActive(true);
				}
				if(_moncoreLevel != null)
				{
					_moncoreLevel.text = "モンコアLv" + gearData.moncoreLevel;
				}
				if(_uiEquipMoncore != null)
				{
					_uiEquipMoncore.SetupParameter(gearData);
				}
			}
			else
			{
				if(_moncoreButton != null)
				{
					_moncoreButton.gameObject.SetActive(false);
				}
			}

			// Closes the moncore detail opened at the top, so Setup ends in the gear view rather
			// than the moncore view.
			if(_moncoreDetail != null)
			{
				_moncoreDetail.SetActive(false);
			}

            // From here on Setup reverses what SwitchMoncoreParam hides. These blocks only switch
            // objects on; when a condition below is false, the potential, rod or affect button
            // keeps the state it already had.
            if(_gearAbility != null)
            {
                _gearAbility.SetActive(true);
            }

            if(_gearBurst != null)
            {
                _gearBurst.SetActive(true);
            }

            if(_buttonAwake != null)
            {
                _buttonAwake.gameObject.SetActive(true);
            }

            if(_buttonStrengthen != null)
            {
                _buttonStrengthen.gameObject.SetActive(true);
            }

            if(_buttonEvolve != null)
            {
                _buttonEvolve.gameObject.SetActive(true);
            }

            // The potential button shows only for gear with at least one GvG potential id.
            // gvgPotentialIds must not be null.
            if(SimBaseDataUtil.GetBaseData(gearData).gvgPotentialIds.Length > 0)
            {
                if(_potentialButton != null)
                {
                    _potentialButton.gameObject.SetActive(true);
                }
            }

            if(SimBaseDataUtil.GetBaseData(gearData).type == 117)
            {
                if(_buttonRod != null)
                {
                    _buttonRod.gameObject.SetActive(true);
                }
            }

            // affectExInfo here is the value left by SetupExAffect earlier in this call. If
            // _buttonAffect is unassigned, SetupExAffect was skipped, but then this block does
            // nothing either.
            if(_affectPlate != null)
            {
                if(_affectPlate.affectExInfo != null)
                {
                    if(_buttonAffect != null)
                    {
                        _buttonAffect.gameObject.SetActive(true);
                    }
                }
            }

            // 追加したゲームオブジェクトにSetActiveの調整
            for(int i = 0; i < _gearDetailObjList.Length; i++)
            {
                if(_gearDetailObjList[i] != null)
                {
                    _gearDetailObjList[i].SetActive(true);
                }
            }

			// Resets the zoom button to its zoom-in state for each new gear.
			SetupZoom();
        }

        /// <summary>
        /// The favorite flag chooses both the label text key and the lock or open icon; nothing
        /// else is touched.
        /// </summary>
        public void SetupFavorite(bool isFavorite)
		{
            _labelFavorite.text = SysTextData.GetText(isFavorite ? "equip_cancell" : "equip_sign_up");
            _spriteFavorite.spriteName = isFavorite ? "spr_icon_lock" : "spr_icon_open";
		}

        /// <summary>
        /// buttonNo tells the zoom button's two states apart: 0 goes with the zoom-in sprite and 1
        /// with the zoom-out sprite. Nothing happens when no zoom button is assigned.
        /// </summary>
        public void SetupZoom(bool isZoom = true)
        {
            if (_buttonZoom == null) { return; }

            if (isZoom)
            {
                _buttonZoom.buttonNo = 0;
                _zoomIn.gameObject.SetActive(true);
                _zoomOut.gameObject.SetActive(false);
            }
            else
            {
                _buttonZoom.buttonNo = 1;
                _zoomIn.gameObject.SetActive(false);
                _zoomOut.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 装備のサブ情報にタグ設定.
        /// </summary>
        public void SetupBowAffect(SimJsonGearAffectBaseData affectBase, bool isBow, bool isCannon)
        {
            // Only bow or cannon gear uses this panel. Any other call clears the label and hides
            // the sprite.
            if (!isBow && !isCannon)
            {
                _spriteAffect.gameObject.SetActive(false);
                _labelAffect.text = string.Empty;
                return;
            }

			string add = string.Empty;
			_spriteAffect.gameObject.SetActive(true);

			// Known affect ids set both the sprite and a text prefix. The bow ids append a
			// full-width space so the level text that follows stays separated.
			switch(affectBase.parameter.affectId)
			{
				case 4:     // 毒.
					_spriteAffect.spriteName = "spr_icon_bow_poison";
					add = SysTextData.GetText("affect_poison") + "　";
					break;
				case 5:
					_spriteAffect.spriteName = "spr_icon_bow_darkness";
					add = SysTextData.GetText("affect_darkness") + "　";
					break;
				case 6:
					_spriteAffect.spriteName = "spr_icon_bow_weak";
					add = SysTextData.GetText("affect_weak") + "　";
					break;
				case 114:       // 火.
					_spriteAffect.spriteName = "spr_icon_cannon_fire";
					add = SysTextData.GetText("affect_fire");
					break;
				case 115:       // 氷.
					_spriteAffect.spriteName = "spr_icon_cannon_ice";
					add = SysTextData.GetText("affect_ice");
					break;
                case 116:
                    _spriteAffect.spriteName = "spr_icon_cannon_tree";
                    add = SysTextData.GetText("affect_tree");
					break;

				// For unknown ids a bow still shows the plain bow sprite with only its level,
				// while a cannon hides the panel entirely.
				default:
					if(isBow == true)
					{
						_spriteAffect.spriteName = "spr_icon_bow";
					}
					else if(isCannon == true)
					{
						_spriteAffect.gameObject.SetActive(false);
						_labelAffect.text = string.Empty;
						return;
					}
					break;
			}

			_labelAffect.text = add;

			// Bow level is the profile_level text followed by the number, so level 3 appends that
			// text plus 3. Cannon level is a text key padded to two digits, so level 3 looks up
			// affect_level03.
			if(isBow == true)
			{
                _labelAffect.text += SysTextData.GetText("profile_level") + affectBase.level.ToString();
			}
			else if(isCannon == true)
			{
				_labelAffect.text += SysTextData.GetText("affect_level" + string.Format("{0:D2}", affectBase.level));
			}
        }

        /// <summary>
        /// 換装玉の詳細にタグ設定.
        /// </summary>
        public void SetupRod(SimJsonGearData gearData, bool isRod)
        {
            // The plate always starts hidden, and SwitchDisplyRodInfo opens it later. The button's
            // isDisplay records whether this gear has rod data.
            _rodPlate.gameObject.SetActive(false);
            if (!isRod) 
			{
                _buttonRod.isDisplay = false;
                return;
            }
            _rodPlate.Setup(SimBaseDataUtil.GetBaseData(gearData), gearData.awakeCount);
            _buttonRod.isDisplay = true;
        }

        /// <summary>
        /// 装飾品スキルの情報にタグ設定.
        /// </summary>
		public void SetupExAffect(SimJsonGearData gearData)
        {
            // The plate stays hidden until SwitchDisplyExAffect opens it. It is still set up here
            // because the button's isDisplay depends on the affectExInfo the plate holds
            // afterwards.
            _affectPlate.gameObject.SetActive(false);
            _affectPlate.Setup(SimBaseDataUtil.GetBaseData(gearData));
            _buttonAffect.isDisplay = (_affectPlate.affectExInfo == null ? false : true);
            _spriteAffectIcon.spriteName = SimIconUtil.GetEquipIconName(SimBaseDataUtil.GetBaseData(gearData));
            // The header text is the gear's type text followed by the breed_skill text.
            _labelAffectEx.text = SimBaseDataUtil.GetBaseData(gearData).typeText + SysTextData.GetText("breed_skill");
        }
		/// <summary>
		/// 属性効果の情報にタグ設定.
		/// </summary>
		public void SetupHideEffective(SimJsonGearData gearData)
		{
			// Both are hidden first so gear without a matching entry shows nothing. Only type 116
			// gear goes further.
			_spriteEffectiveHideType.gameObject.SetActive(false);
			_labelEffectiveHideType.gameObject.SetActive(false);

			SimJsonGearBaseData gearBase = SimBaseDataUtil.GetBaseData(gearData);
			if(gearBase.type != 116)
			{
				return;
			}
			SimJsonGearAffectEx gearAffectEx = SimBaseDataUtil.GetGearAffectEx(gearBase.gearExAffect);
			if(gearAffectEx == null || gearAffectEx.exDatas == null || gearAffectEx.exDatas.Length == 0)
            {
                return;
            }
			// Entries of type 3 with a positive int_1 pick the sprite and text by that value, e.g.
			// int_1 of 2 gives equip_monster_type_2. If several entries match, the last one wins.
			foreach(SimJsonGearAffectExData gearAffectExData in gearAffectEx.exDatas)
			{
				if(gearAffectExData == null || gearAffectExData.type != 3 || gearAffectExData.int_1 <= 0)
				{
					continue;
				}
				_spriteEffectiveHideType.spriteName = "equip_monster_type_" + gearAffectExData.int_1;
				_labelEffectiveHideType.text = SysTextData.GetText("equip_monster_effective_hide_type_" + gearAffectExData.int_1);
				_spriteEffectiveHideType.gameObject.SetActive(true);
				_labelEffectiveHideType.gameObject.SetActive(true);
			}			
		}
        /// <summary>
        /// 性能、属性表示切り替え.
        /// </summary>
        public void SwitchDisplyParameter(SimJsonGearData gearData)
        {
            // The attribute panel's current state drives this toggle. If it is showing, the stat
            // and attribute panels hide and the potential plate shows, and the reverse otherwise.
            // The rod plate is closed in both cases, and _goAttribute must be assigned.
            bool isActive = !_goAttribute.activeSelf;
			if (SimHunterUtil.IsWeapon(gearData.id) == true)
			{
				_parameterAttack.gameObject.SetActive(isActive);
				_goAttribute.SetActive(isActive);
			}
			else
			{
				_parameterDefence.gameObject.SetActive(isActive);
				_goAttribute.SetActive(isActive);
			}

			if (_potentialPlate != null)
			{
				_potentialPlate.gameObject.SetActive(!isActive);
			}

			_rodPlate.gameObject.SetActive(false);
		}
        /// <summary>
        /// 専用詳細情報表示切り替え.
        /// </summary>
        public void SetSwitchDisplyParameter(SimJsonGearData gearData,bool isDisply)
        {
            if (SimHunterUtil.IsWeapon(gearData.id))
            {
                _parameterAttack.gameObject.SetActive(!isDisply);
                _goAttribute.SetActive(!isDisply);
            }
            else
            {
                _parameterDefence.gameObject.SetActive(!isDisply);
                _goAttribute.SetActive(!isDisply);
            }

            if (_potentialPlate != null)
            {
                _potentialPlate.gameObject.SetActive(isDisply);
            }
        }

        /// <summary>
        /// 換装玉情報表示切り替え.
        /// </summary>
        public void SwitchDisplyRodInfo(bool isDisply = true)
        {
            // With the default argument this flips the rod plate. Passing false always leaves it
            // hidden, which is how SwitchMoncoreParam closes it.
            if(_rodPlate != null)
            {
                bool isActive = !_rodPlate.gameObject.activeSelf;
                _rodPlate.gameObject.SetActive(isActive);
                if(!isDisply)
                {
                    _rodPlate.gameObject.SetActive(isDisply);
                }
            }
        }

        /// <summary>
        /// オーブスロット情報表示切り替え.
        /// </summary>
        public void SwitchDisplyOrbSlot(bool isDisply)
        {
            // The full orb plates and mini orb plates are shown as alternatives, and both must be
            // assigned.
            _orbPlates.gameObject.SetActive(isDisply);
            _miniOrbPlates.gameObject.SetActive(!isDisply);
        }

        /// <summary>
        /// 装飾品スキル情報表示切り替え.
        /// </summary>
        public void SwitchDisplyExAffect(bool isDisply = true)
        {
            // Same toggle-or-close pattern as SwitchDisplyRodInfo, applied to the affect plate.
            if(_affectPlate != null)
            {
                bool isActive = !_affectPlate.gameObject.activeSelf;
                _affectPlate.gameObject.SetActive(isActive);
                if (!isDisply)
                {
                    _affectPlate.gameObject.SetActive(isDisply);
                }
            }
        }

        /// <summary>
        /// SetDatetime.
        /// </summary>
        public void SetOrbTrailFreePeriode(SimJsonGearData gearData_)
        {
            // Start, end and current times all come from SysTime.GetDateTime, so the comparison
            // below uses one clock source.
            var startBaseDate = DRAROTEC.SysTime.GetDateTime(SimBaseDataUtil.GetBaseData(gearData_).startTime);
            var endBaseDate   = DRAROTEC.SysTime.GetDateTime(SimBaseDataUtil.GetBaseData(gearData_).endTime);
            var jpDate        = DRAROTEC.SysTime.GetDateTime();

			//開始・終了時間が入っていない場合は非表示
            if (SimBaseDataUtil.GetBaseData(gearData_).startTime == 0 || SimBaseDataUtil.GetBaseData(gearData_).endTime == 0)
            {
                // A zero start or end time hides the period display and skips formatting.
                _orbToreruPeriode.transform.parent.gameObject.SetActive(false);
                return;
            }

			//開始・終了時間が入っている場合は仕様通り
            if (SimBaseDataUtil.GetBaseData(gearData_).startTime != 0 && SimBaseDataUtil.GetBaseData(gearData_).endTime != 0)
            {
                var startCompare = DateTime.Compare(jpDate, startBaseDate);
                var endCompare   = DateTime.Compare(jpDate, endBaseDate);
                var startTime    = string.Format("{0:yyyy/MM/dd}", DRAROTEC.SysTime.GetDateTime(SimBaseDataUtil.GetBaseData(gearData_).startTime));
                var startTime2   = string.Format("{0:HH:mm}", DRAROTEC.SysTime.GetDateTime(SimBaseDataUtil.GetBaseData(gearData_).startTime));
                var endTime      = string.Format("{0:yyyy/MM/dd}", DRAROTEC.SysTime.GetDateTime(SimBaseDataUtil.GetBaseData(gearData_).endTime));
                var endTime2     = string.Format("{0:HH:mm}", DRAROTEC.SysTime.GetDateTime(SimBaseDataUtil.GetBaseData(gearData_).endTime));
                // The text is filled with the yyyy/MM/dd and HH:mm parts of both ends, even when
                // the display ends up hidden.
                _orbToreruPeriode.text = SysTextData.GetText("orb_periode", startTime, startTime2, endTime, endTime2);

                // Shown only while the current time lies between start and end, both inclusive.
                // Before the start or after the end it is hidden.
                if (startCompare >= 0 && endCompare <= 0)
                {
                    _orbToreruPeriode.transform.parent.gameObject.SetActive(true);
                }
                else if (startCompare >= 0 && endCompare >  0)
                {
                    _orbToreruPeriode.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    _orbToreruPeriode.transform.parent.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// モンコア表示切り替え.
        /// </summary>
        public void SwitchMoncoreParam(SimJsonGearData gearData_, bool active = true)
		{
			// active true toggles between the moncore view and the gear view, based on whether
			// _moncoreDetail is showing. active false always closes the moncore view. Unlike in
			// Setup, none of the fields here are null-checked.
			if(active == true)
			{
				if(!_moncoreDetail.activeSelf)
				{
					// Opening the moncore view hides every gear-view panel and button, and closes
					// the rod and affect plates through their close paths.
					_moncoreDetail.SetActive(true);
					SwitchDisplyRodInfo(false);
					SwitchDisplyExAffect(false);
                    _potentialPlate.gameObject.SetActive(false);
                    _parameterAttack.gameObject.SetActive(false);
                    _parameterDefence.gameObject.SetActive(false);
                    _goAttribute.SetActive(false);
                    _gearAbility.SetActive(false);
                    _gearBurst.SetActive(false);
                    _buttonAwake.gameObject.SetActive(false);
                    _buttonStrengthen.gameObject.SetActive(false);
                    _buttonEvolve.gameObject.SetActive(false);
                    _buttonAffect.gameObject.SetActive(false);
                    _buttonRod.gameObject.SetActive(false);
                    _potentialButton.gameObject.SetActive(false);
                    // 追加したゲームオブジェクトにSetActiveの調整
                    for(int i = 0; i < _gearDetailObjList.Length; i++)
                    {
                        if(_gearDetailObjList[i] != null)
                        {
                            _gearDetailObjList[i].SetActive(false);
                        }
                    }
				}
				else
				{
					// Closing restores the gear view under the same conditions Setup uses: the
					// weapon or defence panel, the potential button only with GvG potentials, the
					// rod button only for type 117, and the affect button only when affectExInfo
					// is set. The potential plate is not reopened.
					_moncoreDetail.SetActive(false);
					if (SimHunterUtil.IsWeapon(gearData_.id))
					{
						_parameterAttack.gameObject.SetActive(true);
						_goAttribute.SetActive(true);
					}
					else
					{
						_parameterDefence.gameObject.SetActive(true);
						_goAttribute.SetActive(true);
					}
					if(SimBaseDataUtil.GetBaseData(gearData_).gvgPotentialIds.Length > 0)
					{
						_potentialButton.gameObject.SetActive(true);
					}
					if(SimBaseDataUtil.GetBaseData(gearData_).type == 117)
					{
						_buttonRod.gameObject.SetActive(true);
					}
					if(_affectPlate.affectExInfo != null)
					{
						_buttonAffect.gameObject.SetActive(true);
					}
					_gearAbility.SetActive(true);
					_gearBurst.SetActive(true);
					_buttonAwake.gameObject.SetActive(true);
					_buttonStrengthen.gameObject.SetActive(true);
					_buttonEvolve.gameObject.SetActive(true);
		            // 追加したゲームオブジェクトにSetActiveの調整
		            for(int i = 0; i < _gearDetailObjList.Length; i++)
					{
						if(_gearDetailObjList[i] != null)
						{
							_gearDetailObjList[i].SetActive(true);
						}

                    }	
				}
			}
			else
			{
				// A forced close restores the ability, burst and three action buttons. It does not
				// restore the stat panels, the attribute panel, the other buttons or
				// _gearDetailObjList.
				_moncoreDetail.SetActive(false);
                _gearAbility.SetActive(true);
                _gearBurst.SetActive(true);
                _buttonAwake.gameObject.SetActive(true);
                _buttonStrengthen.gameObject.SetActive(true);
                _buttonEvolve.gameObject.SetActive(true);
			}
		}
    }
}
