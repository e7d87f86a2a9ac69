/*
 * Shows the difficulty choices for one quest group and turns a press into the next window. Each
 * constructor stores one source (event, gacha, advent page with advent data, or super advent) and
 * that source's simple quest list. OnInitialize sends a quest-list request built from those quest
 * ids. cmdCreate polls the request, stores the full quest data and sets up the view for whichever
 * source is present. cmdInput attaches button handlers and waits for a result. Event and gacha
 * buttons open the detail window directly, while advent buttons first run a Yes/No confirmation as
 * a parallel sub-command whose result comes back through subRequest_.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// クエスト難易度選択ウィンドウ
    /// </summary>
    public class SimQuestDifficultyWindow : SimWindowBase
    {
        /// <summary>ガチャクエストデータ</summary>
        SimJsonGachaQuestData gachaQuestData_ = null;
        // <summary>イベントクエストデータ</summary>
        SimJsonEventQuestData eventQuestData_ = null;
        /// <summary>アドベントクエストページ</summary>
        SimJsonAdventQuestPage adventQuestPage_ = null;
        /// <summary>アドベントデータ</summary>
        SimJsonAdventQuestData adventQuestData_ = null;
        /// <summary>スーパーアドベントクエストデータ</summary>
        SimJsonSuperAdventQuestData superAdventQuestData_ = null;
        /// <summary>クエスト簡易データ</summary>
        SimJsonQuestSimpleData[] questSimpleDatas_ = null;
        /// <summary>クエストデータ</summary>
        SimJsonQuestData[] questDatas_;
        /// <summary>一時的な結果</summary>
        SimWindowInputResult inputResult_ = null;
        /// <summary>
        /// Pending quest-list request. It is non-null from OnInitialize until cmdCreate accepts a
        /// response with res 0, and it is then cleared to mark questDatas_ as filled.
        /// </summary>
        SimSeqHttpRequestQuestDataList httpRequest_ = null;
        /// <summary>サブリクエスト</summary>
        SysCommandRequest subRequest_ = null;
        /// <summary>ビュー</summary>
        SimQuestDifficultyView view_;

        /// <summary>呼び出しタイプ</summary>
        SimCallFrom callFrom_;
        /// <summary>クエストトップか</summary>
        bool questTop_;
        /// <summary>イベントランキングクエストがあるか</summary>
        bool haveEventRankingQuest;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="eventQuestData">イベントクエストデータ</param>
        public SimQuestDifficultyWindow(SimJsonEventQuestData eventQuestData, SimCallFrom callFrom = SimCallFrom.EventQuest, bool questTop = false)
        {
            // The event source defaults callFrom to EventQuest and questTop to false. Only the
            // event branch of initializeView_ passes questTop on to the view.
            eventQuestData_ = eventQuestData;
            questSimpleDatas_ = eventQuestData.questData;
            callFrom_ = callFrom;
            questTop_ = questTop;
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="gachaQuestData">ガチャクエストデータ</param>
        public SimQuestDifficultyWindow(SimJsonGachaQuestData gachaQuestData)
        {
            gachaQuestData_ = gachaQuestData;
            questSimpleDatas_ = gachaQuestData.questData;
            callFrom_ = SimCallFrom.GachaQuest;
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="adventQuestPage">アドベントクエストページ</param>
        /// <param name="adventQuestData">アドベントクエストデータ</param>
        public SimQuestDifficultyWindow(SimJsonAdventQuestPage adventQuestPage, SimJsonAdventQuestData adventQuestData)
        {
            adventQuestPage_ = adventQuestPage;
            adventQuestData_ = adventQuestData;
            questSimpleDatas_ = adventQuestData.questData;
            callFrom_ = SimCallFrom.AdventQuest;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="superAdventQuestData"> スーパーアドベント クエストデータ </param>
        public SimQuestDifficultyWindow(SimJsonSuperAdventQuestData superAdventQuestData)
        {
            superAdventQuestData_ = superAdventQuestData;
            questSimpleDatas_ = superAdventQuestData.questData;
            // Super advent reports the same AdventQuest caller as normal advent, so detail windows
            // opened from either kind receive the same SimCallFrom.
            callFrom_ = SimCallFrom.AdventQuest;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <returns>ビュー</returns>
        public override SimViewBase OnInitialize()
        {
            // The request is built from every simple entry's questId before the view exists, and
            // cmdCreate phase 0 polls it.
            httpRequest_ = requestDataList_(questSimpleDatas_);
            view_ = new SimQuestDifficultyView();
            return view_;
        }

        /// <summary>
        /// ビューの初期化
        /// </summary>
        public void initializeView_()
        {
            // Each constructor sets one source field, so one branch runs when its argument was
            // non-null. If none is set, nothing is set up.
            if ( eventQuestData_ != null )
            {
                view_.Setup(eventQuestData_, questDatas_, questTop_);
            }
            else if (gachaQuestData_ != null)
            {
                view_.Setup(gachaQuestData_, questDatas_);
            }
            else if (adventQuestData_ != null)
            {
                view_.Setup(adventQuestData_, questDatas_);
            }
            else if (superAdventQuestData_ != null)
            {
                view_.Setup(superAdventQuestData_, questDatas_);
            }
        }

        /// <summary>
        /// 初期化コマンド
        /// </summary>
        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    // A null request here means the quest data was already received, so the view
                    // is set up straight away.
                    if (httpRequest_ != null)
                    {
                        // Breaking without Done keeps phase 0, so this case polls again on the
                        // next pass until the request finishes.
                        if (!httpRequest_.request.isDone)
                        {
                            break;
                        }

                        SimJsonQuestDataList jsonResult = httpRequest_.jsonResult;
                        haveEventRankingQuest = httpRequest_.jsonResult.haveEventRankingQuest;

                        // A nonzero res discards the response and sends a fresh request with the
                        // same quest ids. Polling then continues with no retry limit.
                        if (jsonResult.res != 0)
                        {
                            httpRequest_ = requestDataList_(questSimpleDatas_);
                            break;
                        }
                        questDatas_ = jsonResult.quest;
                        httpRequest_ = null;
                    }
                    initializeView_();

                    // The view's own create command must finish before phase 1 reports this window
                    // as created.
                    WaitCommand(view_, view_.cmdCreate);
                    phase++;
                    break;

                case 1:
                    Done(null);
                    break;
            }
        }

        /// <summary>
        /// 入力コマンド
        /// </summary>

        public override void cmdInput()
        {
            switch (phase)
            {
                case 0:
                    // Case 0 is also reached by goto from case 101. It therefore resets the result
                    // and sub-request each time and re-attaches the callbacks that case 1 or case
                    // 100 removed.
                    phase = 0;
                    inputResult_ = null;
                    subRequest_ = null;
                    addCallback_();

                    // The tutorial arrow appears only when the multi-mission flag array exists,
                    // its first flag is set, the source is an event and the first quest id equals
                    // the transition parameter. The arrow is parented to the first difficulty
                    // button.
                    SimUIManager.BeginAcceptButtonPress();
                    // チュートリアル用
                    if (SimParamManager.isSelectMultiMission != null
                        && eventQuestData_ != null
                        && SimParamManager.isSelectMultiMission[0]
                        && eventQuestData_.questData[0].questId == SimMissionUtil.GetTransitionParam(9))
                    {
                        Vector2 arrowScale = new Vector2(0, 0);
                        WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreateAsChild, view_.questDifficulty.buttons[0].transform, true, arrowScale);
                    }
                    phase++;
                    break;

                case 1:
                    // A set sub-request means an advent button started a confirmation dialog.
                    // Setting phase to 100 and then incrementing leaves it at 101, so input is
                    // closed now and the next pass after the wait goes to case 101.
                    if(subRequest_ != null)
                    {
                        phase = 100;
                        removeCallback_();
                        SimUIManager.EndAcceptButtonPress();
                        WaitRequest(subRequest_);
                        phase++;
                    }
                    else
                    {
                        // A result already stored by a button callback takes priority. Otherwise
                        // the UI manager's shared result is polled, and with neither the case
                        // waits.
                        if (inputResult_ == null)
                        {
                            inputResult_ = SimUIManager.inputResult;
                            if (inputResult_ == null)
                            {
                                break;
                            }
                        }

                        // マルチチュートリアルで「戻る」された場合は
                        // チュートリアルフラグを戻す
                        MultiTutorialBack();

                        // Any tutorial arrow is destroyed before leaving, whichever result ended
                        // input.
                        if (SimUIManager.tutorialArrow != null)
                        {
                            WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy);
                        }

                        // Handlers are detached before Done so later presses on this view cannot
                        // overwrite inputResult_.
                        removeCallback_();

                        SimUIManager.EndAcceptButtonPress();
                        Done(inputResult_);
                    }
                    break;

                // Releases input and waits on the sub-request, the same steps case 1 takes before
                // moving to 101.
                case 100:
                    removeCallback_();

                    SimUIManager.EndAcceptButtonPress();

                    WaitRequest(subRequest_);
                    phase++;
                    break;

                case 101:
                    // The advent commands finish with a window result on Yes and with null
                    // otherwise. A null result returns to case 0, which re-enables input and
                    // re-registers the buttons.
                    inputResult_ = lastRequest.result as SimWindowInputResult;
                    if (inputResult_ != null)
                    {
                        Done(inputResult_);
                    }
                    else
                    {
                        goto case 0;
                    }
                    break;
            }
        }

        /// <summary>
        /// アドベント(上位)
        /// </summary>
        private void cmdAdventNormal()
        {
            switch (phase)
            {
                // Runs in parallel from OnPressButton, with the pressed button number as args[0].
                // The message is filled with the page item's name and two quantities from
                // SimItemUtil: one for the quest data's key and one for the page's numItem.
                case 0:
                    // 確認ダイアログ
                    WaitSequence(SimSeqMessageDialog.CreateYesNo(
                        SysTextData.GetText("advent_dialog_advent_normal_item", SimItemUtil.GetItemName(adventQuestPage_.itemId), SimItemUtil.GetItemNum(adventQuestPage_.itemId, adventQuestData_.key), SimItemUtil.GetItemNum(adventQuestPage_.itemId, adventQuestPage_.numItem)),
                        SysUIPanelId.Dialog));
                    phase++;
                    break;

                case 1:
                    // The dialog result is compared as an int, and anything other than Yes
                    // finishes with null.
                    if ( (int)lastRequest.result == (int)SimSeqMessageDialog.Result.Yes)
                    {
                        Done(new SimWindowInputResult
                        {
                            changeType = SimWindowChangeType.Next,
                            nextWindow = new SimQuestDetailWindow(questDatas_[(int)args[0]], callFrom_)
                        });
                    }
                    else
                    {
                        Done(null);
                    }
                    break;
            }
        }
        /// <summary>
        /// アドベント(スーパー)
        /// </summary>
        private void cmdAdventSuper()
        {
            switch (phase)
            {
                // Same flow as the normal advent command, but with a fixed message and no item
                // quantities.
                case 0:
                    // 確認ダイアログ
                    WaitSequence(SimSeqMessageDialog.CreateYesNo(
                        SysTextData.GetText("advent_dialog_advent_super"),
                        SysUIPanelId.Dialog));
                    phase++;
                    break;

                case 1:
                    if ((int)lastRequest.result == (int)SimSeqMessageDialog.Result.Yes)
                    {
                        Done(new SimWindowInputResult
                        {
                            changeType = SimWindowChangeType.Next,
                            nextWindow = new SimQuestDetailWindow(questDatas_[(int)args[0]], callFrom_)
                        });
                    }
                    else
                    {
                        Done(null);
                    }
                    break;
            }
        }

        /// <summary>
        /// コールバックの追加
        /// </summary>
        private void addCallback_()
        {
            view_.questDifficulty.buttonCancel.onPressOn += OnPressCancel;
            // Each button's buttonNo is set to its array index, so a press on the third button
            // delivers 2 and selects questDatas_[2].
            for (int i = 0; i < view_.questDifficulty.buttons.Length; i++)
            {
                view_.questDifficulty.buttons[i].buttonNo = i;
                view_.questDifficulty.buttons[i].onPressOn += OnPressButton;
            }

            view_.questDifficulty.rankingButton.onPressOn += OnPressRanking;
        }

        /// <summary>
        /// コールバックの除去
        /// </summary>
        private void removeCallback_()
        {
            // Must mirror addCallback_. C# events keep duplicate subscriptions, so without removal
            // a re-entry into case 0 would attach each handler again and one press would call it
            // twice.
            view_.questDifficulty.buttonCancel.onPressOn -= OnPressCancel;
            for (int i = 0; i < view_.questDifficulty.buttons.Length; i++)
            {
                view_.questDifficulty.buttons[i].onPressOn -= OnPressButton;
            }

            view_.questDifficulty.rankingButton.onPressOn -= OnPressRanking;
        }

        /// <summary>
        /// ランキングボタン押下時
        /// </summary>
        /// <param name="buttonNo">ボタン番号</param>
        private void OnPressRanking(int buttonNo)
        {
            // Ranking, cancel and the event or gacha buttons only store a result. cmdInput case 1
            // picks it up on its next pass.
            inputResult_ = new SimWindowInputResult
            {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimEventQuestRankingWindow()
            };
        }

        /// <summary>
        /// キャンセルボタン押下時
        /// </summary>
        /// <param name="buttonNo">ボタン番号</param>
        private void OnPressCancel(int buttonNo)
        {
            // A Close result makes MultiTutorialBack clear the first multi-mission flag.
            inputResult_ = new SimWindowInputResult
            {
                changeType = SimWindowChangeType.Close,
            };
        }

        /// <summary>
        /// ボタン押下時
        /// </summary>
        /// <param name="buttonNo">ボタン番号</param>
        private void OnPressButton(int buttonNo)
        {
            // Event and gacha go straight to the detail window for the pressed index. The advent
            // kinds instead start a confirmation sub-command and leave inputResult_ null until it
            // finishes.
            if ( eventQuestData_ != null )
            {
                inputResult_ = new SimWindowInputResult
                {
                    changeType = SimWindowChangeType.Next,
                    nextWindow = new SimQuestDetailWindow(questDatas_[buttonNo], callFrom_)
                };
            }
            else if (gachaQuestData_ != null)
            {
                inputResult_ = new SimWindowInputResult
                {
                    changeType = SimWindowChangeType.Next,
                    nextWindow = new SimQuestDetailWindow(questDatas_[buttonNo], callFrom_)
                };
            }
            else if (adventQuestData_ != null)
            {
                subRequest_ = SelfCommandParallel(cmdAdventNormal, buttonNo);
            }
            else if (superAdventQuestData_ != null)
            {
                subRequest_ = SelfCommandParallel(cmdAdventSuper, buttonNo);
            }
        }

        /// <summary>
        /// マルチチュートリアルで「戻る」された場合は
        /// チュートリアルフラグを戻す
        /// </summary>
        private void MultiTutorialBack()
        {
            // With no result nothing is reset. Any result other than Next, such as cancel's Close,
            // clears the first multi-mission flag, while Next leaves it set.
            if (inputResult_ == null)
            {
                return;
            }

            if (inputResult_.changeType != SimWindowChangeType.Next && SimParamManager.isSelectMultiMission != null)
            {
                SimParamManager.isSelectMultiMission[0] = false;
            }
        }

        /// <summary>
        /// クエストデータ一覧取得リクエストの生成
        /// </summary>
        /// <param name="questDatas">クエスト簡易データ</param>
        /// <returns>リクエスト</returns>
        private SimSeqHttpRequestQuestDataList requestDataList_(SimJsonQuestSimpleData[] questDatas)
        {
            SimSeqHttpRequestQuestDataList request = new SimSeqHttpRequestQuestDataList();
            // Adds one questId field per entry under the same name, in array order. An empty array
            // adds no questId fields.
            foreach(var questData in questDatas)
            {
                request.AddField("questId", questData.questId.ToString());
            }
            return request;
        }
    }
}
