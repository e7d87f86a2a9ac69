/*
 * Fills one row of a reward dialog. The three setup methods copy the title and detail from GvG,
 * PvP or explore reward data into the labels. Each also creates a pooled common icon under
 * _rootIcon for the reward's icon id at level 1.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// ギルド戦討伐報酬獲得ダイアログ セル.
	/// </summary>
	public class SimUIGvgRewardCell : MonoBehaviour
	{
		/// <summary>
		/// Holds the icon created by the most recent setup call.
		/// </summary>
		private SimUICommonIcon commonIcon_ = null;

		#region Private Member

		[SerializeField]
		private UILabel _labelName = null;

		[SerializeField]
		private UILabel _labelDetail = null;

		[SerializeField]
		private SimUIButton _button = null;

		[SerializeField]
		private Transform _rootIcon = null;

		#endregion Private Member

		#region Public Member

		/// <summary>
		/// ボタン.
		/// </summary>
		public SimUIButton button
		{
			get
			{
				return _button;
			}
		}

		/// <summary>
		/// アイテムのアタッチ先.
		/// </summary>
		public Transform rootIcon
		{
			get
			{
				return _rootIcon;
			}
		}

		public UILabel labelDetail
		{
            get
            {
				return _labelDetail;
            }
        }

		#endregion Public Member
		public void Setup(SimJsonGvGRewardData rewardData)
		{
			_labelName.text = rewardData.title;
			_labelDetail.text = rewardData.detail;

			// Each call takes a new icon from the pool and attaches it to _rootIcon.
			commonIcon_ = SimObjectPool.CreateCommonIcon(_rootIcon);
			// The second argument is the level, passed as 1.
			commonIcon_.Setup(rewardData.iconId, 1, false);
		}

		public void SetupPvP(SimJsonPvPRewardData rewardData)
		{
			_labelName.text = rewardData.title;
			_labelDetail.text = rewardData.detail;

			commonIcon_ = SimObjectPool.CreateCommonIcon(_rootIcon);
			commonIcon_.Setup(rewardData.iconId, 1, false);
		}

		public void SetupExplore(SimJsonExploreRewardData rewardData)
		{
			_labelName.text = rewardData.title;
			_labelDetail.text = rewardData.detail;

			commonIcon_ = SimObjectPool.CreateCommonIcon(_rootIcon);
			commonIcon_.Setup(rewardData.iconId, 1, false);
		}
	}
}
