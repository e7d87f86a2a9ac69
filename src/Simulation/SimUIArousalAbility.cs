/*
 * Fills the awakening panel from a gear and its base data: the name, the current and next ability
 * with level fractions, level badges, the gear icon and the orb slot row. The gear icon is created
 * on first use and set up again on later calls, while orb icons are created once per index and
 * then left as they are. Extra orb slots still at level 0 that a later awake level will open are
 * tinted red.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
	//! スロット表示.
	public class SimUIArousalAbility : MonoBehaviour {
		// 武具アイコン
		private SimUIGearIcon gearIcon_;
		// 武具アイコン Get
		public SimUIGearIcon gearIcon { get { return gearIcon_; } }

		[SerializeField]
		private Transform _iconTransform;
		[SerializeField]
		private Transform[] _orbIconTransform;
		[SerializeField]
		private UISprite[] _orbSprites;
		[SerializeField]
		private UILabel _labelName;
		[SerializeField]
		private UILabel _AbilityBeforeLabel;
		[SerializeField]
		private UILabel _AbilityTextBeforeLabel;
		[SerializeField]
		private UILabel _AbilityAfterLabel;
		[SerializeField]
		private UILabel _AbilityTextAfterLabel;
		[SerializeField]
		private UILabel _AbilityAfterTitleLabel;
		[SerializeField]
		private UILabel _AbilityNameLabel;
		[SerializeField]
		private UISprite _ultraAbilitySprite;
		[SerializeField]
		private UISprite _beforeAbilitySprite;
		[SerializeField]
		private UILabel[] _labelAbilityTitle;


		// オーブアイコン.
		private SimUIOrbIcon[] orbIcon_ = new SimUIOrbIcon[8];
		/// <summary>
		/// One icon per orb index, matched by position with gearData.orb, _orbSprites and
		/// _orbIconTransform.
		/// </summary>
		public SimUIOrbIcon[]  orbIcon { get { return orbIcon_; } }
		[SerializeField]
		private SimUIButton _abilityButton;
		public SimUIButton abilityButton { get { return _abilityButton; } }
		[SerializeField]
		private SimUIButton _afterAbilityButton;
		public SimUIButton afterAbilityButton { get { return _afterAbilityButton; } }
	
		/// <summary>
		/// Returns before touching any label when base data is missing or has no awake entries,
		/// since the labels below index awake[awakeCount].
		/// </summary>
		public void Setup(SimJsonGearData gearData) {
			SimJsonGearBaseData gearBaseData = SimBaseDataUtil.GetBaseData(gearData);
			if(gearBaseData == null) {
				return;
			}
			if(gearBaseData.awake.Length == 0) {
				return;
			}
			bool exceedLimitFlg = false;

			_labelName.text = gearBaseData.name;
			_AbilityNameLabel.text = gearBaseData.awake[gearData.awakeCount].abilityName;
			string[] abilityCount = new string[2];
			abilityCount[0] = gearData.awakeCount.ToString();
			// The denominator is the highest level, awake.Length - 1: with 5 entries and
			// awakeCount 2, the labels read 2/4 before and 3/4 after.
			abilityCount[1] = (gearBaseData.awake.Length - 1).ToString();
			_AbilityBeforeLabel.text = SysTextData.GetText("equip_fraction", abilityCount[0], abilityCount[1]);
			abilityCount[0] = (gearData.awakeCount + 1).ToString();
			_AbilityAfterLabel.text = SysTextData.GetText("equip_fraction", abilityCount[0], abilityCount[1]);
			_AbilityTextBeforeLabel.text = gearBaseData.awake[gearData.awakeCount].abilityDetail;
			foreach (var label in _labelAbilityTitle)
			{
				label.text = SysTextData.GetText(gearBaseData.type == GameDef.GEAR_TYPE_G_HEAD ? "common_head_ability" : "common_ability");
			}
			// At the last level there is no next entry, so the after panel is cleared and hidden
			// instead of indexing past the end.
			if (gearData.awakeCount + 1 >= gearBaseData.awake.Length) {
				_AbilityAfterTitleLabel.gameObject.SetActive(false);
				_AbilityAfterLabel.text = string.Empty;
				_AbilityTextAfterLabel.text = string.Empty;
				_ultraAbilitySprite.gameObject.SetActive(false);
			} else {
				_AbilityTextAfterLabel.text = gearBaseData.awake[gearData.awakeCount + 1].abilityDetail;
				if (gearBaseData.awake[gearData.awakeCount + 1].isUltra) {
					_ultraAbilitySprite.gameObject.SetActive(true);
					_ultraAbilitySprite.spriteName = "spr_awake_s";
				} else {
					_ultraAbilitySprite.gameObject.SetActive(false);
				}
				// For any next level above 1, the g sprite is shown and overrides the isUltra
				// choice above; the current-level badge below follows the same rule.
				if (gearData.awakeCount + 1 > 1) {
					_ultraAbilitySprite.gameObject.SetActive(true);
					_ultraAbilitySprite.spriteName = "spr_awake_g";
				}
				// 超限
				if (gearBaseData.awake[gearData.awakeCount + 1].needExceedLimit > 0) {
					exceedLimitFlg = true;
				}
			}
			_beforeAbilitySprite.gameObject.SetActive(false);
			if (gearBaseData.awake[gearData.awakeCount].isUltra) {
				_beforeAbilitySprite.gameObject.SetActive(true);
				_beforeAbilitySprite.spriteName = "spr_awake_s";
			}
			if (gearData.awakeCount > 1) {
				_beforeAbilitySprite.gameObject.SetActive(true);
				_beforeAbilitySprite.spriteName = "spr_awake_g";
			}
			// Created once under _iconTransform; later calls set up the existing icon again and
			// reset its label before the exceed-limit flag is added.
			if(_iconTransform != null && gearIcon_ == null) {
				// 武具アイコンデータの読み込み・追加
				gearIcon_ = SysGameObjectExtension.InstantiateAsChild(
					SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab"),
					_iconTransform).GetComponent<SimUIGearIcon>();
				gearIcon_.Setup(gearData, false, false);
				gearIcon_.showLabel = SimUIGearIcon.IconLabel.Arousal;

			} else {
				// 武具アイコンデータの付け替え
				gearIcon_.Setup(gearData, false, false);
				gearIcon_.showLabel = SimUIGearIcon.IconLabel.Arousal;
			}
			if (exceedLimitFlg) {
				gearIcon_.showLabel |= SimUIGearIcon.IconLabel.ExceedLimit;
			}

			// オーブの設定.
			foreach(var args in _orbSprites) {
				args.gameObject.SetActive(false);
			}
			for(int i = 0; i < gearData.orb.Length; i++) {
				bool isOpenFlag = false;
				bool isOpenAbility = false;
				int count = 0;
				// j indexes orbSlotOpen for the slots after the first four; for i below 4 it is
				// negative, so those slots are never flagged.
				int j = i - 4;
				// 覚醒で解放するかどうか
				foreach(var data in gearBaseData.awake) {
					if (j >= 0) {
						if (data.orbSlotOpen.Length > j && data.orbSlotOpen [j] > 0) {
							isOpenFlag = true;
							break;
						}
					}
					// count ends at the first awake level that opens slot j, and the slot is
					// flagged while awakeCount is still below it. Example: awake[3] first opens j
					// = 0 and awakeCount is 1, so orb 4 at slot level 0 turns red.
					count++;
				}
				// 解放しているか
				if (isOpenFlag && gearData.awakeCount < count) {
					isOpenAbility = true;
				}
				if (gearData.orb [i].slotLevel == 0) {
					if (isOpenAbility) {
						_orbSprites [i].color = Color.red;
					} else {
						_orbSprites [i].color = Color.white;
					}
				} else {
					_orbSprites [i].color = Color.white;
				}
				_orbSprites[i].gameObject.SetActive(true);
				_orbSprites[i].spriteName = "spr_orb_slot_s_" + gearData.orb[i].slotLevel;
				if(gearData.orb[i].id == 0) {
					// オーブがセットされていない
					continue;
				}
				// Only created when missing; an existing icon is not set up again here.
				if(orbIcon_[i] == null) {
					SimUIOrbIcon orb = SysGameObjectExtension.InstantiateAsChild(
						SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIOrbIcon.prefab"),
						_orbIconTransform[i]).GetComponent<SimUIOrbIcon>();
					orbIcon_[i] = orb;
					orbIcon_[i].Setup(gearData.orb[i]);
					orbIcon_[i].showType = false;
				}
			}
		}
	}
}
