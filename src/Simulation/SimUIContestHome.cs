/*
 * Fills the contest home screen from one contest top JSON result. It shows the title, the period,
 * the current and next rank and score, and the reward icons, and it switches which panels, banner
 * and reward buttons are visible by contest status. Setup stores the JSON. Update then refreshes
 * the remaining-time label each frame, which also decides whether the quest button is enabled.
 * Until Setup runs, Update does nothing.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// コンテスト ホーム UI
	/// </summary>
	public class SimUIContestHome : MonoBehaviour
	{
		/// <summary>
		/// Null until Setup; Update reads it to know whether there is data to refresh.
		/// </summary>
		private SimJsonContestTop jsonContestTop_ = null;

		private SimUICommonIcon iconReward_     = null;
		private SimUICommonIcon iconNextReward_ = null;

		/// <summary>
		/// One object per status value; Setup activates only the entry whose index equals the
		/// status.
		/// </summary>
		[SerializeField] private GameObject[]   _goStatus;
		[SerializeField] private UILabel        _labelTitle;
		[SerializeField] private UILabel        _labelPeriodTime;
		[SerializeField] private UILabel        _labelRanking;
		[SerializeField] private UILabel        _labelScore;
		[SerializeField] private UILabel        _labelNextRanking;
		[SerializeField] private UILabel        _labelNextScore;
		[SerializeField] private UILabel        _labelRestTime;
		[SerializeField] private UILabel        _labelRanking2;

		[SerializeField] private SimUIQuestLimitation   _questLimitation;
		[SerializeField] private Transform              _rootRewardIcon;
		[SerializeField] private Transform              _rootNextRewardIcon;

		[SerializeField] private GameObject             _goSchedule;
		[SerializeField] private GameObject             _goBanner;
		[SerializeField] private GameObject             _goNextReward;
		[SerializeField] private SimUITextureLoader     _texBanner;
		[SerializeField] private UILabel                _labelTitleContest;
		[SerializeField] private UILabel                _labelTitleRanking;

		[SerializeField] private SimUIButton            _buttonHelp;
		[SerializeField] private SimUIButton            _buttonInfo;
		[SerializeField] private SimUIButton            _buttonHint;
		[SerializeField] private SimUIButton            _buttonRegulation;
		[SerializeField] private SimUIButton            _buttonEquipBonus;
		[SerializeField] private SimUIButton            _buttonReward;
		[SerializeField] private SimUIButton            _buttonRewardCurrent;
		[SerializeField] private SimUIButton            _buttonRewardNext;
		[SerializeField] private SimUIButton            _buttonRanking;
		[SerializeField] private SimUIButton            _buttonQuest;

		/// <summary>
		/// ヘルプ ボタン
		/// </summary>
		public SimUIButton buttonHelp { get { return _buttonHelp; } }

		/// <summary>
		/// チュートリアルボタン
		/// </summary>
		public SimUIButton buttonInfo { get { return _buttonInfo; } }

		/// <summary>
		/// ヒント ボタン
		/// </summary>
		public SimUIButton buttonHint { get { return _buttonHint; } }

		/// <summary>
		/// 規約 ボタン
		/// </summary>
		public SimUIButton buttonRegulation { get { return _buttonRegulation; } }

		/// <summary>
		/// 装備ボーナス ボタン
		/// </summary>
		public SimUIButton buttonEquipBonus { get { return _buttonEquipBonus; } }

		/// <summary>
		/// 報酬 ボタン
		/// </summary>
		public SimUIButton buttonReward { get { return _buttonReward; } }
		public SimUIButton buttonRewardCurrent { get { return _buttonRewardCurrent; } }
		public SimUIButton buttonRewardNext { get { return _buttonRewardNext; } }

		/// <summary>
		/// ランキング ボタン
		/// </summary>
		public SimUIButton buttonRanking { get { return _buttonRanking; } }

		/// <summary>
		/// クエスト ボタン
		/// </summary>
		public SimUIButton buttonQuest { get { return _buttonQuest; } }


		/// <summary>
		/// セットアップ
		/// </summary>
		public void Setup(SimJsonContestTop jsonData)
		{
			// JsonData保存
			jsonContestTop_ = jsonData;

			_labelTitle.text		= jsonData.title;

			DateTime startTime  = SysUnixTime.ConvertDateTime(jsonData.startTime);
			DateTime endTime    = SysUnixTime.ConvertDateTime(jsonData.endTime);
			_labelPeriodTime.text = SysTextData.GetText("common_time_period"
				, SysTextData.GetText("common_yymmddhhmm"
					, startTime.Year.ToString()
					, startTime.Month.ToString("00")
					, startTime.Day.ToString("00")
					, startTime.Hour.ToString("00")
					, startTime.Minute.ToString("00")
				)
				, SysTextData.GetText("common_yymmddhhmm"
					, endTime.Year.ToString()
					, endTime.Month.ToString("00")
					, endTime.Day.ToString("00")
					, endTime.Hour.ToString("00")
					, endTime.Minute.ToString("00")
				)
			);

			// A rank of 0 or less is shown as "-".
			_labelRanking.text      = SysTextData.GetText("guild_gvg_ranking_rank"
				, jsonData.ranking > 0 ? jsonData.ranking.ToString() : "-");
			_labelRanking2.text     = SysTextData.GetText("guild_gvg_ranking_rank"
				, jsonData.ranking > 0 ? jsonData.ranking.ToString() : "-");
			_labelScore.text        = SysTextData.GetText("guild_gvg_ranking_point"
				, jsonData.score);
			_labelNextRanking.text  = SysTextData.GetText("guild_gvg_ranking_rank"
				, jsonData.nextRanking > 0 ? jsonData.nextRanking.ToString() : "-");
			// The next score is hidden with "-" based on nextRanking, not on nextScore, so a score
			// is shown only when a next rank exists.
			_labelNextScore.text    = SysTextData.GetText("guild_gvg_ranking_point"
				, jsonData.nextRanking > 0 ? jsonData.nextScore.ToString() : "-");

			_questLimitation.Setup(jsonData.questData.qualify);

			// 現在順位の報酬
			if(jsonData.nowRankingReward.iconId != 0)
			{
				iconReward_ = SimObjectPool.CreateCommonIcon(_rootRewardIcon);
				iconReward_.Setup(jsonData.nowRankingReward.iconId, 1, false);
				// The icon's own button collider is turned off, and the separate current-reward
				// button is enabled.
				iconReward_.button.disableCollider = true;
				iconReward_.depth = 50;
				_buttonRewardCurrent.isEnable = true;
			}
			else
			{
				_buttonRewardCurrent.isEnable = false;
			}
			// 次ランキングの更新順位報酬
			if(jsonData.nextRankingReward.iconId != 0)
			{
				iconNextReward_ = SimObjectPool.CreateCommonIcon(_rootNextRewardIcon);
				iconNextReward_.Setup(jsonData.nextRankingReward.iconId, 1, false);
				iconNextReward_.button.disableCollider = true;
				iconNextReward_.depth = 50;
				_buttonRewardNext.isEnable = true;
			}
			else
			{
				_buttonRewardNext.isEnable = false;
			}

			// 残り時間
			updateRestTime_();

			// ステータス
			int contestStatus = jsonContestTop_.status;

			// Event type 1 forces the None layout for the panels below. updateRestTime_ still
			// reads the raw status, so the quest button follows the server status.
			if(jsonContestTop_.contestEventType == 1)
			{
				contestStatus = GameDef.CONTEST_STATUS_NONE;
			}

			switch (contestStatus)
			{
				case GameDef.CONTEST_STATUS_NONE:
				default:
				{
					_goSchedule.SetActive (false);
					_goBanner.SetActive (true);
					_goNextReward.SetActive (false);
					// The banner id is zero-padded to 8 digits; an id of 12 gives
					// banner_main_00000012.png.
					_texBanner.filename = SysStringExtension.FormatString ("Assets/DLC/2DTextures/Main_Banners/banner_main_{0:D8}.png", jsonContestTop_.bannerId);
					_buttonRewardCurrent.isDisplay = false;
					_buttonRewardNext.isDisplay = false;
					_labelTitleContest.text = SysTextData.GetText ("contest_title_none");
					_labelTitleRanking.text = SysTextData.GetText ("contest_player_ranking_none");
					break;
				}
				case GameDef.CONTEST_STATUS_PREPARE:
				{
					_goSchedule.SetActive (true);
					_goBanner.SetActive (false);
					_goNextReward.SetActive (false);
					_buttonRewardCurrent.isDisplay = false;
					_buttonRewardNext.isDisplay = false;
					_labelTitleContest.text = SysTextData.GetText ("contest_title_prepare");
					_labelTitleRanking.text = SysTextData.GetText ("contest_player_ranking_prepare");

					break;
				}
				case GameDef.CONTEST_STATUS_OPEN:
				{
					_goSchedule.SetActive (true);
					_goBanner.SetActive (false);
					_goNextReward.SetActive (true);
					// Only the open status shows the current and next reward buttons and the
					// next-reward panel.
					_buttonRewardCurrent.isDisplay = true;
					_buttonRewardNext.isDisplay = true;
					_labelTitleContest.text = SysTextData.GetText ("contest_title_open");
					_labelTitleRanking.text = SysTextData.GetText ("contest_player_ranking_open");
					break;
				}
				case GameDef.CONTEST_STATUS_JUDGE:
				{
					_goSchedule.SetActive (true);
					_goBanner.SetActive (false);
					_goNextReward.SetActive (false);
					_buttonRewardCurrent.isDisplay = false;
					_buttonRewardNext.isDisplay = false;
					_labelTitleContest.text = SysTextData.GetText ("contest_title_judge");
					_labelTitleRanking.text = SysTextData.GetText ("contest_player_ranking_judge");
					break;
				}
			}

			// A status outside the array's index range activates no entry.
			for (int i = 0; i < _goStatus.Length; ++i)
			{
				_goStatus[i].SetActive( i == contestStatus );
			}
		}

		protected void OnDestroy()
		{
		}

		protected void Update()
		{
			if (jsonContestTop_ == null)
				return;

			updateRestTime_();
		}

		private void updateRestTime_()
		{
			DateTime endTime = SysUnixTime.ConvertDateTime(jsonContestTop_.endTime);
			TimeSpan endTimeSpan = endTime.Subtract (SysTime.GetDateTime ());
			// The timer and the quest button are active only while the status is open and the end
			// time is still ahead of SysTime.
			if (jsonContestTop_.status != GameDef.CONTEST_STATUS_OPEN || endTimeSpan.TotalSeconds < 0.0)
			{
				_buttonQuest.isEnable = false;
				_labelRestTime.text = SysTextData.GetText ("common_hhmmss", "--", "--", "--");
			}
			else
			{
				_buttonQuest.isEnable = true;
				// Only the hour, minute and second parts of the span are shown, so days are
				// dropped: 1 day 2 hours 3 minutes 4 seconds displays as 02:03:04.
				_labelRestTime.text = SysTextData.GetText ("common_hhmmss", endTimeSpan.Hours.ToString("00"), endTimeSpan.Minutes.ToString("00"), endTimeSpan.Seconds.ToString("00"));
			}
		}
	}
}
