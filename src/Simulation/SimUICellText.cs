/*
 * Drives a text cell that can show one icon sprite, a count badge or notice badge, and labels for
 * an inactive state. Each icon-type property stores its value and rewrites the single shared
 * sprite, so the property set last decides what is shown. Start re-applies one stored icon type
 * and the stored badge state through those same setters.
 */
using System;

using UnityEngine;

using DRAROTEC;

namespace Simulation {
	public class SimUICellText : SimUICell {

		/// <summary>
		/// All eight icon types start at None and draw into the same _spriteIcon.
		/// </summary>
		private SimCellTextIconType iconType_ = SimCellTextIconType.None;
		private SimEquipCellTextIconType equipIconType_ = SimEquipCellTextIconType.None;
		private SimGearCellTextIconType gearIconType_ = SimGearCellTextIconType.None;
		private SimOrbCellTextIconType orbIconType_ = SimOrbCellTextIconType.None;
		private SimMoncoreCellTextIconType moncoreIconType_ = SimMoncoreCellTextIconType.None;
		private SimSoulCellTextIconType soulIconType_ = SimSoulCellTextIconType.None;
		private SimOrbStrengthCellTextIconType orbStrengthIconType_ = SimOrbStrengthCellTextIconType.None;
		private SimOrbEvolutionCellTextIconType orbEvolutionIconType_ = SimOrbEvolutionCellTextIconType.None;

		/// <summary>
		/// Defaults to true, which makes Start apply iconType_ even when it is None and hide the
		/// sprite. Set it to false before Start if another icon type should survive Start.
		/// </summary>
		private bool isIconType_ = true;
		private int batch_;
		private bool batchNotice_;

		[SerializeField]
		private SimUIButton _button;
		[SerializeField]
		private UILabel _labelText;
		[SerializeField]
		private UISprite _spriteIcon;
		[SerializeField]
		private UILabel _labelBatch;
		[SerializeField]
		private GameObject _goBatch;
		[SerializeField]
		private GameObject _goBatchNotice;
		[SerializeField]
		private GameObject _goInactive;
		[SerializeField]
		private UILabel _labelInactive;
		[SerializeField]
		private UILabel _labelInactiveSub;
		[SerializeField]
		private UILabel _labelNonActiveText;
		[SerializeField]
		private GameObject _goInfoText;
		[SerializeField]
		private UILabel[] _labelInfoText = new UILabel[2];
		[SerializeField]
		private SimUIButton _buttonHelp;

		public SimUIButton button { get { return _button; } }
		public UILabel labelText { get { return _labelText; } }

		#region アイコンタイプ

		public SimCellTextIconType iconType {
			get {
				return iconType_;
			}
			set {
				iconType_ = value;
				if (iconType_ == SimCellTextIconType.None) { _spriteIcon.enabled = false; }
				else {
					_spriteIcon.enabled = true;
					// The sprite name is the prefix plus the enum member's name in lower case; a
					// member named AbcDef gives spr_menu_icon_abcdef. None hides the sprite
					// instead.
					_spriteIcon.spriteName = "spr_menu_icon_" + iconType_.ToString().ToLower();
				}
			}
		}
		public SimEquipCellTextIconType equipIconType {
			get {
				return equipIconType_;
			}
			set {
				equipIconType_ = value;
				if (equipIconType_ == SimEquipCellTextIconType.None) { _spriteIcon.enabled = false; }
				else {
					_spriteIcon.enabled = true;
					// Uses the same scheme with the spr_equip_icon_ prefix, which every icon type
					// below also uses. Members with equal names in two of these enums therefore
					// select the same sprite.
					_spriteIcon.spriteName = "spr_equip_icon_" + equipIconType_.ToString().ToLower();
				}
			}
		}
		public SimGearCellTextIconType gearIconType {
			get {
				return gearIconType_;
			}
			set {
				gearIconType_ = value;
				if (gearIconType_ == SimGearCellTextIconType.None) { _spriteIcon.enabled = false; }
				else {
					_spriteIcon.enabled = true;
					_spriteIcon.spriteName = "spr_equip_icon_" + gearIconType_.ToString().ToLower();
				}
			}
		}
		public SimOrbCellTextIconType orbIconType {
			get {
				return orbIconType_;
			}
			set {
				orbIconType_ = value;
				if (orbIconType_ == SimOrbCellTextIconType.None) { _spriteIcon.enabled = false; }
				else {
					_spriteIcon.enabled = true;
					_spriteIcon.spriteName = "spr_equip_icon_" + orbIconType_.ToString().ToLower();
				}
			}
		}
		public SimMoncoreCellTextIconType moncoreIconType {
			get {
				return moncoreIconType_;
			}
			set {
				moncoreIconType_ = value;
				if (moncoreIconType_ == SimMoncoreCellTextIconType.None) { _spriteIcon.enabled = false; }
				else {
					_spriteIcon.enabled = true;
					_spriteIcon.spriteName = "spr_equip_icon_" + moncoreIconType_.ToString().ToLower();
				}
			}
		}
		public SimSoulCellTextIconType soulIconType {
			get {
				return soulIconType_;
			}
			set {
				soulIconType_ = value;
				if (soulIconType_ == SimSoulCellTextIconType.None) { _spriteIcon.enabled = false; }
				else {
					_spriteIcon.enabled = true;
					_spriteIcon.spriteName = "spr_equip_icon_" + soulIconType_.ToString().ToLower();
				}
			}
		}
		public SimOrbStrengthCellTextIconType orbStrengthIconType {
			get {
				return orbStrengthIconType_;
			}
			set {
				orbStrengthIconType_ = value;
				if (orbStrengthIconType_ == SimOrbStrengthCellTextIconType.None) { _spriteIcon.enabled = false; }
				else {
					_spriteIcon.enabled = true;
					_spriteIcon.spriteName = "spr_equip_icon_" + orbStrengthIconType_.ToString().ToLower();
				}
			}
		}
		public SimOrbEvolutionCellTextIconType orbEvolutionIconType {
			get {
				return orbEvolutionIconType_;
			}
			set {
				orbEvolutionIconType_ = value;
				if (orbEvolutionIconType_ == SimOrbEvolutionCellTextIconType.None) { _spriteIcon.enabled = false; }
				else {
					_spriteIcon.enabled = true;
					_spriteIcon.spriteName = "spr_equip_icon_" + orbEvolutionIconType_.ToString().ToLower();
				}
			}
		}

		#endregion

		#region 獲得数削除

		public int batch {
			get {
				return batch_;
			}
			set {
				batch_ = value;
				_labelBatch.text = value.ToString();
				// The badge shows only for a count above zero. A value of 3 shows "3", while 0 or
				// a negative value hides it. The notice mark is turned off in every case.
				_goBatch.SetActive(value>0);
				_goBatchNotice.SetActive(false);
			}
		}
		public bool batchNotice {
			get {
				return batchNotice_;
			}
			set {
				batchNotice_ = value;
				// The notice clears the count text and shows or hides the badge together with the
				// notice mark.
				_labelBatch.text = string.Empty;
				_goBatch.SetActive(value);
				_goBatchNotice.SetActive(value);
			}
		}
		public bool isIconType {
			get {
				return isIconType_;
			}
			set {
				isIconType_ = value;
			}
		}

		#endregion

		#region 膠囊セル用プロパティ
		public GameObject inactive { get { return _goInactive; } }
		public int openMission {
			set { _labelInactive.text = SysTextData.GetText("mission_clear_open3", value.ToString()); }
		}
		public int labelInactive {
			set { _labelInactive.text = value.ToString(); }
		}
		public int labelInactiveSub {
			set { _labelInactiveSub.text = value.ToString(); }
		}
		public UILabel labelNonActiveText { get { return _labelNonActiveText; } }
		public string labelInfoText {
			set { 
				_goInfoText.SetActive(true);
				// Both labels get the same text, so the array needs at least two entries. The info
				// object is shown here and is never hidden by this class.
				_labelInfoText[0].text = _labelInfoText[1].text = value;
			}
		}
		public SimUIButton buttonHelp { get { return _buttonHelp; } }
		#endregion

		void Start() {
			// Only the first matching type is re-applied: iconType when isIconType is true,
			// otherwise the first non-None of equip, gear, orb, orb strength and orb evolution.
			// Moncore and soul are not checked here.
			if (isIconType) {
				iconType = iconType_;
			}else if(equipIconType_ != SimEquipCellTextIconType.None) {
				equipIconType = equipIconType_;
			} else if(gearIconType_ != SimGearCellTextIconType.None) {
				gearIconType = gearIconType_;
			} else if(orbIconType_ != SimOrbCellTextIconType.None) {
				orbIconType = orbIconType_;
			} else if(orbStrengthIconType_ != SimOrbStrengthCellTextIconType.None) {
				orbStrengthIconType = orbStrengthIconType_;
			} else if(orbEvolutionIconType_ != SimOrbEvolutionCellTextIconType.None) {
				orbEvolutionIconType = orbEvolutionIconType_;
			}
			// A set notice takes over the badge; otherwise the stored count decides whether it
			// shows.
			if(batchNotice_) {
				batchNotice = batchNotice_;
			}else{
				batch = batch_; 
			}
		}
	}

}
