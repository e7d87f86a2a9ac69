/*
 * Drives the detail screen for one GvG quest picked from the quest list. The constructor selects
 * the quest entry by index and looks up its base data. cmdInput hooks the view's solo, multi and
 * discovery buttons, then polls until a press handler or the UI manager supplies a result, and
 * unhooks the buttons. Solo and multi presses flag a battle start, which cmdInput lets through
 * only when the quest's gp cost fits the guild's current gp; otherwise it shows a dialog and
 * restarts input. Fixed-deck solo quests instead fetch battle parameters from the server, fill the
 * shared scene parameters and deduct the gp locally.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    public class SimGvGQuestDetailWindow : SimWindowBase
    {
        SimJsonGvGQuestList jsonData_;
        int questType_;
        SimJsonGvGQuestData questData_;
        SimJsonQuestBaseData questBaseData_;

        SimGvGQuestDetailView view_;

        SimWindowInputResult inputResult_;

        /// <summary>
        /// Set by the solo and multi handlers so that cmdInput knows to check the gp cost; cleared
        /// only after the not-enough-gp dialog closes.
        /// </summary>
        bool battleStart_;

        /// <summary>
        /// Passed through to the view unchanged; defaults to 0.
        /// </summary>
        int monsterLimit_;

        public SimGvGQuestDetailWindow(SimJsonGvGQuestList jsonData, int questType,int monsterLimit = 0)
        {
            jsonData_ = jsonData;
            questType_ = questType;
            monsterLimit_ = monsterLimit;

            // questType doubles as the index into the quest list, so it must lie within
            // jsonData_.quest.
            questData_ = jsonData_.quest[questType_];
            questBaseData_ = SimBaseDataUtil.GetQuestBaseData(questData_.questId);
            
            // Marks the shared scene parameters as coming from GvG, so scenes reached from here
            // can see where they were called from.
            SimParamManager.callOtherScene.callFrom = SimCallFrom.GvG;
        }

        public override SimViewBase OnInitialize()
        {
            menuTitle = SysTextData.GetText("title_quest_detail");

            view_ = new SimGvGQuestDetailView(jsonData_, questType_, monsterLimit_);

            return view_;
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    // Phase 0 waits for the view's own create; phase 1 then attaches the menu
                    // title to the view's lobiRecButton.
                    WaitCommand(view_, view_.cmdCreate);
                    phase++;
                    break;
                case 1:
                    goMenuTitle = view_.lobiRecButton.gameObject;
                    showBothTitle = true;
                    Done();
                    break;
            }
        }

        public override void cmdShow()
        {
            SimUIManager.ticker.Setup(10115);
            SelfCommand(base.cmdShow, args);
            Done();
        }

        public override void cmdInput()
        {
            switch (phase)
            {
            case 0:
                // Phase 0 clears any earlier result before registering handlers, so a result left
                // from a previous pass can't end input at once.
                inputResult_ = null;
                addCallback_();
                SimUIManager.BeginAcceptButtonPress();
                phase++;
                break;
            case 1:
                // A press handler may already have filled inputResult_; otherwise the UI manager's
                // result is polled on each call, returning until one arrives.
                if (inputResult_ == null)
                {
                    inputResult_ = SimUIManager.inputResult;
                    if (inputResult_ == null)
                        return;
                }
                {
                    // Handlers are removed before the outcome is decided, so a later press can't
                    // overwrite the chosen result.
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                }
                // Results that aren't battle starts, such as the Exit set by the fixed-deck path,
                // pass through without a gp check.
                if (!battleStart_)
                {
                    Done(inputResult_);
                    break;
                }
                else if(questData_.gp <= SimParamManager.jsonGuildHome.gvgOpen.gp)
                {
                    // Enough gp: for example, a cost of 30 with 50 available finishes with the
                    // chosen next window, while a cost of 60 falls through to the dialog.
                    Done(inputResult_);
                    break;
                }
                // 戦闘を開始できない場合はダイアログをだす
                WaitSequence(SimSeqMessageDialog.CreateConfirm(
                    SysTextData.GetText("guild_quest_dialog_error_gp"),
                    SysUIPanelId.Dialog));
                // Phase 2 runs once the dialog has closed and returns to phase 0, which
                // re-registers the handlers for a new choice.
                phase++;
                break;
            case 2:
                battleStart_ = false;
                phase = 0;
                break;
            }
        }

        public override void cmdRelease()
        {
            Done();
        }

        /// <summary>
        /// Runs as a self command when a fixed-deck solo quest is pressed: it confirms with the
        /// player, requests battle parameters for the quest, then prepares the battle.
        /// </summary>
        void cmdFixedDeck()
        {
            switch (phase)
            {
                case 0: // ダイアログ
                    WaitSequence(SimSeqMessageDialog.CreateConfirm(
                        SysTextData.GetText("quest_fixed_deck_battle"),
                        SysUIPanelId.Dialog
                    ));
                    phase++;
                    break;
                case 1: // パラメータ取得
                    WaitSequence(new SimSeqHttpRequestQuestSoloBattleParameter() { questId = questData_.questId });
                    phase++;
                    break;
                case 2:
                    // A response code of 160004 replaces the flow with the guild home window at
                    // top level instead of continuing.
                    if (SimHttpUtil.GetResCode(lastRequest) == 160004)
                    {
                        Done(new SimWindowInputResult() { changeType = SimWindowChangeType.Top, nextWindow = new SimGuildWindow(null, SimGuildWinodwType.Home, false) });
                        break;
                    }
                    // Any other failure ends the sequence without touching the battle parameters
                    // or the gp.
                    if (SimHttpUtil.IsFail(lastRequest))
                    {
                        Done();
                        break;
                    }
                    var json = (SimJsonQuestSoloBattleParameter)lastRequest.result;

                    // バトルのパラメータセット
                    {
                        var param = new SimBattleParameter();
                        param.battleData = json.battleParameter;
                        param.difficulty = 1;
                        param.cp = json.cp;  // 固定デッキの場合は本部からCPを引き継ぐ
                        // When the quest has no base data, the battle's quest name is empty.
                        param.questName = questBaseData_ != null ? SimQuestUtil.GetQuestTitleTwoLine(questBaseData_) : string.Empty;
                        param.isMulti = false;
                        SimParamManager.battleParameter = param;
                    }
                    // その他のパラメータセット
                    SimParamManager.callOtherScene.questId = questData_.questId;
                    SimParamManager.callOtherScene.isNewQuest = false;
                    // The gp cost is taken from the locally held guild home data, so later gp
                    // checks see the reduced value.
                    SimParamManager.jsonGuildHome.gvgOpen.gp -= questData_.gp;

                    // Setting inputResult_ is what lets cmdInput's polling phase return Exit;
                    // battleStart_ stays false, so no gp check runs.
                    inputResult_ = SimWindowInputResult.Exit;
                    Done();
                    break;
            }
        }

        public override void Update (){}

        /// <summary>
        /// Solo and multi buttons are optional, and each gets both a normal-press and a
        /// disabled-press handler. All discovery buttons share one handler that receives the button
        /// number. removeCallback_ must mirror this exactly.
        /// </summary>
        void addCallback_()
        {
            if (view_.questDetail.buttonSolo != null)
                view_.questDetail.buttonSolo.onPressOn += OnPressSolo;
            if (view_.questDetail.buttonSolo != null)
                view_.questDetail.buttonSolo.onPressOnDisable += OnPressSoloDisable;
            if (view_.questDetail.buttonMulti != null)
                view_.questDetail.buttonMulti.onPressOn += OnPressMulti;
            if (view_.questDetail.buttonMulti != null)
                view_.questDetail.buttonMulti.onPressOnDisable += OnPressMultiDisable;
            foreach (var button in view_.questDetail.buttonDiscover)
                button.onPressOn += OnPressDiscover;
        }
        void removeCallback_()
        {
            if (view_.questDetail.buttonSolo != null)
                view_.questDetail.buttonSolo.onPressOn -= OnPressSolo;
            if (view_.questDetail.buttonSolo != null)
                view_.questDetail.buttonSolo.onPressOnDisable -= OnPressSoloDisable;
            if (view_.questDetail.buttonMulti != null)
                view_.questDetail.buttonMulti.onPressOn -= OnPressMulti;
            if (view_.questDetail.buttonMulti != null)
                view_.questDetail.buttonMulti.onPressOnDisable -= OnPressMultiDisable;
            foreach (var button in view_.questDetail.buttonDiscover)
                button.onPressOn -= OnPressDiscover;
        }

        /// <summary>
        /// Fixed-deck quests branch into cmdFixedDeck. Other quests prepare a helper-list window
        /// for the quest and flag a battle start for the gp check.
        /// </summary>
        void OnPressSolo(int buttonNo)
        {
            if (questBaseData_.fixedDeck)
            {
                SelfCommand(cmdFixedDeck);
            }
            else
            {
                //クエストヘルパー指示チェック部分
                inputResult_ = new SimWindowInputResult()
                {
                    changeType = SimWindowChangeType.Next,
                    nextWindow = new SimQuestHelperListWindow(createDummyQuestData_())
                };
                battleStart_ = true;
            }
        }
        void OnPressMulti(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult()
            {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimQuestDeckSelectMultiWindow(createDummyQuestData_(), false, true)
            };
            bookmark = true;
            battleStart_ = true;
        }
        /// <summary>
        /// The solo button is disabled only for multi-only quests, so its press shows the
        /// multi-limit message.
        /// </summary>
        void OnPressSoloDisable(int buttonNo)
        {
            WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("quest_limit_multi"), SysUIPanelId.Dialog));
        }
        void OnPressMultiDisable(int buttonNo)
        {
            WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("quest_limit_solo"), SysUIPanelId.Dialog));
        }
        /// <summary>
        /// buttonNo indexes questData_.monster; SimUIGvGQuestDetail numbers each discovery button
        /// by its slot.
        /// </summary>
        void OnPressDiscover(int buttonNo)
        {
            WaitSequence(new SimSeqGvGMonsterDialog(questData_.monster[buttonNo]));
        }

        /// <summary>
        /// Only questId is filled in; the windows that follow receive no other quest fields.
        /// </summary>
        SimJsonQuestData createDummyQuestData_()
        {
            return new SimJsonQuestData()
            {
                questId = questData_.questId,
            };
        }
    }

}
