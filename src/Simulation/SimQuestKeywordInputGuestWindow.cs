/*
 * Asks a guest for a numeric keyword in a dialog and closes with a SimQuestKeywordInputGuestResult
 * that says whether one was entered. The last entered keyword is kept in a static field shared by
 * every instance and is given back to the dialog as its starting value; it is -1 until the first
 * Yes. cmdInput attaches the Yes and No handlers, polls until one of them stores a result, and
 * detaches them before Done.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// クエストキーワード入力(ゲスト用) 結果
    /// </summary>
    public class SimQuestKeywordInputGuestResult
    {
        public bool isInput;
        public int keyword;
    }

    /// <summary>
    /// クエストキーワード入力(ゲスト用) ウィンドウ
    /// </summary>
    public class SimQuestKeywordInputGuestWindow : SimWindowBase
    {
        private static int keyword_ = -1;

        /// <summary>ビュー</summary>
        private SimQuestKeywordInputView view_;
        /// <summary>一時的な結果</summary>
        private SimWindowInputResult inputResult_ = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="roomInfo">部屋情報</param>
        /// <param name="deckId">デッキID</param>
        public SimQuestKeywordInputGuestWindow(SimJsonQuestRoomData roomInfo, int deckId)
        {
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <returns>ビュー</returns>
        public override SimViewBase OnInitialize()
        {
            // Uses the guest input type, unlocked, prefilled with the shared keyword.
            view_ = new SimQuestKeywordInputView(SimQuestKeywordInputType.Guest, false, keyword_);
            return view_;
        }

        /// <summary>
        /// 入力コマンドシーケンス
        /// </summary>
        public override void cmdInput()
        {
            switch (phase)
            {
                case 0:
                    inputResult_ = null;
                    addCallback_();
                    phase++;
                    break;

                case 1:
                    // Only the dialog's two buttons end input here. The UI manager's shared result
                    // is not polled.
                    if (inputResult_ == null)
                    {
                        break;
                    }

                    removeCallback_();
                    Done(inputResult_);
                    break;
            }
        }

        /// <summary>
        /// コールバックの追加
        /// </summary>
        private void addCallback_()
        {
            view_.dialog.buttonYes.onPressOn += OnPressYes;
            view_.dialog.buttonNo.onPressOn += OnPressNo;
        }

        /// <summary>
        /// コールバックの除去
        /// </summary>
        private void removeCallback_()
        {
            view_.dialog.buttonYes.onPressOn -= OnPressYes;
            view_.dialog.buttonNo.onPressOn -= OnPressNo;
        }

        /// <summary>
        /// はい押下時
        /// </summary>
        /// <param name="buttonNo">ボタン番号</param>
        private void OnPressYes(int buttonNo)
        {
            // int.Parse throws on text that is not a whole number. In that case neither the shared
            // keyword nor the result is set.
            keyword_ = int.Parse(view_.dialog.inputText);

            inputResult_ = new SimWindowInputResult
            {
                changeType = SimWindowChangeType.Close,
                result = new SimQuestKeywordInputGuestResult
                {
                    isInput    = true,
                    keyword    = keyword_,
                }
            };
        }

        /// <summary>
        /// いいえ押下時
        /// </summary>
        /// <param name="buttonNo">ボタン番号</param>
        private void OnPressNo(int buttonNo)
        {
            // No leaves the shared keyword unchanged and reports isInput false with keyword 0.
            inputResult_ = new SimWindowInputResult
            {
                changeType = SimWindowChangeType.Close,
                result = new SimQuestKeywordInputGuestResult
                {
                    isInput = false
                }
            };
        }
    }
}
