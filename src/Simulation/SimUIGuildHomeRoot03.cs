/*
 * Fills the guild home page shown while a guild battle is open, using a single GvG record.
 * SetupGvGOpen writes the event title and schedule, then the home guild's and rival's names,
 * ratings and scores, and the battle log. It then sets the gate gauge, the stamina bar and a
 * countdown split into hours, minutes and seconds. The home guild's name comes from
 * SimParamManager's guild home data rather than from the record. Buttons and a few labels are
 * exposed so other code can attach handlers or update text.
 */
using UnityEngine;

namespace Simulation
{
    public class SimUIGuildHomeRoot03 : MonoBehaviour
    {
        private SimJsonGvGOpenData jsonGvGOpenData_;

        [SerializeField] private UILabel _labelTitle;
        [SerializeField] private UILabel _labelHoldingDate;
        [SerializeField] private UILabel _labelHoldingTime;
        [SerializeField] private SimUIButton _buttonScoreCondition;
        [SerializeField] private SimUIButton _buttonRegulation;
        [SerializeField] private SimUIButton _buttonReward;
        [SerializeField] private UILabel _labelRank;
        [SerializeField] private UILabel _labelHomeGuild;
        [SerializeField] private UILabel _labelHomeRating;
        [SerializeField] private UILabel _labelHomeScore;
        [SerializeField] private SimUIButton _buttonHomePersonal;
        [SerializeField] private UILabel _labelAwayGuild;
        [SerializeField] private UILabel _labelAwayRating;
        [SerializeField] private UILabel _labelAwayScore;
        [SerializeField] private SimUIButton _buttonAwayPersonal;
        [SerializeField] private UILabel _labelTime;
        [SerializeField] private SimUIButton _buttonFormation;
        [SerializeField] private SimUIButton _buttonLogDetail;
        [SerializeField] private UILabel _labelBattleLog;
        [SerializeField] private SimUIButton _buttonQuest;
        [SerializeField] private SimUIButton _buttonMulti;
        [SerializeField] private SimUIButton _buttonBoard;
        [SerializeField] private GameObject _badgeBoard;
        [SerializeField] private UILabel _labelBadgeBoard;

        [SerializeField] private GameObject _goGateGageClose;
        [SerializeField] private GameObject _goGateGageOpen;
        [SerializeField] private UISlider _sliderGateGage;
        [SerializeField] private UILabel _labelGateRate;
        [SerializeField] private UILabel _labelCoreTime;
        [SerializeField] private UILabel _labelStamina;
        [SerializeField] private UISprite _spriteStamina;
        [SerializeField] private UILabel _labelOpenTime;

        [SerializeField] private SimUIButton _buttonInformation;

        [SerializeField] private SimUIButton _buttonHint;

        // get/set
        public SimUIButton buttonScoreCondition
        {
            get { return _buttonScoreCondition; }
        }

        public SimUIButton buttonRegulation
        {
            get { return _buttonRegulation; }
        }

        public SimUIButton buttonReward
        {
            get { return _buttonReward; }
        }

        /// <summary>
        /// SetupGvGOpen writes the rank label, and it is also exposed for outside changes.
        /// </summary>
        public UILabel labelRank
        {
            get { return _labelRank; }
        }

        public SimUIButton buttonHomePersonal
        {
            get { return _buttonHomePersonal; }
        }

        public SimUIButton buttonAwayPersonal
        {
            get { return _buttonAwayPersonal; }
        }

        public SimUIButton buttonFormation
        {
            get { return _buttonFormation; }
        }

        public SimUIButton buttonLogDetail
        {
            get { return _buttonLogDetail; }
        }

        public SimUIButton buttonQuest
        {
            get { return _buttonQuest; }
        }

        public SimUIButton buttonMulti
        {
            get { return _buttonMulti; }
        }

        public SimUIButton buttonBoard
        {
            get { return _buttonBoard; }
        }

        public SimUIButton buttonInformation
        {
            get { return _buttonInformation; }
        }

        public int badgeBoard
        {
            set
            {
                _badgeBoard.SetActive(0 < value);
                _labelBadgeBoard.text = value.ToString();
            }
        }

        /// <summary>
        /// SetupGvGOpen never writes _labelTime or _labelCoreTime, so these getters are the only
        /// way their text changes.
        /// </summary>
        public UILabel labelTime { get { return _labelTime; } }
        public UILabel labelCoreTime { get { return _labelCoreTime; } }

        public SimUIButton buttonHint { get { return _buttonHint; } }

        public void Awake()
        {
        }

        // public function ----------------------------------------------- //
        public void SetupGvGOpen(SimJsonGvGOpenData jsonGvGOpenData)
        {
            jsonGvGOpenData_ = jsonGvGOpenData;
            _labelTitle.text = jsonGvGOpenData_.title;

            var gtime = DRAROTEC.SysUnixTime.ConvertDateTime(jsonGvGOpenData_.startTime, DRAROTEC.SysTimeLocale.Default);
            var gtimeE = DRAROTEC.SysUnixTime.ConvertDateTime(jsonGvGOpenData_.endTime, DRAROTEC.SysTimeLocale.Default);
            _labelHoldingDate.text = DRAROTEC.SysTextData.GetText("common_yymmdd", gtime.Year.ToString(), gtime.Month.ToString("00"), gtime.Day.ToString("00"));
            _labelHoldingTime.text = DRAROTEC.SysTextData.GetText("guild_gvg_time_span", gtime.Hour.ToString("00"), gtime.Minute.ToString("00"), gtimeE.Hour.ToString("00"), gtimeE.Minute.ToString("00"));


            //label
            _labelRank.text = DRAROTEC.SysTextData.GetText("guild_result_rank02", jsonGvGOpenData_.rank);
            // The home guild's name is read from SimParamManager.jsonGuildHome rather than from
            // the record passed in.
            _labelHomeGuild.text = SimParamManager.jsonGuildHome.guild.name;
            _labelHomeRating.text = jsonGvGOpenData_.rating.ToString();
            _labelHomeScore.text = jsonGvGOpenData_.guildScore.ToString();
            _labelAwayGuild.text = jsonGvGOpenData_.rivalName;
            _labelAwayRating.text = jsonGvGOpenData_.rivalRating.ToString();
            _labelAwayScore.text = jsonGvGOpenData_.rivalScore.ToString();
            // SimGvGUtil.GetBattleLog turns the record's log data into the text shown in the
            // battle log label.
            _labelBattleLog.text = SimGvGUtil.GetBattleLog(jsonGvGOpenData_.log);

            //gategage
            _sliderGateGage.value = (float)jsonGvGOpenData_.heatRate / (float)jsonGvGOpenData_.heatRateMax;
            // A positive heat rate shows the closed gate with its numeric rate. A heat rate of 0
            // or less shows the open gate, and the rate label keeps its old text.
            if (jsonGvGOpenData_.heatRate > 0)
            {
                _goGateGageClose.SetActive(true);
                _goGateGageOpen.SetActive(false);
                _labelGateRate.text = jsonGvGOpenData_.heatRate.ToString();
            }
            else
            {
                _goGateGageClose.SetActive(false);
                _goGateGageOpen.SetActive(true);
            }

            //stamina
            int gp = jsonGvGOpenData_.gp;
            int maxGp = jsonGvGOpenData_.maxGp;
            // The stamina sprite fills by gp / maxGp, so 3 of 5 gives 0.6, and the label reads
            // "3/5".
            _spriteStamina.fillAmount = (float)gp / (float)maxGp;
            _labelStamina.text = DRAROTEC.SysStringExtension.FormatString("{0}/{1}", gp, maxGp);

            //core time
            int rtime = jsonGvGOpenData_.constHeatTime;
            int rsec = rtime % 60;
            int rmin = rtime / 60;
            int rhour = rmin / 60;
            _labelOpenTime.text = DRAROTEC.SysTextData.GetText("guild_gvg_open_time", rhour.ToString("00"), (rmin % 60).ToString("00"), rsec.ToString("00"));
        }

        // private function ---------------------------------------------- //
        private void release_()
        {
        }

        // work function ------------------------------------------------- //

        // event --------------------------------------------------------- //
        private void OnDestroy()
        {
            release_();
        }
    }
}
