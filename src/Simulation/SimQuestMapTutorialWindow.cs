/*
 * Tutorial version of the quest map window. It shows a guide arrow, may play a tutorial scenario,
 * and waits for a tap on an open quest, on the gear button, or, in the gacha-after-quest step, on
 * the gacha icon. The arrow target and the scenario are chosen from nextTutorialId in the login
 * data. Click handlers only record inputResult_; cmdInput polls for it, removes the handlers it
 * added, and finishes with that result. removeCallback_ uses the same conditions as addCallback_.
 */
using System.Linq;
using UnityEngine;
using DRAROTEC;
namespace Simulation
{
    public class SimQuestMapTutorialWindow : SimWindowBase
    {
        //
        private SimQuestMapView baseView_;
        /// <summary>
        /// Set either by a click handler below or from SimUIManager.inputResult; cmdInput finishes
        /// once it is non-null.
        /// </summary>
        private SimWindowInputResult inputResult_;
        private SysCommandRequest cmdRequest_;
        private SimSeqScenario seqScenario_;
        /// <summary>
        /// A value of -1 stops the loss scenario from playing even after a lost battle.
        /// </summary>
        private int questId_;
        /// <summary>
        /// Constructor.
        /// </summary>
        public SimQuestMapTutorialWindow(SimQuestMapView view, int questId)
        {
            baseView_ = view;
            questId_ = questId;
        }
        /// <summary>
        /// 生成
        /// </summary>
        public override void cmdCreate()
        {
            switch (phase)
            {
            case 0:
                // EntryMissionAfter points the arrow at the first normal quest icon, QuestTapGacha
                // at the second, and GachaAfterQuest at the gacha icon with a downward offset. Any
                // other value shows no arrow but still advances.
                if (SimParamManager.jsonLoginData.nextTutorialId == (int)SimTipsNextType.EntryMissionAfter)
                {
                    //----
                    // チュートリアルクエスト矢印表示(戦闘から戻ってきた時)
                    //----
                    Vector2 offset = new Vector2(0, 60.0f);
                    WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreateAsChild, SimUIManager.questMap.questMap.normalIcons[0].transform, true, offset);
                }
                else if (SimParamManager.jsonLoginData.nextTutorialId == (int)SimTipsNextType.QuestTapGacha)
                {
                    //----
                    // ガシャチュートリアル前のクエスト矢印表示
                    //----
                    Vector2 offset = new Vector2(0, 60.0f);
                    // Indexes the second normal icon, so the map must hold at least two quests in
                    // this step.
                    WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreateAsChild, SimUIManager.questMap.questMap.normalIcons[1].transform, false, offset);
                }
                else if (SimParamManager.jsonLoginData.nextTutorialId == (int)SimTipsNextType.GachaAfterQuest)
                {
                    Vector2 offset = new Vector2(0, -60.0f);
                    Quaternion rot = new Quaternion(0.0f, 0.0f, 180.0f, 0.0f);
                    WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreateAsChild, SimUIManager.questMap.questMap.gachaIcon.transform, true, offset, rot);
                }
                ++phase;
                break;
            case 1:
                Done();
                break;
            }
        }
        /// <summary>
        /// 表示
        /// </summary>
        public override void cmdShow()
        {
            // Does nothing except take two calls to finish; there is nothing extra to display.
            switch (phase)
            {
            case 0:
                ++phase;
                break;
            case 1:
                Done();
                break;
            }
        }
        /// <summary>
        /// 入力処理
        /// </summary>
        public override void cmdInput()
        {
            switch (phase)
            {
            case 0:
                // Reset explicitly because case 101 reaches this point by goto while phase is
                // still 101; the ++phase below must land on 1.
                phase = 0;
                inputResult_ = null;
                cmdRequest_ = null;
                // Handlers are added each time this case runs and are removed in case 1 or case
                // 100 before leaving.
                addCallback_();
                SimUIManager.BeginAcceptButtonPress();
                SimUIManager.menuButtons.isEnable = false;
                SimUIManager.tutorialArrow.isDisplay = true;
                //
                if (SimParamManager.soloBattleResult != null
                    && !SimParamManager.soloBattleResult.isWin
                    && questId_ != -1)
                {
                    // チュートリアルクエストで負けた
                    seqScenario_ = new SimSeqScenario((int)SimScenarioId.ScenarioTipsTutorialLose);
                    // On the loss path, the arrow is hidden and the tutorial-step branches below
                    // are skipped.
                    SimUIManager.tutorialArrow.isDisplay = false;
                    ++phase;
                    break;
                }
                if (SimParamManager.jsonLoginData.nextTutorialId == (int)SimTipsNextType.QuestTapGacha)
                {
                    SimUIManager.tutorialArea.setSave(0, SimUIManager.questMap.questMap.normalIcons[1].transform, 150, 150, Vector2.zero);	// the size is not known from the code
                    seqScenario_ = new SimSeqScenario((int)SimScenarioId.ScenarioTipsTutorialGacha);
                    SimUIManager.tutorialArrow.isDisplay = false;
                }
                else if (SimParamManager.jsonLoginData.nextTutorialId == (int)SimTipsNextType.GachaAfterQuest)
                {
                    // This scenario is waited on directly rather than kept in seqScenario_, so the
                    // arrow-restore check in case 1 does not apply to it.
                    WaitSequence(new SimSeqScenario((int)SimScenarioId.ScenarioTipsGachaAfterQuestAfter));
                    SimUIManager.tutorialArrow.isDisplay = true;
                }
                ++phase;
                break;
            case 1:
                // Repeated on each call while waiting. Once the tracked scenario is destroyed, the
                // arrow it hid is shown again.
                if (seqScenario_ != null && seqScenario_.isDestroyed && !SimUIManager.tutorialArrow.isDisplay)
                {
                    SimUIManager.tutorialArrow.isDisplay = true;
                }
                if (cmdRequest_ != null)
                {
                    goto case 100;
                }
                // A click handler may already have filled inputResult_. Otherwise it falls back to
                // SimUIManager.inputResult, and the window keeps waiting while both are null.
                if (inputResult_ == null)
                {
                    inputResult_ = SimUIManager.inputResult;
                    if (inputResult_ == null)
                    {
                        break;
                    }
                }
                removeCallback_();
                SimUIManager.EndAcceptButtonPress();
                Done(inputResult_);
                break;
            case 100:       // cmdRequestWhile
                // Set explicitly because the goto from case 1 arrives with phase still at 1.
                phase = 100;
                removeCallback_();
                SimUIManager.EndAcceptButtonPress();
                WaitRequest(cmdRequest_);
                ++phase;
                break;
            case 101:       // cmdRequestDone
                // If the request produced no window result, the loop restarts at case 0, which
                // re-adds the handlers and shows the arrow again.
                inputResult_ = cmdRequest_.result as SimWindowInputResult;
                if (inputResult_ != null)
                {
                    Done(inputResult_);
                    break;
                }
                goto case 0; // begin
            }
        }
        /// <summary>
        /// チュートリアルクエストの表示
        /// </summary>
        private void addCallback_()
        {
            // Only open quest icons receive the click handler, so taps on locked quests are
            // ignored here.
            foreach (var n in SimUIManager.questMap.questMap.normalIcons)
            {
                if (n.isOpen)
                {
                    n.button.onClick += OnClickQuest;
                }
            }
            baseView_.questTop.buttonGear.onPressOn += OnClickGear;
            var icon = SimUIManager.questMap.questMap.gachaIcon;
            if (icon != null && icon.isOpen && SimParamManager.jsonLoginData.nextTutorialId == (int)SimTipsNextType.GachaAfterQuest)
            {
                icon.button.onClick += OnClickGachaIcon;
            }
        }
        /// <summary>
        /// コールバック解除
        /// </summary>
        private void removeCallback_()
        {
            foreach (var n in SimUIManager.questMap.questMap.normalIcons)
            {
                if (n.isOpen)
                {
                    n.button.onClick -= OnClickQuest;
                }
            }
            baseView_.questTop.buttonGear.onPressOn -= OnClickGear;
            var icon = SimUIManager.questMap.questMap.gachaIcon;
            if (icon != null && icon.isOpen && SimParamManager.jsonLoginData.nextTutorialId == (int)SimTipsNextType.GachaAfterQuest)
            {
                icon.button.onClick -= OnClickGachaIcon;
            }
        }
        private void OnClickQuest(int buttonNo)
        {
            // The button number is used as a quest id. The query flattens the quests of every
            // world and takes the first match, so the id must exist in the quest list.
            int questId = buttonNo;
            var questData = (from p in SimParamManager.jsonQuestList.world
                from q in p.quest
                select new {p, q})
                .Where(
                     a => a.q.questId == questId
                 )
                .Select(
                     a => a.q
                )
                .ToArray();
            //
            inputResult_ = new SimWindowInputResult {
                changeType = SimWindowChangeType.Open,
                nextWindow = new SimQuestDetailWindow(questData[0].questId, SimCallFrom.QuestMap)
            };
            // Darkens the map and hides the top buttons, world selector and banners while the
            // quest detail window opens over it.
            SimUIManager.questMap.dark = true;
            baseView_.questTop.buttonGear.isDisplay = false;
            baseView_.questTop.buttonEvent.isDisplay = false;
            baseView_.questTop.buttonEventInvasion.isDisplay = false;
            baseView_.questMapNameSelect.isDisplay = false;
            if (baseView_.scrollBanner != null)
            {
                baseView_.scrollBanner.gameObject.SetActive(false);
            }
            //
            if (SimUIManager.tutorialArrow != null)
            {
                WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy);
            }
        }
        private void OnClickGear(int buttonNo)
        {
            // The gear leads to the gacha quest top as a Next transition. The map is darkened, but
            // the top buttons stay visible.
            inputResult_ = new SimWindowInputResult {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimGachaQuestTopWindow()
            };
            SimUIManager.questMap.dark = true;
        }
        private void OnClickGachaIcon(int buttonNo)
        {
            // Jumps to the gacha top as a Top transition with the gacha menu button selected,
            // without darkening the map.
            inputResult_ = new SimWindowInputResult {
                changeType = SimWindowChangeType.Top,
                nextWindow = new SimGachaTopWindow((int)SimGachaTopCallType.TutorialQuestAfter),
                select = SimMenuButtonSelect.Gacha,
            };
        }
    }
}
