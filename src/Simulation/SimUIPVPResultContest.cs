using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// Holds the widgets of the contest result panel, assigned in the Unity inspector through
    /// SerializeField and exposed through getter-only properties.
    /// </summary>
    public class SimUIPVPResultContest : MonoBehaviour
	{
        /// <summary>
        /// Marked Serializable so each array element, with its icon and three labels, can be set in
        /// the inspector.
        /// </summary>
        [Serializable]
        public class ResultScore {
            public SimUITextureLoader icon;
            public UILabel name;
            public UILabel param;
            public UILabel score;
        }


		[SerializeField]
		private UnityEngine.Animation _animOpen;			// リザルト全体のアニメ.

		[SerializeField]
		private UILabel _labelQuest;						// クエスト名.
		[SerializeField]
		private UILabel _labelTask;							// タスク名.

		[SerializeField]
		private UILabel _labelScore;						// 得たポイント.
		/// <summary>
		/// Each element holds the icon and labels of one score slot.
		/// </summary>
		[SerializeField]
		private ResultScore[] _scoreNormal;					// スコア得点通常時.
		/// <summary>
		/// GameObjects for the score slots, separate from the label entries above.
		/// </summary>
		[SerializeField]
		private GameObject[] _goScoreNormal;				// スコア得点通常時.
		[SerializeField]
		private GameObject _goScoreUpdate;					// スコア得点ハイスコア更新時.

		[SerializeField]
		private UILabel _labelBestScore;					// 現在の最高スコア.
		[SerializeField]
		private UILabel _labelNowRank;						// 現在の順位.

		[SerializeField]
		private UILabel _labelNextScore;					// 次の順位に必要なスコア.
		[SerializeField]
		private UILabel _labelNextRank;						// 次の順位.

		// リザルト全体のアニメ.
		public UnityEngine.Animation animOpen { get { return _animOpen; } }

		// クエスト名.
		public UILabel labelQuest { get { return _labelQuest; } }
	    // タスク名.
		public UILabel labelTask { get { return _labelTask; } }

		// 得たポイント.
		public UILabel labelScore { get { return _labelScore; } }
		// スコア得点通常時.
		public ResultScore[] scoreNormal { get { return _scoreNormal; } }
		// スコア得点通常時.
		public GameObject[] goScoreNormal { get { return _goScoreNormal; } }
		// スコア得点ハイスコア更新時.
		public GameObject goScoreUpdate { get { return _goScoreUpdate; } }

		// 現在の最高スコア.
		public UILabel labelBestScore { get { return _labelBestScore; } }
		// 現在の順位.
		public UILabel labelNowRank { get { return _labelNowRank; } }

		// 次の順位に必要なスコア.
		public UILabel labelNextScore { get { return _labelNextScore; } }
		// 次の順位.
		public UILabel labelNextRank { get { return _labelNextRank; } }
	}
}
