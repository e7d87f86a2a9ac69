/*
 * Fills the guild home page shown while no guild battle is in session, using a single GvG record.
 * SetupGvGClose writes the guild's rank, points and win records. It then picks one of two layouts
 * from whether the record has a title. A record with no title shows the preparing view and a main
 * banner picked by id. A titled record shows the next event's name, date and time span. The badge
 * and NG setters only switch objects or update a label, and the buttons are exposed so other code
 * can attach handlers.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIGuildHomeRoot02 : MonoBehaviour
    {
        private SimJsonGvGCloseData jsonGvGCloseData_;

        // label
        [SerializeField] private UILabel _labelRank;
        [SerializeField] private UILabel _labelRankPt;
        [SerializeField] private UILabel _labelNextRank;
        [SerializeField] private UILabel _labelTotalGuildPt;
        [SerializeField] private UILabel _labelTotalWin;
        [SerializeField] private UILabel _labelMaxWinning;

        // button
        [SerializeField] private SimUIButton _buttonConfirm;
        [SerializeField] private SimUIButton _buttonInformation;
        [SerializeField] private SimUIButton _buttonScoreCondition;
        [SerializeField] private SimUIButton _buttonRegulation;
        [SerializeField] private SimUIButton _buttonReward;
        [SerializeField] private SimUIButton _buttonFormation;
        [SerializeField] private SimUIButton _buttonMyMonster;
        [SerializeField] private SimUIButton _buttonBoard;

        // label
        [SerializeField] private UILabel _labelNextTitle;
        [SerializeField] private UILabel _labelHoldingDate;
        [SerializeField] private UILabel _labelHoldingTime;
        [SerializeField] private UILabel _labelBadgeBoard;

        // object
        [SerializeField] private GameObject _goSession;
        [SerializeField] private GameObject _goPreparing;
        [SerializeField] private GameObject _goFormationNG;
        [SerializeField] private GameObject _goMyMonsterNG;
        [SerializeField] private GameObject _badgeMyMonster;
        [SerializeField] private GameObject _badgeBoard;
        [SerializeField] private SimUITextureLoader _textureBanner;

        [SerializeField] private SimUIButton _buttonHint;

        // get/set
        public SimUIButton buttonConfirm
        {
            get { return _buttonConfirm; }
        }

        public SimUIButton buttonInformation
        {
            get { return _buttonInformation; }
        }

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

        public SimUIButton buttonFormation
        {
            get { return _buttonFormation; }
        }

        public SimUIButton buttonMyMonster
        {
            get { return _buttonMyMonster; }
        }

        public bool badgeMyMonster
        {
            set { _badgeMyMonster.SetActive(value); }
        }

        public SimUIButton buttonBoard
        {
            get { return _buttonBoard; }
        }

        /// <summary>
        /// Shows the board badge only for a positive count, but the label gets the number in every
        /// case.
        /// </summary>
        public int badgeBoard
        {
            set
            {
                _badgeBoard.SetActive(0 < value);
                _labelBadgeBoard.text = value.ToString();
            }
        }

        /// <summary>
        /// One flag controls the NG overlays for both the formation button and the my-monster
        /// button.
        /// </summary>
        public bool dispTextNG
        {
            set
            {
                _goFormationNG.SetActive(value);
                _goMyMonsterNG.SetActive(value);
            }
        }

        public SimUIButton buttonHint { get { return _buttonHint; } }

        public void Awake()
        {
        }

        // public function ----------------------------------------------- //
        public void SetupGvGClose(SimJsonGvGCloseData jsonGvGCloseData)
        {
            // Keeps the record in a field and copies its values into the labels, with both win
            // counts passed through the localized "common_times" text.
            jsonGvGCloseData_ = jsonGvGCloseData;
            _labelRank.text = jsonGvGCloseData_.rank;
            _labelRankPt.text = jsonGvGCloseData_.rankPoint.ToString();
            _labelNextRank.text = jsonGvGCloseData_.nextRankPoint.ToString();
            _labelTotalGuildPt.text = jsonGvGCloseData_.guildPoint.ToString();
            _labelTotalWin.text = DRAROTEC.SysTextData.GetText("common_times", jsonGvGCloseData_.numWin.ToString());
            _labelMaxWinning.text = DRAROTEC.SysTextData.GetText("common_times", jsonGvGCloseData_.maxContinueWin.ToString());

            // An empty or missing title selects the preparing layout. Otherwise the session layout
            // is shown with the event details. Each branch turns the other layout off.
            if (jsonGvGCloseData_.title.IsNullOrEmpty())
            {
                _goPreparing.SetActive(true);
                _goSession.SetActive(false);
                // The banner path pads the id to eight digits, so bannerId 123 becomes
                // banner_main_00000123.png.
                _textureBanner.filename = string.Format("Assets/DLC/2DTextures/Main_Banners/banner_main_{0:D8}.png",jsonGvGCloseData_.bannerId);
            }
            else
            {
                _goSession.SetActive(true);
                _goPreparing.SetActive(false);
                _labelNextTitle.text = jsonGvGCloseData_.title;

                // Converts both Unix timestamps with the default locale, and the date label below
                // uses only the start time.
                var gtime = DRAROTEC.SysUnixTime.ConvertDateTime(jsonGvGCloseData_.startTime, DRAROTEC.SysTimeLocale.Default);
                var gtimeE = DRAROTEC.SysUnixTime.ConvertDateTime(jsonGvGCloseData_.endTime, DRAROTEC.SysTimeLocale.Default);

                // Month and day are zero-padded to two digits, so a start on the 5th of March
                // gives "03" and "05".
                _labelHoldingDate.text = DRAROTEC.SysTextData.GetText("common_yymmdd", gtime.Year.ToString(), gtime.Month.ToString("00"), gtime.Day.ToString("00"));
                // The time span shows the start and end times as zero-padded hour and minute
                // pairs. Only the end time's hour and minute are used, so an end time on a later
                // day is not shown as such.
                _labelHoldingTime.text = DRAROTEC.SysTextData.GetText("guild_gvg_time_span", gtime.Hour.ToString("00"), gtime.Minute.ToString("00"), gtimeE.Hour.ToString("00"), gtimeE.Minute.ToString("00"));
            }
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
