/*
 * Runs the home-screen tutorial steps chosen by SimParamManager.jsonLoginData.nextTutorialId. For
 * two steps, cmdCreate places the tutorial arrow on the daily mission button; for step 12 it sends
 * the end-tutorial request and waits for it. For the arrow steps, cmdInput then waits for a
 * scenario, subscribes the quest and mission handlers and polls for a press. For step 12 it sends
 * tracking events, starts the closing scenario and returns to the home window once that scenario
 * is destroyed. cmdRelease removes the arrow.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    public class SimHomeTutorialWindow : SimWindowBase
    {
        private SimHomeView baseView_;

        private SimWindowInputResult inputResult_ = null;
        /// <summary>
        /// The scenario request being waited on in cases 200 and 100; it is cleared once the
        /// scenario finishes.
        /// </summary>
        private SysCommandRequest cmdRequest_ = null;
        /// <summary>
        /// Created by cmdCreate for step 12 and read again by cmdInput phase 0.
        /// </summary>
        private SimSeqHttpRequestEndTutorial tutorialEnd_ = null;

        private SimSeqScenario seqScenario_;

        public SimHomeTutorialWindow(SimHomeView view)
        {
            baseView_ = view;
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
					if( SimParamManager.jsonLoginData.nextTutorialId == TutorialDef.START_HOME_1) // 危険度説明
					{
						var offset = new Vector2( 0.0f, 50.0f );
	                	WaitCommand( SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreateAsChild, baseView_.leadButtons.buttonDailyMission.transform, false, offset ); // SimUIManager.tutorialArrowの親をbuttonDailyMissionにし、ローカルポジションをオフセットずけして呼び出します
					}

					if( SimParamManager.jsonLoginData.nextTutorialId == TutorialDef.START_QUEST_ZAKO) // スキルアップグレード
					{
						var offset = new Vector2( 0.0f, 50.0f );
	                	WaitCommand( SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreateAsChild, baseView_.leadButtons.buttonDailyMission.transform, false, offset ); // SimUIManager.tutorialArrowの親をbuttonDailyMissionにし、ローカルポジションをオフセットずけして呼び出します
					}

					// goto case 2 sets phase to 2 so later calls keep polling the request; once it
					// is done, phase 1 runs Done on the following call.
					if( SimParamManager.jsonLoginData.nextTutorialId == 12 ) // チュートリアル終了かどうか
					{
						tutorialEnd_ = new SimSeqHttpRequestEndTutorial { tutorialId = SimParamManager.jsonLoginData.nextTutorialId };
						goto case 2;
					}

                    ++phase;
                    break;
                case 1: // リターン
                    Done(null);
                    break;
				case 2: // チュートリアル終了先を取得
                    phase = 2;
                    if( tutorialEnd_ != null )
					{
						if( !tutorialEnd_.request.isDone )
						{
							return;
						}

						phase = 1;
					}
                    break;
            }
        }


        public override void cmdShow()
        {
			switch (phase)
			{
                case 0:
                    ++phase;
                    break;
                case 1:
                    Done(null);
                    break;
			}
        }

        /// <summary>
        /// Phase 0 chooses the flow. The arrow steps pass through 200 and 201 and then poll at 2,
        /// while step 12 waits in phase 1. Cases reached by goto set phase themselves so the next
        /// call resumes at the right case.
        /// </summary>
        public override void cmdInput()
        {
			switch( phase )
			{
                case 0:
                    phase = 0;
                    inputResult_ = null;
                    cmdRequest_ = null;
                    // Runs before any subscription so handlers from an earlier run are not added
                    // twice.
                    removeCallback_();
					if( SimParamManager.jsonLoginData.nextTutorialId == TutorialDef.START_HOME_1) // 危険度説明
					{
						SimUIManager.menuButtons.isEnable = false;
						var seqScenario = new SimSeqScenario( SimScenarioDefine.ID_T_001_B07 );
						cmdRequest_ = seqScenario.request;
						goto case 200;
					}
					if( SimParamManager.jsonLoginData.nextTutorialId == TutorialDef.START_QUEST_ZAKO) // スキルアップグレード
					{
						SimUIManager.menuButtons.isEnable = false;
						var seqScenario = new SimSeqScenario( SimScenarioDefine.ID_T_011_S04 );
						cmdRequest_ = seqScenario.request;
						goto case 200;
					}
					if( SimParamManager.jsonLoginData.nextTutorialId == 12 ) // チュートリアル終了遷移
					{
						int channel = (int)TrackerFoxDefine.LtvChannel.bell; // 呼び鈴編開始
						SysFoxWrapper.sendLtv( channel );
						SysFoxWrapper.sendEvent( "TUTORIAL_END_ANDROID", null, null, 1 );
						seqScenario_ = new SimSeqScenario( SimScenarioDefine.ID_T_015_S49 );
						// Expects tutorialEnd_ to have been created by cmdCreate for step 12; if
						// its request has not finished yet, nextTutorialId is left unchanged here.
						if( tutorialEnd_.request.isDone )
						{
							SimParamManager.jsonLoginData.nextTutorialId = tutorialEnd_.jsonResult.nextTutorialId; // エラー落ち回避ように一応ここでもnextTutorialIdに入れてます
							tutorialEnd_ = null;
						}
					}
					
					// Any id other than the two arrow steps lands in phase 1, which finishes only
					// when seqScenario_ exists and has been destroyed.
					++phase;
					return;
                case 1: // チュートリアル遷移
					// When the closing scenario ends, the window moves to a new home window at the
					// top level with the Home menu selected.
					if( seqScenario_ != null && seqScenario_.isDestroyed )
					{
						inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Top, nextWindow = new SimHomeWindow(), select = SimMenuButtonSelect.Home };
						Done( inputResult_ );
					}
                    return;
                case 2: // inputResult取得
                    phase = 2;

                    // A pending command request is handed to case 100 instead of reading presses.
                    if( cmdRequest_ != null ) // CMD実行中ならcmdRequestの終了を待つ
                    {
                        goto case 100;
                    }

                    // A handler's result wins; otherwise the shared SimUIManager.inputResult is
                    // polled, and a null keeps the window in phase 2.
                    if ( inputResult_ == null )
                    {
                        inputResult_ = SimUIManager.inputResult;
                        if (inputResult_ == null)
                        {
                            return;
                        }
                    }

                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    Done( inputResult_ );
                    return;
				// 以下cmdRequest専用
				case ( 100 ):	// cmdRequest受け取り用(遷移用)
					phase = 100;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest( cmdRequest_ );
					++phase;
					return;
				case ( 101 ): // cmdRequest受け取り用(終了)
					// If the request produced no SimWindowInputResult, the as cast yields null and
					// the flow restarts from case 0.
					inputResult_ = cmdRequest_.result as SimWindowInputResult;
					if( inputResult_ != null ) // cmdRequestから結果を呼びます
					{
						Done( inputResult_ );
						return;
					}
					goto case 0;

				case ( 200 ):
					phase = 200;
					WaitRequest( cmdRequest_ );
	                ++phase;
					return;
				case 201:
					// The arrow is shown, handlers are subscribed and presses are accepted only
					// after the scenario request has completed.
					SimUIManager.tutorialArrow.isDisplay = true;
					cmdRequest_ = null;
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					goto case 2;

				default:
					return;
			}
        }

		public override void cmdRelease()
        {
            // The arrow is destroyed only if the UI manager still holds one.
            if ( SimUIManager.tutorialArrow != null )
            {
                WaitCommand( SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy );
            }

            Done( null );
        }


		/// <summary>
		/// Both lead buttons are used without null checks, so they must exist while the tutorial
		/// runs.
		/// </summary>
		private void addCallback_()
        {
            baseView_.leadButtons.buttonQuest.onPressOn += OnPressQuest;
            baseView_.leadButtons.buttonDailyMission.onPressOn += OnPressMission;
        }


        private void removeCallback_()
        {
            baseView_.leadButtons.buttonQuest.onPressOn -= OnPressQuest;
            baseView_.leadButtons.buttonDailyMission.onPressOn -= OnPressMission;
        }

        private void OnPressQuest(int buttonNo)
        {
			// Both handlers jump to the top level with Home selected; cmdInput phase 2 picks the
			// result up on its next call.
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Top, nextWindow = new SimQuestMapWindow( SimQuestMapStartType.Normal, -1 ), select = SimMenuButtonSelect.Home }; // ホーム画面に飛ばしての、クエストタブになるようにします
        }

        private void OnPressMission(int buttonNo)
        {
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Top, nextWindow = new SimDailyMissionWindow( MissionType.Normal ), select = SimMenuButtonSelect.Home }; // ホーム画面に飛ばしての、デイリーミッションタブになるようにします
        }
    }

}
