/*
 * Runs the home screen's tutorial steps, chosen by SimParamManager.jsonLoginData.nextTutorialId.
 * For ids 6 and 9, cmdCreate attaches a tutorial arrow to the daily-mission button. cmdInput then
 * disables the menu buttons, waits for a scenario request, shows the arrow and hooks the quest and
 * daily-mission buttons until a press supplies the window result. For id 12, cmdCreate waits for
 * an end-tutorial HTTP sequence, and cmdInput sends tracking events and starts a scenario. When
 * that scenario is destroyed, the window hands over to SimHomeQuestWindow. Button handlers only
 * fill inputResult_, and the state machine in cmdInput consumes it.
 */
namespace Simulation
{
	public class SimHomeQuestTutorialWindow : SimWindowBase
	{
		private SimHomeQuestView						baseView_;
		private SimHomeTopView							topView_;
		/// <summary>
		/// Result passed to Done; it is filled by a button handler, by SimUIManager.inputResult, or
		/// by a finished request whose result is a SimWindowInputResult.
		/// </summary>
		private SimWindowInputResult					inputResult_;
		/// <summary>
		/// Pending scenario request; null means case 2 of cmdInput waits for a button press instead
		/// of a sequence.
		/// </summary>
		private DRAROTEC.SysCommandRequest					cmdRequest_;
		/// <summary>
		/// Assigned only on the id-12 path; case 1 of cmdInput polls it until it is destroyed.
		/// </summary>
		private SimSeqScenario							seqScenario_;
		/// <summary>
		/// Created in cmdCreate for id 12 and set to null in cmdInput once its request is done and
		/// its result has been copied.
		/// </summary>
		private SimSeqHttpRequestEndTutorial			tutorialEnd_;
		
		//-------------------------------------------------
		public	SimHomeQuestTutorialWindow( SimHomeQuestView view, SimHomeTopView topView )
		{
			baseView_	= view;
			topView_	= topView;
		}
		
		//-------------------------------------------------
		public override void cmdCreate()
		{
			switch( phase )
			{
				case 0:
				{	if( SimParamManager.jsonLoginData.nextTutorialId == 6 )
					{	UnityEngine.Vector2	offset = new UnityEngine.Vector2( 0.0f, 50.0f );
						// Ids 6 and 9 both place the arrow as a child of the daily-mission
						// button's transform, offset by (0, 50).
						WaitCommand( SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreateAsChild, topView_.leadButtons.buttonDailyMission.transform, false, offset );
					}
					if( SimParamManager.jsonLoginData.nextTutorialId == 9 )
					{	UnityEngine.Vector2	offset = new UnityEngine.Vector2( 0.0f, 50.0f );
						WaitCommand( SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreateAsChild, topView_.leadButtons.buttonDailyMission.transform, false, offset );
					}
					if( SimParamManager.jsonLoginData.nextTutorialId == 12 )
					{	tutorialEnd_ = new SimSeqHttpRequestEndTutorial();
						tutorialEnd_.tutorialId = SimParamManager.jsonLoginData.nextTutorialId;
						// Skips phase++, so phase becomes 2 and later calls poll the HTTP request;
						// only when it is done does phase drop to 1, and the next call reaches
						// Done.
						goto case 2;
					}
					phase++;
				}	break;
				
				//-------------------------------------------------
				case 1: Done();							break;
				case 2:
				{	phase = 2;
					if( tutorialEnd_ != null )
					{	if( !tutorialEnd_.request.isDone )	return;
						phase = 1;
					}
				}	break;
			}
		}
		
		//-------------------------------------------------
		public override void cmdShow()
		{
			switch( phase )
			{
				case 0: phase++;						break;
				case 1: Done();							break;
			}
		}
		
		//-------------------------------------------------
		public override void cmdInput()
		{
			switch( phase )
			{
				case 0:
				{	phase				= 0;
					inputResult_		= null;
					cmdRequest_			= null;
					removeCallback_();
					
					//----- ボタン配置チェック -----//
					if( SimParamManager.jsonLoginData.nextTutorialId == 6 )
					{	SimUIManager.menuButtons.isEnable = false;
						
						// The scenario's request is awaited in case 200; after that, case 201
						// shows the arrow and starts taking button input.
						SimSeqScenario seqScenario = new SimSeqScenario( 10005 );
						cmdRequest_ = seqScenario.request;
						goto case 200;
					}
					if( SimParamManager.jsonLoginData.nextTutorialId == 9 )
					{	SimUIManager.menuButtons.isEnable = false;
						
						SimSeqScenario seqScenario = new SimSeqScenario( 10012 );
						cmdRequest_ = seqScenario.request;
						goto case 200;
					}

					//--------------------//
       if (SimParamManager.jsonLoginData.nextTutorialId == 12)
       {
        DRAROTEC.SysFoxWrapper.sendLtv(5288);
        DRAROTEC.SysFoxWrapper.sendEvent("TUTORIAL_END_ANDROID");
        seqScenario_ = new SimSeqScenario(10019);
        // The next tutorial id is taken from the server response only if the end-tutorial request
        // has already finished; otherwise the stored id is left unchanged.
        if (tutorialEnd_.request.isDone)
        {
         SimParamManager.jsonLoginData.nextTutorialId = tutorialEnd_.jsonResult.nextTutorialId;
         tutorialEnd_ = null;
        }
       }
       // With any id other than 6, 9 or 12, seqScenario_ stays null and case 1 takes no action.
       phase++;
				}	break;
				
				//-------------------------------------------------
				case 1:
				{	if( seqScenario_ != null )
					{	if( seqScenario_.isDestroyed )
						{	inputResult_ = new SimWindowInputResult();
							// Once the id-12 scenario is destroyed, the window switches at top
							// level to a new SimHomeQuestWindow with Home selected.
							inputResult_.changeType	= SimWindowChangeType.Top;
							inputResult_.nextWindow	= new SimHomeQuestWindow();
							inputResult_.select		= SimMenuButtonSelect.Home;
							Done( inputResult_ );
						}
					}
				}	break;
				
				//-------------------------------------------------
				case 2:
				{	phase = 2;
					// No pending request: if a button handler has not set inputResult_,
					// SimUIManager.inputResult is polled, and each call returns until it is
					// non-null.
					if( cmdRequest_ == null )
					{	if( inputResult_ == null )
						{	inputResult_ = SimUIManager.inputResult;
							if( inputResult_ == null )	return;
						}
						
						// Handlers are unhooked and button acceptance is ended before Done, so no
						// later press can replace the result.
						removeCallback_();
						
						SimUIManager.EndAcceptButtonPress();
						Done( inputResult_ );
					}
					else
					{	goto case 100;
					}
				}	break;
				
        //-------------------------------------------------
		// シーケンス
		//-------------------------------------------------
				case 100:
				{	phase		= 100;
					// Stops listening for presses before waiting on the request; case 101 then
					// inspects its result.
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest( cmdRequest_ );
					phase++;
				}	break;
				
				//-------------------------------------------------
				case 101:
				{	inputResult_ = cmdRequest_.result as SimWindowInputResult;
					if( inputResult_ != null )
					{	Done( inputResult_ );
					}
					else
					{	goto case 0;
					}
				}	break;

				//-------------------------------------------------
				case 200:
				{	phase = 200;
					// After WaitRequest, phase++ makes the next call land in case 201.
					WaitRequest( cmdRequest_ );
					phase++;
				}	break;

				//-------------------------------------------------
				case 201:
				{	SimUIManager.tutorialArrow.isDisplay = true;
					cmdRequest_ = null;
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					goto case 2;
				}
			}
		}


		//-------------------------------------------------
		public override void cmdRelease()
		{
			// The arrow's destroy is awaited only when SimUIManager still holds one; Done follows
			// in the same step.
			if( SimUIManager.tutorialArrow != null )
			{	WaitCommand( SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy );
			}
			Done();
		}
		
		
		//-------------------------------------------------
		private void addCallback_()
		{
			// Pairs with removeCallback_, which case 0 of cmdInput runs before any registration,
			// so repeated passes do not stack handlers.
			topView_.leadButtons.buttonQuest.onPressOn			+= OnPressQuest;
			topView_.leadButtons.buttonDailyMission.onPressOn	+= OnPressMission;
		}

		
		//-------------------------------------------------
		private void removeCallback_()
		{
			topView_.leadButtons.buttonQuest.onPressOn			-= OnPressQuest;
			topView_.leadButtons.buttonDailyMission.onPressOn	-= OnPressMission;
		}
		
		
		//-------------------------------------------------
		private void OnPressQuest( int buttonNo )
		{
			// Only records the choice, and buttonNo is ignored; case 2 of cmdInput picks it up on
			// its next call.
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Top;
			inputResult_.nextWindow = new SimQuestMapWindow( SimQuestMapStartType.Normal, -1 );
			inputResult_.select		= SimMenuButtonSelect.Home;
		}
		
		
		//-------------------------------------------------
		private void OnPressMission( int buttonNo )
		{
			// Works like OnPressQuest but targets a SimDailyMissionWindow with MissionType.Normal.
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Top;
			inputResult_.nextWindow = new SimDailyMissionWindow( MissionType.Normal );
			inputResult_.select		= SimMenuButtonSelect.Home;
		}
	}
}
