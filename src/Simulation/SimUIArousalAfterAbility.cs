/*
 * Fills the post-awakening result panel for a gear: its name, the ability of its current awake
 * level with a level fraction, the gear icon and the orb slot row. It then shows the ability-get
 * text instead of the strength text. Orb slots are coloured by the same rule as in
 * SimUIArousalAbility: extra slots still at level 0 whose opening level is ahead of awakeCount
 * turn red.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
	//! スロット表示.
	public class SimUIArousalAfterAbility : MonoBehaviour {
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
		private UILabel _AbilityTextLabel;
		[SerializeField]
		private UILabel _AbilityNameLabel;
		[SerializeField]
		private UILabel _AbilityCountLabel;
		[SerializeField]
		private GameObject _AbilityGetText;
		[SerializeField]
		private GameObject _AbilityStrengthText;
		[SerializeField]
		private SimUIButton _okButton;
		public SimUIButton okButton { get { return _okButton; } }
		[SerializeField]
		private UILabel _labelAbilityTitle;
		[SerializeField]
		private UILabel _labelAbility;


		// オーブアイコン.
		private SimUIOrbIcon[] orbIcon_ = new SimUIOrbIcon[8];
		public SimUIOrbIcon[]  orbIcon { get { return orbIcon_; } }
	
		public void Setup(SimJsonGearData gearData) {
			SimJsonGearBaseData gearBaseData = SimBaseDataUtil.GetBaseData(gearData);
			if(gearBaseData == null) {
				return;
			}
			_labelName.text = gearBaseData.name;
			if(gearBaseData.awake.Length > 0) {
				_AbilityNameLabel.text = gearBaseData.awake[gearData.awakeCount].abilityName;
			} else {
				_AbilityNameLabel.text = string.Empty;
			}
			string[] abilityCount = new string[2];
			abilityCount[0] = (gearData.awakeCount).ToString();
			// With 5 awake entries and awakeCount 3, the fraction reads 3/4.
			abilityCount[1] = (gearBaseData.awake.Length - 1).ToString();
			_AbilityTextLabel.text = gearBaseData.awake[gearData.awakeCount].abilityDetail;
			_AbilityCountLabel.text = SysTextData.GetText("equip_fraction", abilityCount[0], abilityCount[1]);
			_labelAbilityTitle.text = SysTextData.GetText(gearBaseData.type == GameDef.GEAR_TYPE_G_HEAD ? "common_head_ability" : "common_ability");
			_labelAbility.text = SysTextData.GetText(gearBaseData.type == GameDef.GEAR_TYPE_G_HEAD ? "common_head_ability" : "common_ability");
			// The gear icon is created and set up once; when it already exists, this call leaves
			// it unchanged.
			if(_iconTransform != null && gearIcon_ == null) {
				// 武具アイコンデータの読み込み・追加
				gearIcon_ = SysGameObjectExtension.InstantiateAsChild(SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab"), _iconTransform).GetComponent<SimUIGearIcon>();
				gearIcon_.Setup(gearData, false, false);
				gearIcon_.showLabel = SimUIGearIcon.IconLabel.Arousal;
			}

			// オーブの設定.
			foreach(var args in _orbSprites ){
				args.gameObject.SetActive( false );
			}
			bool isAnimation = false;
			for(int i = 0; i < gearData.orb.Length; i++ ) {
				bool isOpenFlag = false;
				bool isOpenAbility = false;
				int count = 0;
				int j = i - 4;
				// 覚醒で解放するかどうか
				foreach(var data in gearBaseData.awake) {
					if(j >= 0) {
						if(data.orbSlotOpen.Length > j && data.orbSlotOpen[j] > 0) {
							isOpenFlag = true;
							break;
						}
					}
					count++;
				}
				// 解放しているか
				if(isOpenFlag && gearData.awakeCount < count) {
					isOpenAbility = true;
				}
				// ムービーの評価
				if(j >= 0 && gearData.orb [i].slotLevel == 0 && SimBaseDataUtil.GetBaseData (gearData).awake [gearData.awakeCount].orbSlotOpen [j] > 0) {
					// Set when the current awake level opens extra slot j while that slot is still
					// at level 0.
					isAnimation = true;
				}
				if(gearData.orb[i].slotLevel == 0) {
					if(isOpenAbility) {
						_orbSprites[i].color = Color.red;
					} else {
						_orbSprites[i].color = Color.white;
					}
				} else {
					_orbSprites[i].color = Color.white;
				}
				_orbSprites[i].gameObject.SetActive( true );
				_orbSprites[i].spriteName = "spr_orb_slot_s_" + gearData.orb[i].slotLevel;
				if(gearData.orb[i].uniqueId == 0 || gearData.orb[i] == null) {
					// オーブがセットされていない
					continue;
				}
				// Unlike SimUIArousalAbility, an orb icon is instantiated for each set orb on
				// every call.
				SimUIOrbIcon orb = SysGameObjectExtension.InstantiateAsChild(SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIOrbIcon.prefab"), _orbIconTransform[i]).GetComponent<SimUIOrbIcon>();
				orb.Setup(gearData.orb[i]);
				orbIcon_[i] = orb;
			}
			_AbilityStrengthText.SetActive(false);
			_AbilityGetText.SetActive(true);
		}
	}
}
