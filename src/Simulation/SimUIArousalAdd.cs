/*
 * Shows one soul ingredient of the recipe for the gear's current awake level in slot num, or hides
 * that slot when the recipe is shorter.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
	//! スロット表示.
	public class SimUIArousalAdd : MonoBehaviour {
		[SerializeField]
		private Animation _animation;
		// アニメーション.
		public Animation addAnimation {
			get {
				return _animation;
			}
			set {
				_animation = value;
			}
		}
		[SerializeField]
		private Animation[] _iconAnimation;
		[SerializeField]
		private GameObject[] _addRoot;
		// ソウルアイコン.
		private SimUISoulIcon[] soulIcon_ = new SimUISoulIcon[6];
		[SerializeField]
		private Transform[] _iconRoot = new Transform[6];
		// プレハブ.
		[SerializeField]
		private GameObject[] _goIcon = new GameObject[6];

		/// <summary>
		/// num selects both the recipe entry and the UI slot, so it must fall within the six
		/// serialized arrays; each shown call instantiates a soul icon under _iconRoot[num].
		/// </summary>
		public void Setup(int num, SimJsonGearData gearData) {
			SimJsonGearBaseData gearBaseData = SimBaseDataUtil.GetBaseData(gearData);
			int count = gearData.awakeCount;
			// Example: a recipe of 3 souls shows slots 0 to 2, and calls for slot 3 or higher hide
			// theirs.
			if(gearBaseData.awake [count].recipe.Length <= num) {
				_goIcon [num].gameObject.SetActive (false);
				_iconAnimation [num].gameObject.SetActive(false);
				_addRoot [num].SetActive(false);
				return;
			}
			_goIcon [num].gameObject.SetActive (true);
			_iconAnimation [num].gameObject.SetActive(true);
			_addRoot [num].SetActive(true);
			soulIcon_[num] = SysGameObjectExtension.InstantiateAsChild(
				SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUISoulIcon.prefab"),
				_iconRoot[num]).GetComponent<SimUISoulIcon>();
			soulIcon_[num].Setup(gearBaseData.awake [count].recipe [num].itemId);
		}
	}
}
