/*
 * Drives the second result cut-in: Setup fills the period, score, rank and reward display from the
 * result data, and shows the reward group icon from the object pool. The close button sets isEnd_,
 * which the owner polls, and the button is subscribed only between BeginAcceptButtonPress and
 * EndAcceptButtonPress, which must be called in pairs. releaseData_ gives the pooled icon back.
 */
using System.Text;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIPVPResultCutIn02Contest : MonoBehaviour
	{
        /// <summary>
        /// Cleared by Setup and set by the close button; read through isEnd.
        /// </summary>
        private bool isEnd_;                                    // ダイアログを消す.
        private SimUICommonIcon commonIcon_;                    // 表示用アイコン

		[SerializeField]
        private UILabel _labelDate;                         // 期間
		[SerializeField]
        private UILabel _labelScore;                        // スコア
		[SerializeField]
        private UILabel _labelRank;                         // ランキング順位.
		[SerializeField]
        private Transform _transReward;                     // 報酬.
		[SerializeField]
        private UILabel _labelReward;                       // 報酬取得ダイアログのタイトル.
		[SerializeField]
        private UILabel _labelRewardList;                   // 報酬リスト.
        [SerializeField]
        private SimUIButton _buttonClose;                   // 閉じるボタン

        // ダイアログを消す.
        public bool isEnd { get { return isEnd_; } }


        // セットアップ.
        public void Setup(SimJsonContestResultData jsonData) 
        {
            // ローカルパラメータ初期化.
            isEnd_ = false;

            _labelDate.text = SimTimeUtil.ConvertTimeSpanStringYMDHM(jsonData.startTime, jsonData.endTime);			// 期間
            _labelScore.text = DRAROTEC.SysTextData.GetText("compe_point", jsonData.score.ToString());					// スコア.
            // A rank of zero or less shows the not-entered text in place of a rank.
            _labelRank.text = (jsonData.ranking > 0) ? DRAROTEC.SysTextData.GetText("compe_rank", jsonData.ranking.ToString()) : DRAROTEC.SysTextData.GetText("contest_not_entry");	// ランキング順位.

            // With no rewards, the title is emptied, the not-ranked text is shown and no icon is
            // created.
            if (jsonData.reward.reward.Length > 0) {
                _labelReward.text = jsonData.reward.title;		// 報酬取得ダイアログのタイトル.
                SetupIcon(jsonData.reward.iconId);
                _labelRewardList.text = getMultiText_(jsonData.reward.reward);	// 報酬リスト.
            }
            else {
                _labelReward.text = string.Empty;
                _labelRewardList.text = DRAROTEC.SysTextData.GetText("contest_not_reward");  // 表彰圏外.
            }
        }

        // アイコンをセットアップ.
        public void SetupIcon(int itemId, int level = 1)
	    {
	        // アイコン準備.
	        if (commonIcon_ == null) {
	            // The icon is created once under the reward transform and reused by later calls;
	            // depth 20 is set only at creation.
	            commonIcon_ = SimObjectPool.CreateCommonIcon(_transReward);
	            commonIcon_.depth = 20;
	        }
	        commonIcon_.Setup(itemId, level, false);
	        // アイコンのボタンを無効化.
	        if (commonIcon_.button != null) {	
	            // The icon's collider is turned off so that taps on it do nothing.
	            commonIcon_.button.disableCollider = true;
	        }
	    }

        // ボタン処理開始.
        public void BeginAcceptButtonPress()
        {
			// Each call adds one more subscription, so it has to be matched by one
			// EndAcceptButtonPress.
			_buttonClose.onPressOn += OnPressEnd;
		}

        // ボタン処理終了.
        public void EndAcceptButtonPress()
        {
			_buttonClose.onPressOn -= OnPressEnd;
        }

        // ボタン押し.
        protected void OnPressEnd(int buttonNo)
		{
            isEnd_ = true;
		}

        // データ廃棄.
        public void releaseData_()
        {
            // アイコンを解放.
            if (commonIcon_ != null) {
                // Gives the icon back to the pool and clears the field, so a later SetupIcon
                // creates a new one.
                SimObjectPool.ReleaseCommonIcon(commonIcon_);
                commonIcon_ = null;
            }
        }

	    // 複数ラベルを取得.
        private string getMultiText_(SimJsonRewardData[] rewardData)
	    {
	        StringBuilder stringBuilder = new StringBuilder();

	        foreach (SimJsonRewardData reward in rewardData) {
                // One line per reward: item name, two full-width spaces, the count text, then a
                // newline.
                stringBuilder.AppendFormat("{0}　　{1}\n", SimItemUtil.GetItemName(reward.itemId), SimItemUtil.GetItemNum(reward.itemId, reward.num));
	        }

	        return stringBuilder.ToString();
	    }
	}
}
