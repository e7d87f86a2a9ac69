/*
 * Fills a PvP season result panel. It shows the period, current rank, badges, ranking, first
 * rewards, best records with new-record markers, and a rival section with top rivals. Reward icons
 * come from SimObjectPool, and releaseData_ returns them. Pressing close sets isEnd while the
 * handler is attached.
 */
namespace Simulation
{
    using System;
    using UnityEngine;
    using DRAROTEC;

    public class SimUIPvPResultCutIn02 : MonoBehaviour
    {
        private bool isEnd_ = false;
        private SimJsonPvPResultData jsonData_;

        private SimUICommonIcon commonIcon_;
        private SimUICommonIcon allRewardIcon_;
        private SimUICommonIcon commonRivalIcon_;

        [SerializeField]
        private UILabel _labelDay = null;

        [SerializeField]
        private SimUIButton _buttonClose = null;

        [SerializeField]
        private GameObject _goNormalResult = null;

        [SerializeField]
        private GameObject _goRivalResult = null;

        public bool isDone
        { get; private set; }

        public bool isEnd
        {
            get { return isEnd_;}
        }

        public GameObject goNormalResult
        {
            get { return _goNormalResult; }
        }

        public GameObject goRivalResult
        {
            get { return _goRivalResult;  }
        }

        [SerializeField]
        private Animation _animNormal = null;

        [SerializeField]
        private Animation _animRival = null;

        [SerializeField]
        private UILabel _labelRankName = null;

        [SerializeField]
        private SimUIHunterRank _hunterRank = null;

        [SerializeField]
        private UILabel _labelBadge = null;

        [SerializeField]
        private UILabel _labelRanking = null;

        [SerializeField]
        private Transform _rootReward;

        [SerializeField]
        private UILabel _labelRewardName;

        [SerializeField]
        private UILabel _labelClear;

        [SerializeField]
        private Transform _rootAllReward;

        [SerializeField]
        private UILabel _labelAllRewardName;

        [SerializeField]
        private UILabel _labelBestRankName;

        [SerializeField]
        private SimUIHunterRank _bestRank;

        [SerializeField]
        private UILabel _labelBestRanking;

        [SerializeField]
        private UILabel _labelBestBadge;

        [SerializeField]
        private UILabel _labelBestCut;

        [SerializeField]
        private GameObject _goNewRank;

        [SerializeField]
        private GameObject _goNewRanking;

        [SerializeField]
        private GameObject _goNewBadge;

        [SerializeField]
        private GameObject _goNewCut;

        // 保険分リセット
        [SerializeField]
        private UILabel _labelCutDetail;

        // 王者戦
        [SerializeField]
        private UILabel _labelRivalRanking;

        [SerializeField]
        private Transform _rootRivalReward;

        [SerializeField]
        private UILabel _labelRivalRewardName;

        /// <summary>
        /// Rows of the rival leaderboard, filled in order by SetupRival.
        /// </summary>
        [SerializeField]
        private RivalRanking[] _rivalRanking;


        /// <summary>
        /// UI references for one rival row; serializable so each row's labels and rank can be
        /// assigned in the inspector.
        /// </summary>
        [Serializable]
        public class RivalRanking
        {
            public UILabel ranking;
            public SimUIHunterRank hunterRank;
            public UILabel name;
            public UILabel badge;
        }

        /// <summary>
        /// isEnd is reset, and jsonData_ is kept for SetupRival. reward, allReward and rivalResult
        /// with its arrays must be non-null, since their Length is read.
        /// </summary>
        public void Setup(SimJsonPvPResultData jsonData)
        {
            isEnd_ = false;

            jsonData_ = jsonData;
            // Both times are converted by SysTime and formatted as year/month/day/hour:minute,
            // then joined with " ～ ".
            _labelDay.text = DRAROTEC.SysTime.GetDateTime(jsonData_.startTime).ToString("yyyy/MM/dd/H:mm") + " ～ " + DRAROTEC.SysTime.GetDateTime(jsonData_.endTime).ToString("yyyy/MM/dd/H:mm");
            _hunterRank.Setup(jsonData_.hunteRank);
            _labelRankName.text = SimBaseDataUtil.GetHunterRankBaseData(jsonData_.hunteRank).name;
            _labelBadge.text = SysTextData.GetText("equip_soul_num", jsonData_.badge.ToString());
            _labelRanking.text = SysTextData.GetText("pvp_ranking_rank", jsonData_.ranking.ToString());

            // Only the first reward is shown, with an icon taken from the pool under _rootReward;
            // with no reward the name label is cleared and no icon is created.
            if (jsonData_.reward.Length > 0)
            {
                commonIcon_ = SimObjectPool.CreateCommonIcon(_rootReward);
                commonIcon_.Setup(jsonData_.reward[0].iconId, jsonData_.reward[0].itemParameter, false);
                _labelRewardName.text = jsonData_.reward[0].text;
            }
            else
            {
                _labelRewardName.text = string.Empty;
            }

            // Same handling for the first all-participant reward under _rootAllReward.
            if (jsonData_.allReward.Length > 0)
            {
                allRewardIcon_ = SimObjectPool.CreateCommonIcon(_rootAllReward);
                allRewardIcon_.Setup(jsonData_.allReward[0].iconId, jsonData_.allReward[0].itemParameter, false);
                _labelAllRewardName.text = jsonData_.allReward[0].text;
            }
            else
            {
                _labelAllRewardName.text = string.Empty;
            }

            if (jsonData_.isClear)
            {
                _labelClear.text = SysTextData.GetText("lock_open_clear");
            }
            else
            {
                _labelClear.text = SysTextData.GetText("sort_NotClear");
            }

            _bestRank.Setup(jsonData_.maxRank);
            _labelBestRankName.text = SimBaseDataUtil.GetHunterRankBaseData(jsonData_.maxRank).name;
            _labelBestRanking.text = SysTextData.GetText("pvp_ranking_rank", jsonData_.maxRanking.ToString());
            _labelBestBadge.text = SysTextData.GetText( "equip_soul_num", jsonData_.maxBadge.ToString());
            // The best-cut line and the reset detail use maxCutBadge and cutBadge respectively.
            _labelBestCut.text = SysTextData.GetText("equip_soul_num", jsonData_.maxCutBadge.ToString());
            _labelCutDetail.text = SysTextData.GetText("pvp_reset_detail", jsonData_.cutBadge.ToString());

            // Each new-record marker shows only when its flag is set.
            _goNewRank.SetActive(jsonData_.isNewMaxRank);
            _goNewRanking.SetActive(jsonData_.isNewMaxRanking);
            _goNewBadge.SetActive(jsonData_.isNewMaxBadge);
            _goNewCut.SetActive(jsonData_.isNewMaxCutBadge);
            SetupRival();
        }

        private void SetupRival()
        {
            SimJsonPvPRivalResultData rival = jsonData_.rivalResult;
            // Shows the own rival ranking together with the total count.
            _labelRivalRanking.text = SysTextData.GetText("pvp_rival_my_ranking", rival.ranking.ToString(), rival.rankingMax.ToString());

            if (rival.reward.Length > 0)
            {
                commonRivalIcon_ = SimObjectPool.CreateCommonIcon(_rootRivalReward);
                commonRivalIcon_.Setup(rival.reward[0].iconId, rival.reward[0].itemParameter, false);
                _labelRivalRewardName.text = rival.reward[0].text;
            }
            else
            {
                _labelRivalRewardName.text = string.Empty;
            }

            // Fills rows up to the smaller of the row count and bestRivals.Length: with 5 rows and
            // 3 rivals, rows 0 to 2 are filled and rows 3 and 4 keep their previous contents.
            int n = 0;
            foreach (var tv in _rivalRanking)
            {
                if (n >= rival.bestRivals.Length)
                {
                    break;
                }

                tv.hunterRank.Setup(rival.bestRivals[n].hunterRank);
                tv.name.text = rival.bestRivals[n].name;
                tv.ranking.text = SysTextData.GetText("friend_guild_ranking_unit", rival.bestRivals[n].ranking);
                tv.badge.text = rival.bestRivals[n].badge.ToString();
                ++n;
            }

        }

        public void BeginAcceptButtonPress()
        {
            _buttonClose.onPressOn += OnPressEnd;
        }

        public void EndAcceptButtonPress()
        {
            _buttonClose.onPressOn -= OnPressEnd;
        }

        protected void OnPressEnd(int buttonNo)
        {
            isEnd_ = true; 
        }

        /// <summary>
        /// Returns each pooled icon once and nulls its field, so a repeated call does nothing.
        /// </summary>
        public void releaseData_()
        {
            if (commonIcon_ != null)
            {
                SimObjectPool.ReleaseCommonIcon(commonIcon_);
                commonIcon_ = null;
            }

            if (allRewardIcon_ != null)
            {
                SimObjectPool.ReleaseCommonIcon(allRewardIcon_);
                allRewardIcon_ = null;
            }

            if (commonRivalIcon_ != null)
            {
                SimObjectPool.ReleaseCommonIcon(commonRivalIcon_);
                commonRivalIcon_ = null;
            }
        }

    }
}
