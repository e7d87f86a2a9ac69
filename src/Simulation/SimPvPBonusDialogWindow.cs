/*
 * Controls the PvP bonus dialog. It hands the hunter and monster bonus arrays from its constructor
 * to a SimPvPBonusDialogView and turns button presses into tab switches or a close result.
 * cmdCreate gives the arrays to the view before it runs the view's cmdCreate, because the view
 * builds its first list from them. cmdInput subscribes to the buttons and polls until a press or a
 * global input result arrives. It then unsubscribes and runs cmdTabChange or cmdDiaLogEnd, and
 * starts over unless that command produced a result. The press handlers only record which button
 * was pressed; cmdInput does the work.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimPvPBonusDialogWindow : SimWindowBase
	{
		private enum ButtonPress
		{
			None,
			
			Tab,
			Ok,
		}
		
		private SimJsonGvGRuleList 							jsonGvgRuleList_;
		
		private SimPvPBonusDialogView						view_;
		private SimWindowInputResult						inputResult_	=	null;
		private SimPvPBonusDialogWindow.ButtonPress			buttonPress_	=	ButtonPress.None;
		private int											buttonNo_		=	0;
		private int											defaultTab_		=	0;
		
		private SimJsonPvPBonusData[]						jsonPvPBonusHunter_;
		private SimJsonPvPBonusData[]						jsonPvPBonusMonster_;
		public	SimPvPBonusDialogWindow( SimJsonPvPBonusData[] bonusHunter, SimJsonPvPBonusData[] bonusMonster)
		{
			jsonPvPBonusHunter_ = bonusHunter;
			jsonPvPBonusMonster_ = bonusMonster;
		}
		
		public override SimViewBase OnInitialize()
		{
			view_	=	new SimPvPBonusDialogView();
			
			return view_;
		}
		
		public override void cmdCreate()
		{
			switch( phase )
			{
			case 0:
				// Both arrays must be in place before the view's cmdCreate reaches its phase 2,
				// which reads the hunter array.
				view_.jsonPvPBonusHunter = jsonPvPBonusHunter_;
				view_.jsonPvPBonusMonster = jsonPvPBonusMonster_;
				phase++;
				break;
				
			case 1:
				WaitCommand( view_, (System.Action)view_.cmdCreate );
				phase++;
				
				break;
				
			case 2:
				Done();
				break;
			}
		}
		
		public override void cmdInput()
		{
			switch( phase )
			{
			case 0:
				phase 					=	0;
				inputResult_			=	null;
				
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				view_.ResetScroll();
				
				phase++;
				break;
				
			case 1:
				// Escape is handled like the OK button with number 0, so it starts the same
				// closing animation.
				if( Input.GetKeyDown(KeyCode.Escape) )
				{
					OnPressOk(0);
				}
				// The global result is fetched only while inputResult_ is still null, so a result
				// obtained earlier in this pass is kept.
				if( inputResult_ == null )
				{
					inputResult_		= SimUIManager.inputResult;
				}
				
				// With no recorded press and no result, phase stays at 1 and polling continues on
				// the next call.
				if( ( buttonPress_ == ButtonPress.None)&&
				   ( inputResult_ == null ) )
				{
					return;
				}
				
				// The callbacks are removed before dispatch so no presses are recorded while the
				// follow-up command runs. addCallback_ clears the recorded press on the next pass.
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				// A global input result takes priority over a recorded button press.
				if( inputResult_ != null )
				{
					Done( inputResult_ );
					return;
				}
				
				switch( buttonPress_ )
				{
				case ButtonPress.None:
				default:
					break;
					
				case ButtonPress.Tab:
					SelfCommand( cmdTabChange, buttonNo_ );
					break;
				case ButtonPress.Ok:
					SelfCommand(cmdDiaLogEnd, buttonNo_);
					break;
					
				}
				phase  = 100;
				break;
				
			case 100:
				// If lastRequest carries a SimWindowInputResult, input ends with it. Otherwise
				// phase returns to 0 and cmdInput runs again immediately to re-subscribe and reset
				// the scroll. A tab press takes this path, while OK leads to the Close result from
				// cmdDiaLogEnd.
				inputResult_ = lastRequest == null ? null : ( lastRequest.result as SimWindowInputResult );
				if( inputResult_ != null )
				{
					Done( inputResult_ );
					return;
				}
				phase = 0;
				cmdInput();
				break;
			}
		}
		
		public override void cmdShow()
		{
			SelfCommand( base.cmdShow, args[ 0 ] );
			Done();
		}
		
		private void cmdTabChange()
		{
			switch( phase )
			{
			case 0:
				WaitCommand( view_, view_.cmdTabChange, args[0] );
				phase++;
				break;
			case 1:
				Done();
				break;
			}
		}
		
		private void cmdDiaLogEnd()
		{
			switch( phase )
			{
			case 0:
				// Plays the dialog animation in reverse. Phase 1 then waits for it to stop before
				// returning Close.
				view_.bonusDialog.anime.PlayReverse( string.Empty );
				phase++;
				break;
			case 1:
				if( view_.bonusDialog.anime.isPlaying == true )
				{
					return;
				}
				inputResult_ = new SimWindowInputResult{ changeType = SimWindowChangeType.Close };
				Done(inputResult_);
				break;
			}
		}
		
		public override void cmdRelease()
		{
			SimParamManager.jsonItemGet = null;
			base.cmdRelease();
		}
		
		private void addCallback_()
		{
			// Clears the recorded press so that a press from the previous pass is not handled
			// twice.
			buttonPress_ = ButtonPress.None;
			buttonNo_ = 0;
			
			view_.bonusDialog.buttonOk.onPressOn += OnPressOk;
			
			for( int i = 0; i < view_.bonusDialog.buttonTab.Length; ++i )
			{
				view_.bonusDialog.buttonTab[ i ].button.onPressOn += OnPressTab;
			}
		}
		
		/// <summary>
		/// Must remove exactly the handlers that addCallback_ added. Otherwise the handlers would
		/// stack up on every pass of cmdInput.
		/// </summary>
		private void removeCallback_()
		{
			view_.bonusDialog.buttonOk.onPressOn -= OnPressOk;
			
			for( int i = 0; i < view_.bonusDialog.buttonTab.Length; ++i )
			{
				view_.bonusDialog.buttonTab[ i ].button.onPressOn -= OnPressTab;
			}
		}
		
		private void OnPressTab( int buttonNo )
		{
			buttonPress_ = ButtonPress.Tab;
			buttonNo_ = buttonNo;
		}
		
		private void OnPressOk( int buttonNo )
		{
			buttonPress_ = ButtonPress.Ok;
			buttonNo_ = buttonNo;
		}
	}
}
