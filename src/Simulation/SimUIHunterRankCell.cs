/*
 * Fills one reward list row. The rank overload shows the rank icon, names and sprite, plus the
 * first reward's icon and count unless there is no reward or iSinit is true. The event overload
 * hides the rank icon and shows only the first reward. Each call with a reward creates a new icon
 * under _rewardRoot.
 */
using UnityEngine;
using DRAROTEC;


namespace Simulation
{
	public class SimUIHunterRankCell : SimUICell
	{
		[SerializeField]
		private GameObject  _goRankIcon = null;

		[SerializeField]
		private UILabel	    _rankLabel = null;

		[SerializeField]
		private UILabel	    _rankNameLabel = null;

		[SerializeField]
		private UISprite    _rankSprite = null;

		[SerializeField]
		private Transform	_rewardRoot = null;

		[SerializeField]
		private UILabel     _rewardNumLabel = null;


		// 報酬アイコン
		private SimUICommonIcon   rewardIcon_ = null;

		// アイコンプレハブ
		private GameObject  prefabIcon_ = null;

		public void Setup(SimJsonHunterRankBaseData rankData, bool iSinit = false)
		{
			_goRankIcon.SetActive (true);
			_rankLabel.text = rankData.shortName;
			_rankNameLabel.text = rankData.name;
			// Uses the same sprite naming as the rank header: the prefix with the layer appended.
			_rankSprite.spriteName = "spr_icon_hr_0" + rankData.layer.ToString ();
			prefabIcon_ = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUICommonIcon.prefab");

			//初回特殊表示を済んでいるか
			if (rankData.reward != null && !iSinit) {
				rewardIcon_ = SysGameObjectExtension.InstantiateAsChild (prefabIcon_,
					_rewardRoot).GetComponent<SimUICommonIcon> ();
				// Only the first reward entry is shown, so a non-null reward array is expected to
				// have at least one entry.
				rewardIcon_.Setup (rankData.reward [0].itemId, 1, false);
				_rewardNumLabel.gameObject.SetActive (true);
				_rewardNumLabel.text = SysTextData.GetText ("common_possession", rankData.reward [0].num.ToString ());
			} else {
				_rewardNumLabel.gameObject.SetActive (false);
			}
		}

		public void Setup(SimJsonCompePointReward rewardData)
		{
			_goRankIcon.SetActive (false);
			prefabIcon_ = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUICommonIcon.prefab");

			//報酬アイテムが設定されているか
			if (rewardData.reward != null) {
				rewardIcon_ = SysGameObjectExtension.InstantiateAsChild (prefabIcon_,
					_rewardRoot).GetComponent<SimUICommonIcon> ();
				// As in the rank overload, only the first reward's item and count are shown.
				rewardIcon_.Setup (rewardData.reward [0].itemId, 1, false);
				_rewardNumLabel.gameObject.SetActive (true);
				_rewardNumLabel.text = SysTextData.GetText ("common_possession", rewardData.reward [0].num.ToString ());
			} else {
				_rewardNumLabel.gameObject.SetActive (false);
			}
		}
	}
}
