/*
 * Shows a selection dialog built from the quest menu data, fetching that menu first if
 * SimParamManager holds no copy, and turns button presses into window change results. cmdCreate
 * fetches the menu and builds the view. cmdInput runs a polling state machine over phase that arms
 * the button callbacks and waits for a close press, a banner press or a global input result. The
 * button handlers only set fields, and cmdInput reads them on its next pass and ends with Done.
 * cmdRelease pops the raycast priority pushed during creation.
 */
namespace Simulation
{
	using UnityEngine;
	using DRAROTEC;
	
	public class SimQuestAdventWindow : SimWindowBase
	{
		SimQuestAdventView view_;
		SimWindowInputResult inputResult_;
		SysCommandRequest cmdRequest_;
		bool closeWindow_;
		SimSeqHttpRequestQuestMenu requestQuestMenu_;
		
		public SimQuestAdventWindow() {}
		
		public override SimViewBase OnInitialize()
		{
			// The request is started only when no menu is cached, so requestQuestMenu_ is non-null
			// exactly when cmdCreate's phase 0 must wait for it.
			if( SimParamManager.jsonQuestMenu == null )
			{
				requestQuestMenu_ = new SimSeqHttpRequestQuestMenu();
			}
			
			view_ = new SimQuestAdventView();
			return view_;
		}
		
		public override void cmdCreate() 
		{
			switch(phase)
			{
			case 0:
				if ( SimParamManager.jsonQuestMenu == null )
				{
					// Polled once per cmdCreate call; a failed request is replaced by a new one,
					// so phase 0 retries until a menu arrives.
					if ( requestQuestMenu_.request.isDone == false )
					{
						break;
					}
					
					if ( requestQuestMenu_.isFail == true )
					{
						requestQuestMenu_ = new SimSeqHttpRequestQuestMenu();
						break;
					}
					
					// Storing the result in the shared cache lets later windows reuse it and skips
					// the fetch next time.
					SimParamManager.jsonQuestMenu = requestQuestMenu_.jsonResult;
					requestQuestMenu_ = null;
				}
				phase++;
				break;
			case 1:
				// Pushed before the view is built and popped in cmdRelease, so the two must stay
				// paired.
				SysUIPanelManager.PushRaycastPriority( SysUILayerId.Dialog );
				WaitCommand( view_, view_.cmdCreate );
				phase++;
				break;
			case 2:
				// Runs only after the view's cmdCreate has finished, since Ruins and its cells
				// exist only then.
				view_.Ruins.Setup( SimParamManager.jsonQuestMenu );
				Done();
				break;
			}
			
		}
		
		public override void cmdInput() 
		{
			switch ( phase )
			{
			case 0: //初期化
				phase = 0;
				
				closeWindow_ = false;
				inputResult_ = null;
				cmdRequest_ = null;
				
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				
				phase++;
				break;
			case 1: // 入力
				// Checked before the close flag and the input result, so a pending request wins
				// over a close press seen in the same pass.
				if ( cmdRequest_ != null )
				{
					phase = 100;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
				
					WaitRequest( cmdRequest_ );
					phase++;
					break;
				}
				
				if ( closeWindow_ == true )
				{
					phase = 1000;
					removeCallback_();
				
					Done( inputResult_ );
					break;
				}
				
				// A result already set by the banner handler is kept; otherwise the global input
				// result is polled, and the loop stays in phase 1 until either is non-null.
				if ( inputResult_ == null )
				{
					inputResult_ = SimUIManager.inputResult;
					if ( inputResult_ == null )
					{
						break;
					}
				}
				
				phase = 1000;
				removeCallback_();
				
				Done( inputResult_ );
				break;
			case 100: //リクエスト
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				
				WaitRequest( cmdRequest_ );
				phase++;
				break;
			case 101: //リクエスト結果
				// A request whose result is not a SimWindowInputResult re-arms the callbacks and
				// goes back to waiting in phase 1.
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if ( inputResult_ != null )
				{
					Done( inputResult_ );
					break;
				}
				
				phase = 0;
				
				closeWindow_ = false;
				inputResult_ = null;
				cmdRequest_ = null;
				
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				
				phase++;
				break;
			case 1000: //終了
				phase = 1000;
				removeCallback_();
				
				Done( inputResult_ );
				break;
			}
		}
		
		public override void cmdRelease() 
		{
			SysUIPanelManager.PopRaycastPriority( SysUILayerId.Dialog );
			Done();
		}
		
		void addCallback_()
		{
			view_.Ruins.buttonClose.onPressOn += OnPressClose;
			view_.Ruins.buttonOpenWebView.onPressOn += OnPressOpenCaptureWeb;
			
			// Each cell's button number is its array index, which OnPressAdventBanner uses to
			// index jsonQuestMenu.advent, so cells and advent entries must line up.
			for ( int i = 0; i < view_.Ruins.cells.Length; i++ )
			{
				view_.Ruins.cells[i].button.buttonNo = i;
				view_.Ruins.cells[i].button.onPressOn += OnPressAdventBanner;
			}
		}
		
		void removeCallback_()
		{
			view_.Ruins.buttonClose.onPressOn -= OnPressClose;
			view_.Ruins.buttonOpenWebView.onPressOn -= OnPressOpenCaptureWeb;
			for ( int i = 0; i < view_.Ruins.cells.Length; i++ )
			{
				view_.Ruins.cells[i].button.onPressOn -= OnPressAdventBanner;
			}
		}
		
		void OnPressClose( int buttonNo )
		{
			inputResult_ = new SimWindowInputResult() { changeType = SimWindowChangeType.Close };
			closeWindow_ = true;
		}
		
		//*****************************************************************************************/
		//キャプチャWEB
		//
		void OnPressOpenCaptureWeb( int buttonNo )
		{
			SimJsonWebBaseData baseData = SimBaseDataUtil.GetWebBaseData( 58 );
			
			// The guard time is the system's webview wait frame count divided by 60, so 30 frames
			// gives 0.5.
			WaitSequence(new SimSeqWebViewDialog(
				SysTextData.GetText( "common_capture" ),
				baseData.url,
				WebViewSize.Dialog,
				null )
			{
				guardTime = SimParamManager.jsonHome.systemInfo.webviewWaitFrame / (float)60
			});
		}
		
		//*****************************************************************************************/
		//アドベントバナー
		//
		void OnPressAdventBanner( int buttonNo )
		{
			// Only records the result; cmdInput phase 1 picks it up on its next pass and ends the
			// window with a switch to the advent top page for this pageId.
			int pageId = SimParamManager.jsonQuestMenu.advent[buttonNo].pageId;
			inputResult_ = new SimWindowInputResult() { changeType = SimWindowChangeType.Top, nextWindow = new SimAdventTopWindow( pageId ), select=SimMenuButtonSelect.Home };
			return;
		}
	}
}
