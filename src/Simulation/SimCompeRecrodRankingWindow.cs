/*
 * Fetches one competition rank list over HTTP, hands it to a SimCompeRecrodRankingView and lets
 * the player switch between the view's two tabs. The constructor flag picks daily or total.
 * OnInitialize sets the title and creates the matching request. cmdCreate polls until the request
 * finishes, copies the result into the view, and then waits on the view's own cmdCreate. cmdInput
 * registers tab callbacks and polls for an input result.
 */
namespace Simulation
{
	public class SimCompeRecrodRankingWindow : SimWindowBase
	{
		private SimCompeRecrodRankingView view_;
		private SimWindowInputResult inputResult_;
		private DRAROTEC.SysCommandRequest cmdRequest_;
		private SimSeqHttpRequestCompeTotalRankList totalRankRequest_;
		private SimJsonCompeTotalRankList compeTotalRankList_;
		private SimSeqHttpRequestCompeDailyRankList dailyRankRequest_;
		private SimJsonCompeDailyRankList compeDailyRankList_;
		/// <summary>
		/// Fixed at construction; it selects the daily path (phases 20 and 21) over the total path
		/// (phases 10 and 11).
		/// </summary>
		private bool isDaily_;

		public SimCompeRecrodRankingWindow(bool isDaily = false):base()
		{
			isDaily_ = isDaily;
		}

		public override SimViewBase OnInitialize ()
		{
			if( isDaily_ )
			{
				menuTitle = DRAROTEC.SysTextData.GetText("compe_daily_rank");
				// A request is created only if none exists yet, so a second OnInitialize keeps the
				// pending one.
				if( dailyRankRequest_ == null )
				{
					dailyRankRequest_ = new SimSeqHttpRequestCompeDailyRankList();
				}
			}
			else
			{
				menuTitle = DRAROTEC.SysTextData.GetText("compe_total_rank");
				if( totalRankRequest_ == null )
				{
					totalRankRequest_ = new SimSeqHttpRequestCompeTotalRankList();
				}
			}
			view_ = new SimCompeRecrodRankingView();
			return view_;
		}

		public override void cmdCreate()
		{
			switch (phase)
			{
				case 0:
					if( isDaily_ )
					{
						phase = 20;
					}
					else
					{
						phase = 10;
					}
					break;
				case 10:
					// Keeps polling while there is no request or it has not finished.
					if( totalRankRequest_ == null )
					{
						break;
					}
					if( totalRankRequest_.request.isDone == false )
					{
						break;
					}
					// The result is kept only for resCode 0; for any other code the field is left
					// unchanged.
					if( totalRankRequest_.resCode == 0 )
					{
						compeTotalRankList_ = totalRankRequest_.jsonResult;
					}	
					// The request is dropped so it is not read again on later passes.
					totalRankRequest_ = null;
					phase++;
					break;
				case 11:
					if( view != null )
					{
						// Only one list goes to the view and the other is set to null, so the
						// view's phase 1 picks the matching fill step.
						view_.compeTotalRankList = compeTotalRankList_;
						view_.compeDailyRankList = null;
						compeTotalRankList_ = null;

						// WaitCommand runs the view's cmdCreate; phase 100 then calls Done.
						WaitCommand( view, view.cmdCreate );
					}
					phase = 100;
					break;
				case 20:
					if( dailyRankRequest_ == null )
					{
						break;
					}
					if( dailyRankRequest_.request.isDone == false )
					{
						break;
					}
					if( dailyRankRequest_.resCode == 0 )
					{
						compeDailyRankList_ = dailyRankRequest_.jsonResult;
					}	
					dailyRankRequest_ = null;
					phase++;
					break;
				case 21:
					if( view != null )
					{
						view_.compeTotalRankList = null;
						view_.compeDailyRankList = compeDailyRankList_;
						compeDailyRankList_ = null;

						WaitCommand( view, view.cmdCreate );
					}
					phase = 100;
					break;
				case 100:
					// 次に進みます
					Done();
					break;
			}
		}

		public override void cmdShow()
		{
			switch (phase) {
				case 0:
					phase = 0;
					SelfCommand(base.cmdShow, args);
					++phase;
					break;
				case 1:
					Done();
					break;
			}
		}

		public override void cmdInput()
		{
			switch (phase) {
				case 0:
					// Phase 0 resets the results, hooks the tab buttons and starts accepting
					// button presses.
					phase = 0;
					inputResult_ = null;
					cmdRequest_ = null;
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					++phase;
					break;
				case 1:
					// A pending command request comes first: phase is set to 100 and then
					// incremented to 101 after WaitRequest, where the request's result is read.
					if( cmdRequest_ != null )
					{
						phase = 100;
						removeCallback_();
						SimUIManager.EndAcceptButtonPress();
						WaitRequest( cmdRequest_ );
						++phase;
						break;
					}
					if( inputResult_ == null )
					{
						// Otherwise the UI manager is polled for a result on each pass; null means
						// nothing has arrived yet.
						inputResult_ = SimUIManager.inputResult;
						if( inputResult_ == null )
						{
							break;
						}
					}
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();

					Done(inputResult_);
					break;
				case 101:
					// If the request's result is not a SimWindowInputResult, the pass ends without
					// Done and this phase runs again.
					inputResult_ = cmdRequest_.result as SimWindowInputResult;
					if( inputResult_ != null )
					{
						Done(inputResult_);
						return;
					}
					break;
			}
		}

		private void addCallback_()
		{
			foreach (SimUIEquipTabIcon tabButton in view_.compeTab.tabButton) {
				tabButton.button.onPressOn += new System.Action<int>(OnPressTab);
			}
		}

		private void removeCallback_()
		{
			foreach (SimUIEquipTabIcon tabButton in view_.compeTab.tabButton) {
				// A new delegate to the same method on the same instance compares equal, so -=
				// removes the handler added by addCallback_.
				tabButton.button.onPressOn -= new System.Action<int>(OnPressTab);
			}
		}

		// タブ選択
		private void OnPressTab(int buttonNo)
		{
			// Shows the chosen tab's scroll view, resets it to its start and hides the other. A
			// number other than 0 or 1 changes neither view but still reaches Setup below.
			switch (buttonNo) {
			case 0:
				view_.rScrollView.gameObject.SetActive (true);
				view_.rScrollView.ResetPosition (true);
				view_.tScrollView.gameObject.SetActive (false);
				break;
			case 1:
				view_.tScrollView.gameObject.SetActive (true);
				view_.tScrollView.ResetPosition (true);
				view_.rScrollView.gameObject.SetActive (false);
				break;
			}
			view_.compeTab.Setup (buttonNo, true);
		}

		private void OnPressOk( int buttonNo )
		{
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Next;
			// Records a Next transition to a SimCompeResultWindow in inputResult_.
			inputResult_.nextWindow = new SimCompeResultWindow();
		}
	}
}
