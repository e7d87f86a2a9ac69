/*
 * Holds the inspector references of a quest ranking result screen and exposes each through a
 * read-only property: the opening animation, labels for quest, task, score, score sum and current
 * and next ranks and scores, the rows of normal score entries with their game objects, and the
 * score-update object. Awake fills the two time-rank display objects from fixed child paths when
 * they were not assigned in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Simulation
{
    public class SimUIEventQuestRankingResult : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// One entry row of the normal score list, an icon texture and labels for name, parameter
        /// and score, serialized so rows are set up in the inspector.
        /// </summary>
        [System.Serializable]
        public class ResultScore
        {
            public SimUITextureLoader icon;
            public UILabel name;
            public UILabel param;
            public UILabel score;
        }

        [SerializeField]
        private Animation _animOpen = null;
        public Animation animOpen { get { return _animOpen; } }

        [SerializeField]
        private UILabel _labelQuest = null;
        public UILabel labelQuest { get { return _labelQuest; } }

        [SerializeField]
        private UILabel _labelTask = null;
        public UILabel labelTask { get { return _labelTask; } }

        [SerializeField]
        private UILabel _labelScore = null;
        public UILabel labelScore { get { return _labelScore; } }

        [SerializeField]
        private UILabel _labelScoreSum = null;
        public UILabel labelScoreSum { get { return _labelScoreSum; } }

        [SerializeField]
        private UILabel _labelNowScoreSumRank = null;
        public UILabel labelNowScoreSumRank { get { return _labelNowScoreSumRank; } }

        [SerializeField]
        private UILabel _labelNextScoreSum = null;
        public UILabel labelNextScoreSum { get { return _labelNextScoreSum; } }

        [SerializeField]
        private UILabel _labelNextScoreSumRank = null;
        public UILabel labelNextScoreSumRank { get { return _labelNextScoreSumRank; } }

        // ノーマル用.
        [SerializeField]
        private List<ResultScore> _scoreNormal = null;
        public List<ResultScore> scoreNormal { get { return _scoreNormal; } }

        [SerializeField]
        private List<GameObject> _goScoreNormal = null;
        public List<GameObject> goScoreNormal { get { return _goScoreNormal; } }

        // スコア更新用.
        [SerializeField]
        private GameObject _goScoreUpdate = null;
        public GameObject goScoreUpdate { get { return _goScoreUpdate; } }

        // ベストスコア.
        [SerializeField]
        private UILabel _labelBestScore = null;
        public UILabel labelBestScore { get { return _labelBestScore; } }

        // 現在順位.
        [SerializeField]
        private UILabel _labelNowRank = null;
        public UILabel labelNowRank { get { return _labelNowRank; } }

        // 次回目標スコア.
        [SerializeField]
        private UILabel _labelNextScore = null;
        public UILabel labelNextScore { get { return _labelNextScore; } }

        // 次回目標順位.
        [SerializeField]
        private UILabel _labelNextRank = null;
        public UILabel labelNextRank { get { return _labelNextRank; } }

        /// <summary>
        /// Assigned either in the inspector or by Awake from root_02/result_01; nextTimeRankDisp
        /// likewise from root_02/result_02.
        /// </summary>
        [SerializeField]
        private GameObject _timeRankDisp = null;
        public GameObject timeRankDisp { get { return _timeRankDisp; } }
        [SerializeField]
        private GameObject _nextTimeRankDisp = null;
        public GameObject nextTimeRankDisp { get { return _nextTimeRankDisp; } }

        /// <summary>
        /// Transform.Find looks the paths up below this object; when a field is unassigned the
        /// child must exist, since Find returns null and reading gameObject from it would throw.
        /// </summary>
        private void Awake()
        {
            if (_timeRankDisp == null) _timeRankDisp = gameObject.transform.Find("root_02/result_01").gameObject;
            if (_nextTimeRankDisp == null) _nextTimeRankDisp = gameObject.transform.Find("root_02/result_02").gameObject;
        }
    }
}
