/*
 * Shows the helpers for a quest and turns a choice into the next window. OnInitialize starts a
 * helper request for questData_.questId. cmdCreate polls it, retries on failure, stores the
 * response in SimParamManager.jsonQuestHelper for the view to read and then builds the view.
 * cmdInput wires each friend cell, guild button and the reload button, or hands over to
 * SimQuestHelperListTutorialWindow when the next tutorial id is 9 or 10. A reload re-requests
 * helpers and rebuilds the cells before input starts again. Response code 160004, on the first
 * load or on a reload, ends the window with the guild home window.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// ヘルパー一覧ウィンドウ
    /// </summary>
    public class SimQuestHelperListWindow : SimWindowBase
    {
        /// <summary>ビュー</summary>
        private SimQuestHelperListView view_;
        /// <summary>一時的な結果</summary>
        private SimWindowInputResult inputResult_ = null;
        /// <summary>ヘルパー情報取得リクエスト</summary>
        private SimSeqHttpRequestQuestHelper questHelper_;
        /// <summary>クエストデータ</summary>
        private SimJsonQuestData questData_ = null;
        /// <summary>リロード判定</summary>
        private bool reload_;
        /// <summary>繁殖相手のハンターID</summary>
        private int breedId_;
        /// <summary>所持ハンターのID</summary>
        private int ownerId_;
        /// <summary> ギルド情報取得リクエスト</summary>
        private SimSeqHttpRequestGuildInfo requestGuildInfo_;

        /// <summary>戦い方 強化クエスト or PvP</summary>
        private bool isPvP_ = false;
        /// <summary>対戦相手ID</summary>
        private int rivalId_;
        /// <summary>ハンター選択位置</summary>
        private int position_;
        /// <summary>団体戦フラグ</summary>
        private bool isTeam_;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="questData">クエストデータ</param>
        public SimQuestHelperListWindow(SimJsonQuestData questData)
        {
            questData_ = questData;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="breedId">繁殖相手のハンターデータID</param>
        /// <param name="ownerId">ハンターデータのオーナーID</param>
        public SimQuestHelperListWindow(int breedId, int ownerId)
        {
            // A new, empty quest data object is used, so the helper request sends that object's
            // default questId.
            questData_ = new SimJsonQuestData();
            breedId_ = breedId;
            ownerId_ = ownerId;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="breedId">繁殖相手のハンターデータID</param>
        /// <param name="ownerId">ハンターデータのオーナーID</param>
        /// <param name="position">選択位置</param>
        /// <param name="isTeam">団体戦フラグ</param>
        public SimQuestHelperListWindow(int breedId, int ownerId, int position = 0, bool isTeam = false)
        {
            // A call with exactly two ints binds to the two-parameter constructor, because C#
            // prefers the overload without defaulted parameters. This one is chosen when a
            // position or team flag is given.
            questData_ = new SimJsonQuestData();
            breedId_ = breedId;
            ownerId_ = ownerId;
            position_ = position;
            isTeam_ = isTeam;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="pvpHunterData">対戦相手情報</param>
        /// <param name="questId">クエストID(ステータスを無視するクエスト)</param>
        public SimQuestHelperListWindow(SimJsonPvPBattleHunterData pvpHunterData, int questId)
        {
            questData_ = new SimJsonQuestData();
            // Only questId and the rival's id are taken from the arguments, so the breed id and
            // owner id stay 0.
            questData_.questId = questId;
            rivalId_ = pvpHunterData.id;
            isPvP_ = true;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <returns>ビュー</returns>
        public override SimViewBase OnInitialize()
        {
            menuTitle = SysTextData.GetText("title_quest_friend_select");
            // The request starts before the view is created, and cmdCreate polls it.
            questHelper_ = new SimSeqHttpRequestQuestHelper();
            questHelper_.questId = questData_.questId;

            view_ = new SimQuestHelperListView();
            return view_;
        }

        /// <summary>
        /// 初期化コマンド
        /// </summary>
        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    if (!questHelper_.request.isDone)
                    {
                        break;
                    }

                    // Response code 160004 is checked before isFail. It ends the window with a Top
                    // change to the guild home window instead of showing the list.
                    if (SimHttpUtil.GetResCode(questHelper_.request) == 160004)
                    {
                        Done(new SimWindowInputResult
                        {
                            changeType = SimWindowChangeType.Top,
                            nextWindow = new SimGuildWindow(null, SimGuildWinodwType.Home, false)
                        });

                        break;
                    }

                    // Any other failure creates a fresh request with the same questId and keeps
                    // polling, with no limit.
                    if (questHelper_.isFail) // 失敗しても画面を抜けない
                    {
                        questHelper_ = new SimSeqHttpRequestQuestHelper();
                        questHelper_.questId = questData_.questId;
                        break;
                    }

                    // The view reads the helper list from this global, so it must be set before
                    // the view's cmdCreate runs.
                    SimParamManager.jsonQuestHelper = questHelper_.jsonResult;

                    if(view != null)
                    {
                        WaitCommand(view, view.cmdCreate);
                    }
                    phase++;
                    break;

                case 1:
                    // Runs after the view exists, because it disables the reload button that the
                    // view created.
                    tutorialLayout();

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
                    // Case 0 is reached again from case 102 after a reload. It resets the result
                    // and attaches callbacks to the rebuilt cells, and addCallback_ also clears
                    // reload_.
                    phase = 0;
                    inputResult_ = null;
                    addCallback_();

                    SimUIManager.BeginAcceptButtonPress();

                    // For next tutorial ids 9 and 10, the window ends at once with an Open result
                    // for the tutorial window, which is given this same view.
                    if (SimParamManager.jsonLoginData.nextTutorialId == 9
                        || SimParamManager.jsonLoginData.nextTutorialId == 10)
                    {
                        inputResult_ = new SimWindowInputResult
                        {
                            changeType = SimWindowChangeType.Open,
                            nextWindow = new SimQuestHelperListTutorialWindow(view_, questData_)
                        };
                        phase = 1;
                        Done(inputResult_);
                        break;
                    }
                    
                    phase++;
                    break;

                case 1:
                    // A pending reload skips result polling. Otherwise a callback result or the UI
                    // manager's result is required before leaving.
                    if (!reload_ && inputResult_ == null)
                    {
                        inputResult_ = SimUIManager.inputResult;
                        if (inputResult_ == null)
                        {
                            break;
                        }
                    }

                    // Handlers come off before either leaving or rebuilding. Cells about to be
                    // replaced then hold no subscriptions, and re-registration in case 0 does not
                    // double them.
                    removeCallback_();

                    SimUIManager.EndAcceptButtonPress();

                    if (!reload_)
                    {
                        Done(inputResult_);
                    }
                    else
                    {
                        // Reload path: case 100 starts the request, case 101 polls it and rebuilds
                        // the cells, and case 102 returns to case 0.
                        goto case 100;
                    }
                    break;

                case 100:
                    // Phase is set explicitly because the goto from case 1 arrives with phase
                    // still 1.
                    phase = 100;
                    questHelper_ = new SimSeqHttpRequestQuestHelper();
                    questHelper_.questId = questData_.questId;

                    phase++;
                    break;

                case 101:
                    if (!questHelper_.request.isDone)
                    {
                        break;
                    }

                    if (SimHttpUtil.GetResCode(questHelper_.request) == 160004)
                    {
                        Done(new SimWindowInputResult
                        {
                            changeType = SimWindowChangeType.Top,
                            nextWindow = new SimGuildWindow(null, SimGuildWinodwType.Home, false)
                        });

                        break;
                    }

                    if (questHelper_.isFail) // 失敗しても画面を抜けない
                    {
                        questHelper_ = new SimSeqHttpRequestQuestHelper();
                        questHelper_.questId = questData_.questId;
                        break;
                    }

                    SimParamManager.jsonQuestHelper = questHelper_.jsonResult;

                    // cmdCreateCell rereads the global stored just above, so that assignment must
                    // come first.
                    WaitCommand(view_, view_.cmdCreateCell);

                    phase++;
                    break;

                case 102:
                    goto case 0;
            }
        }

        /// <summary>
        /// コマンドシーケンス
        /// ※wait
        /// </summary>
        public override void cmdShow()
        {
            // The ticker is set up before the base show command runs with this command's first
            // argument.
            SimUIManager.ticker.Setup(10025);
            SelfCommand(base.cmdShow, args[0]);

            Done(null);
        }

        /// <summary>
        /// コールバックの追加
        /// </summary>
        private void addCallback_()
        {
            // buttonNo is the cell's position in the list, and the handlers convert it through
            // listIndex.
            int i = 0;
            foreach (var cellFriend in view_.cellFriends)
            {
                // 通常ボタン
                cellFriend.button.buttonNo = i;
                cellFriend.button.onClick += OnPressFriend;
                cellFriend.button.onLongTap += OnLongTapFriend;
                // ギルドボタン
                cellFriend.buttonGuildInfo.buttonNo = i;
                cellFriend.buttonGuildInfo.onClick += OnClickGuild;

                i++;
            }
            view_.buttonReload.onPressOn += OnPressReload;
            // Clearing reload_ here ends a reload cycle, because case 0 calls this after the cells
            // are rebuilt.
            reload_ = false;
        }

        /// <summary>
        /// コールバックの除去
        /// </summary>
        private void removeCallback_()
        {
            foreach (var cellFriend in view_.cellFriends)
            {
                // 通常ボタン
                cellFriend.button.onClick   -= OnPressFriend;
                cellFriend.button.onLongTap -= OnLongTapFriend;
                // ギルドボタン
                cellFriend.buttonGuildInfo.onClick -= OnClickGuild;
            }
            view_.buttonReload.onPressOn -= OnPressReload;
        }

        /// <summary>
        /// ヘルパーボタン押下時
        /// </summary>
        /// <param name="buttonNo">ボタン番号</param>
        private void OnPressFriend(int buttonNo)
        {
            var listIndex = view_.cellFriends[buttonNo].listIndex;

            // listIndex picks the helper. The other arguments carry what the chosen constructor
            // set, with 0 or false for the fields it left alone.
            inputResult_ = new SimWindowInputResult
            {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimQuestDeckSelectWindow(
                                                            questData_,
                                                            SimParamManager.jsonQuestHelper.helper[listIndex],
                                                            breedId_,
                                                            ownerId_,
                                                            isPvP_,
                                                            rivalId_,
                                                            position_,
                                                            isTeam_)
            };
        }


        /// <summary>
        /// フレンドボタン長押し時
        /// </summary>
        /// <param name="buttonNo">ボタン番号</param>
        private void OnLongTapFriend(int buttonNo)
        {
            var listIndex = view_.cellFriends[buttonNo].listIndex;

            inputResult_ = new SimWindowInputResult
            {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimHunterDetailWindow(SimParamManager.jsonQuestHelper.helper[listIndex], true)
            };
        }

        /// <summary>
        /// 再読み込みボタン押下時
        /// </summary>
        /// <param name="buttonNo">ボタン番号</param>
        private void OnPressReload(int buttonNo)
        {
            // Only raises the flag. cmdInput case 1 sees it on its next pass, and the reload wins
            // even if a press result is also pending, because case 0 discards that result.
            reload_ = true;
        }

        /// <summary>
        /// チュートリアルステップでのレイアウト
        /// </summary>
        private void tutorialLayout()
        {
            if (   SimParamManager.jsonLoginData.nextTutorialId == 9
                || SimParamManager.jsonLoginData.nextTutorialId == 10)
            {
                // During tutorial ids 9 and 10, the reload button is disabled.
                view_.buttonReload.isEnable = false;
            }
        }

        /// <summary>
        /// ギルドボタン押下時
        /// </summary>
        /// <param name="buttonNo">ボタン番号</param>
        private void OnClickGuild(int buttonNo)
        {
            var listIndex = view_.cellFriends[buttonNo].listIndex;
            int id = SimParamManager.jsonQuestHelper.helper[listIndex].guildId;
            // The helper's guild id goes to the parallel command as args[0].
            SelfCommandParallel(cmdGuildButton, id);
        }

        /// <summary>
        /// ギルドボタン押下時
        /// </summary>
        private void cmdGuildButton()
        {
            switch (phase)
            {
                case 0:
                    int id = (int)args[0];
                    requestGuildInfo_ = new SimSeqHttpRequestGuildInfo()
                    {
                        id = id,
                    };

                    phase++;
                    break;

                case 1:
                    if (!requestGuildInfo_.request.isDone) break;

                    // Only a successful lookup sets a result. A failed one leaves the list open
                    // and shows nothing from this class.
                    if (requestGuildInfo_.isSuccess)
                    {
                        inputResult_ = new SimWindowInputResult
                        {
                            changeType = SimWindowChangeType.Next,
                            nextWindow = new SimGuildWindow(requestGuildInfo_.jsonResult, SimGuildWinodwType.Browse, true)
                        };
                    }

                    phase++;
                    break;

                case 2:
                    Done(null);
                    break;
            }
        }
    }
}
