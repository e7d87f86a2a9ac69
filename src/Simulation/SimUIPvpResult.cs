/*
 * Holds inspector references for the PvP result panel: a title and four page roots that the result
 * window switches between and fills. Page 1 lists battle waves, page 2 shows clear times, badge
 * figures and a gauge, page 3 holds score rows, and page 4 holds an information label. Page 2 is
 * the only page with logic of its own: it fills its labels from a quest result and draws the
 * gauge.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIPvpResult : MonoBehaviour
    {

        // Inspector
        [SerializeField]
        UILabel _labelTitle;
        [SerializeField]
        SimUIPvpResultRoot1 _resultRoot1;
        [SerializeField]
        SimUIPvpResultRoot2 _resultRoot2;
        [SerializeField]
        SimUIPvpResultRoot3 _resultRoot3;
        [SerializeField]
        SimUIPvpResultRoot4 _resultRoot4;

        // プロパティ
        public UILabel title { get { return _labelTitle; } }
        public SimUIPvpResultRoot1 resultRoot1 { get { return _resultRoot1; } }
        public SimUIPvpResultRoot2 resultRoot2 { get { return _resultRoot2; } }
        public SimUIPvpResultRoot3 resultRoot3 { get { return _resultRoot3; } }
        public SimUIPvpResultRoot4 resultRoot4 { get { return _resultRoot4; } }
    }

    /// <summary>
    /// 討伐中勢力
    /// </summary>
    public class SimUIPvpResultRoot1 : MonoBehaviour
    {
        /// <summary>
        /// Inspector row for one wave slot; battleWave[i] pairs with goBattleWave[i], the object
        /// that shows or hides that slot.
        /// </summary>
        [System.Serializable]
        public class BattleWave
        {
            public SimUIGuildMonsterTag monsterTag;
            public UILabel battleNum;
            public SimUICommonIcon monsterIcon;
            public GameObject clearStamp;
            public UILabel monsterName;
            public GameObject ownerObject;
            public UILabel hunterName;
        }
        [SerializeField]
        UnityEngine.Animation _animOpen;
        [SerializeField]
        UILabel _labelClear;

        /// <summary>
        /// The window indexes this with the same counter as _battleWave, so it needs at least as
        /// many entries.
        /// </summary>
        [SerializeField]
        GameObject[] _goBattleWave;
        [SerializeField]
        BattleWave[] _battleWave;

        public UILabel labelClear { get { return _labelClear; } }
        public GameObject[] goBattleWave { get { return _goBattleWave; } }
        public BattleWave[] battleWave { get { return _battleWave; } }
        public Animation animOpen { get { return _animOpen; } }
    }

    public class SimUIPvpResultRoot2 : MonoBehaviour
    {
        [SerializeField]
        UILabel _labelClearTime;
        [SerializeField]
        UILabel[] _labelBadge;
        [SerializeField]
        UILabel[] _labelTime;
        [SerializeField]
        UISprite _sprBar;
        [SerializeField]
        Transform _trsArrow;
        /// <summary>
        /// Arrow X offset at a full gauge; SetGauge scales it by the rate.
        /// </summary>
        [SerializeField]
        float _fArrow;
        [SerializeField]
        UILabel _labelGetBadge;
        [SerializeField]
        UILabel _labelRivalRate;
        [SerializeField]
        GameObject _goMyRate;
        [SerializeField]
        UILabel _labelMyRate;
        [SerializeField]
        UILabel _labelSum;
        [SerializeField]
        UILabel _labelTotal;
        [SerializeField]
        SimUIHunterRank _hunterRank;
        [SerializeField]
        UILabel _labelRest;
        /// <summary>
        /// Takes the clear time from SimParamManager's solo battle result rather than from result;
        /// a loss shows dashes instead.
        /// </summary>
        public void Setup(SimJsonPvPQuestResultData result)
        {
            if (SimParamManager.soloBattleResult.isWin)
            {
                _labelClearTime.text = TimeToStr(SimParamManager.soloBattleResult.clearTime);
            }
            else
            {
                _labelClearTime.text = "--:--:--";
            }

            // Loops over the badge labels and reads _labelTime, getPoint and clearTime at the same
            // index, so each needs at least as many entries.
            for (int i = 0; i < _labelBadge.Length; i++)
            {
                _labelBadge[i].text = result.rivalQuestData.getPoint[i].ToString();
                _labelTime[i].text = TimeToStr(result.rivalQuestData.clearTime[i]);
            }

            // The bar and arrow start empty; the window then drives them through SetGauge.
            _sprBar.fillAmount = 0;
            _trsArrow.SetLocalPositionX(0);
            _labelGetBadge.text = result.getBadge.ToString();
            _labelRivalRate.text = result.rivalRateBadge.ToString();
            // The player's rate badge row appears only when at least one badge was gained.
            if (result.getBadge > 0)
            {
                _goMyRate.SetActive(true);
                _labelMyRate.text = result.myRateBadge.ToString();
            }
            else {
                _goMyRate.SetActive(false);
            }
            _labelSum.text = SysTextData.GetText("pvp_badge_unit", result.totalBadge);
            _labelTotal.text = SysTextData.GetText("pvp_badge_unit", result.nowBadge);
            _hunterRank.Setup( result.rank);
            _labelRest.text = SysTextData.GetText("pvp_rest_badge_unit", result.nextPoint);
        }

        /// <summary>
        /// Fills the bar and moves the arrow together. With _fArrow at 400 and a rate of 0.7, the
        /// arrow sits at x 280.
        /// </summary>
        public void SetGauge(float rate)
        {
            _sprBar.fillAmount = rate;
            _trsArrow.SetLocalPositionX(_fArrow * rate);
        }

        /// <summary>
        /// Formats milliseconds as minutes, seconds and hundredths. For 83450, that is 83 s and 450
        /// ms, shown as 01:23:45.
        /// </summary>
        private string TimeToStr(int time)
        {
            //Sec
            int Sec = time / 1000;
            //msec
            int msec = time % 1000;
            return string.Format("{0:D2}:{1:D2}:{2:D2}", Sec / 60, Sec % 60, msec / 10);
        }
    }

    public class SimUIPvpResultRoot3 : MonoBehaviour
    {
        /// <summary>
        /// Inspector row holding the icon, name, parameter and score labels of one score entry.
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
        UnityEngine.Animation _animOpen;
        [SerializeField]
        UILabel _labelScore;

        [SerializeField]
        GameObject[] _goScoreNormal;
        [SerializeField]
        ResultScore[] _scoreNormal;

        [SerializeField]
        GameObject[] _goScoreBonus;
        [SerializeField]
        ResultScore[] _scoreBonus;

        [SerializeField]
        UILabel _labelQuest;
        [SerializeField]
        UILabel _labelRate;
        [SerializeField]
        UILabel _labelTotalScore;

        public UILabel labelScore { get { return _labelScore; } }
        public GameObject[] goScoreNormal { get { return _goScoreNormal; } }
        public ResultScore[] scoreNormal { get { return _scoreNormal; } }
        public ResultScore[] scoreBonus { get { return _scoreBonus; } }
        public GameObject[] goScoreBonus { get { return _goScoreBonus; } }
        public UILabel labelQuest { get { return _labelQuest; } }
        public UILabel labelRate { get { return _labelRate; } }
        public UILabel labelTotalScore { get { return _labelTotalScore; } }
        public UnityEngine.Animation animOpen { get { return _animOpen; } }
    }

    /// <summary>
    /// 追加報酬
    /// </summary>
    public class SimUIPvpResultRoot4 : MonoBehaviour
    {
        /// <summary>
        /// Receives the reward message text that the result window shows on page 4.
        /// </summary>
        [SerializeField]
        UILabel _labelInformation;
        public UILabel labelInformation { get { return _labelInformation; } }
    }
}
