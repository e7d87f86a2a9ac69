/*
 * Draws the orb slot row twice, as it was one awake level earlier and as it is now, plus the gear
 * name and icon. OrbParam.Setup shifts awakeCount by awakeCountPlus, so a slot whose first opening
 * level equals the current awakeCount is red in the before row and white in the after row.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
	//! スロット表示.
	public class SimUIArousalAfterSlot : MonoBehaviour {
		[System.Serializable]
		private class OrbParam {
			public UISprite[] _spriteOrb;

			/// <summary>
			/// Example: first opening level 3 and awakeCount 3 give 2 &lt; 3 (red) with -1 and 3
			/// &lt; 3 (white) with 0. A negative slot level disables that sprite instead.
			/// </summary>
			public void Setup(SimJsonGearData gearData, int awakeCountPlus) {
				int posPlus = 0;
				for(int i = 0; i < gearData.orb.Length; i++) {
					posPlus = 0;
					if(gearData.orb[i].slotLevel >= 0) {
						bool isOpenFlag = false;
						bool isOpenAbility = false;
						int count = 0;
						int j = i - 4;
						// 覚醒で解放するかどうか
						foreach(var data in SimBaseDataUtil.GetBaseData (gearData).awake) {
							if(j >= 0) {
								if(data.orbSlotOpen.Length > j && data.orbSlotOpen [j] > 0) {
									isOpenFlag = true;
									break;
								}
							}
							count++;
						}
						// 解放しているか
						if(isOpenFlag && gearData.awakeCount + awakeCountPlus < count) {
							isOpenAbility = true;
						}
						if(gearData.orb [i].slotLevel + posPlus == 0) {
							if(isOpenAbility) {
								_spriteOrb[i].color = Color.red;
							} else {
								_spriteOrb[i].color = Color.white;
							}
						} else {
							_spriteOrb[i].color = Color.white;
						}

						_spriteOrb[i].spriteName = "spr_orb_slot_s_" + (gearData.orb[i].slotLevel + posPlus);
					} else {
						_spriteOrb[i].enabled = false;
					}
				}
			}
		}

		// 武具アイコン
		private GameObject goIcon_;

		[SerializeField]
		private Transform _iconTransform;
		[SerializeField]
		private UILabel _labelName;
		[SerializeField]
		private OrbParam _orbParam;
		[SerializeField]
		private OrbParam _orbAfterParam;
		[SerializeField]
		private Transform _root;
		public Transform root {
			get {
				return _root;
			}
		}
		[SerializeField]
		private SimUIButton _okButton;
		public SimUIButton okButton {
			get {
				return _okButton;
			}
		}
	
		public void Setup(SimJsonGearData gearData) {
			if(gearData == null) {
				return;
			}

			_orbParam.Setup(gearData, - 1);
			_orbAfterParam.Setup(gearData, 0);

			_labelName.text = SimBaseDataUtil.GetBaseData(gearData).name;

			// The icon is created once and set up again on each call with the level label.
			if(_iconTransform != null){
				if(goIcon_ == null){
					goIcon_ = SysGameObjectExtension.InstantiateAsChild(SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab"), _iconTransform);
				}
				goIcon_.GetComponent<SimUIGearIcon>().Setup(gearData, false, false);
				goIcon_.GetComponent<SimUIGearIcon>().showLabel = SimUIGearIcon.IconLabel.Level;
			}
		}
	}
}
