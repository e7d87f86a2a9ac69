/*
 * Fills the competition info panel for the daily and the final event from one
 * SimJsonCompeEventInfo: remaining times, point totals, and either a rank or a non-participation
 * text. The button properties let other code reach and replace the reward and ranking buttons; no
 * handlers are attached here.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUICompeRanking : UnityEngine.MonoBehaviour
	{
		[SerializeField] private UILabel _dailyTimeLabel;			// 残り時間
		[SerializeField] private UILabel _dailyRankingLabel;		// 日替わり大会ランキング
		[SerializeField] private UILabel _dailyOrderLabel;			// 日替わり大会未出場
		[SerializeField] private UILabel _dailyPointLabel;			// 日替わり大会ポイント
		[SerializeField] private SimUIButton _dailyRewardButton;	// 日替わり大会報酬ボタン
		[SerializeField] private SimUIButton _dailyRankingButton;	// 日替わり大会ランキングボタン
		[SerializeField] private UILabel _totalTimeLabel;			// ファイナル大会残り時間
		[SerializeField] private UILabel _totalRankingLabel;		// ファイナル大会ランキング
		[SerializeField] private UILabel _totalOrderLabel;			// ファイナル大会未出場
		[SerializeField] private UILabel _totalPointLabel;			// ファイナル大会ポイント
		[SerializeField] private SimUIButton _totalRewardButton;	// ファイナル大会報酬ボタン
		[SerializeField] private SimUIButton _totalRankingButton;	// ファイナル大会ランキングボタン
		[SerializeField] private UILabel _totalLabel;				// ポイント(総合大会結果用)
		[SerializeField] private SimUIButton _rewardButton;		// ランキングボタン(総合大会結果用)
		[SerializeField] private UITexture _bannerTex;				// バナー

		public SimUIButton dailyRewardButton {
			get { return _dailyRewardButton; }
			set { _dailyRewardButton = value; }
		}

		public SimUIButton dailyRankingButton {
			get { return _dailyRankingButton; }
			set { _dailyRankingButton = value; }
		}

		public SimUIButton totalRewardButton {
			get { return _totalRewardButton; }
			set { _totalRewardButton = value; }
		}

		public SimUIButton totalRankingButton {
			get { return _totalRankingButton; }
			set { _totalRankingButton = value; }
		}

		public SimUIButton rewardButton {
			get { return _rewardButton; }
			set { _rewardButton = value; }
		}

		// 現在の大会情報をセットします
		public void Setup(SimJsonCompeEventInfo eventInfo)
		{
			// The remaining-time strings are shown as given, with no formatting here.
			_dailyTimeLabel.text = eventInfo.dailyRemainingTime;

			// A rank of 0 means the player has not taken part: the order label gets the
			// non-participation text and the ranking label is hidden. Only this branch changes
			// that label's active state.
			if (eventInfo.dailyRank != 0) {
				_dailyRankingLabel.text = DRAROTEC.SysTextData.GetText("compe_rank", eventInfo.dailyRank.ToString() );
			}
			else {
				// The non-participation text is formatted with the daily point value.
				_dailyOrderLabel.text = DRAROTEC.SysTextData.GetText("compe_none_participation", eventInfo.dailyPoint.ToString() );
				_dailyRankingLabel.gameObject.SetActive(false);
			}
			
			_dailyPointLabel.text = DRAROTEC.SysTextData.GetText("compe_point", eventInfo.dailyPoint.ToString() );


			_totalTimeLabel.text = eventInfo.totalRemainingTime;
			_totalPointLabel.text = DRAROTEC.SysTextData.GetText("compe_point", eventInfo.totalPoint.ToString() );

			// The final event follows the same rule: a nonzero totalRank fills the ranking label,
			// while 0 hides it and fills the order label instead.
			if (eventInfo.totalRank != 0) {
				_totalRankingLabel.text = DRAROTEC.SysTextData.GetText("compe_rank", eventInfo.totalRank.ToString() );
			}
			else {
				_totalOrderLabel.text = DRAROTEC.SysTextData.GetText("compe_none_participation", eventInfo.dailyPoint.ToString());
				_totalRankingLabel.gameObject.SetActive(false);
			}
			
			// _totalLabel gets the same point text as _totalPointLabel.
			_totalLabel.text = DRAROTEC.SysTextData.GetText("compe_point", eventInfo.totalPoint.ToString() );
		}
	}
}
