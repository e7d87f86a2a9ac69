/*
 * Shows a soul's profile in a dialog, built either from full soul data or from only an id. Any
 * result, whether from the OK button, Escape or the UI manager, leads to closing: callbacks are
 * removed, the reverse animation plays, and Done returns the result once the animation stops.
 */
using UnityEngine;
using System;


using DRAROTEC;

namespace Simulation
{
	public class SimSoulProfileDialogWindow : SimWindowBase
	{
		private SimSeqHttpRequestGetEquipData	equipData_;
		private SimWindowInputResult	inputResult_;
		private SimSoulProfileDialogView		view_;
		private SimJsonSoulData	soulData_;
		private int		sellSoulNum_;
		private int		soulId_;

		public					SimSoulProfileDialogWindow(SimJsonSoulData soulData)	{soulData_ = soulData;}
		/// <summary>
		/// Nulling soulData_ is how cmdCreate later chooses the id-based Setup overload.
		/// </summary>
		public					SimSoulProfileDialogWindow(int soulId)	{soulId_ = soulId; soulData_ = null;}
		
		public override SimViewBase OnInitialize(){
			view_ = new SimSoulProfileDialogView();
			return view_;
		}
		
		private void addCallback_(){
			view_.profileWindow.okButton.onPressOn += 
				new Action<int>(OnPressOk);
		}
		
		private void removeCallback_(){
			view_.profileWindow.okButton.onPressOn -= 
				new Action<int>(OnPressOk);
		}
		
		private void OnPressOk(int buttonNo){
			inputResult_ = new SimWindowInputResult ();
			inputResult_.changeType = SimWindowChangeType.Close;
		}
		
		public override void cmdCreate(){
			switch (phase){
			case 0:
				//各Viewのリソースを生成
				WaitCommand (view_, view_.cmdCreate);
				phase++;
				break;
			case 1:
				// A null soulData_ means the id constructor was used, so the profile is looked up
				// from soulId_.
				if(soulData_ == null){
					view_.profileWindow.Setup(soulId_);
				}
				else{
				view_.profileWindow.Setup (soulData_);
				}

				Done();
				break;
			}
		}
		
		public override void cmdInput(){
			switch (phase){
			case 0:
				{
					phase = 0;
					
					inputResult_ = null;
					
					//通信中はInputをキャンセル
					//※したの階層かつ優先度が高い場合
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					
					//phase
					phase++;
				}
				break;
			case 1:
				{
					//ok
					if (Input.GetKeyDown(KeyCode.Escape)){
						OnPressOk(0);
					}
					
					//inputResultの取得
					if (inputResult_ == null){
						inputResult_ = SimUIManager.inputResult;
						if (inputResult_ == null){
							return;
						}
					}
					
					// Unlike the delivery dialog, there is no other outcome here: every result
					// goes straight to closing.
					goto case 100;
				}
			case 100:
				{
					phase = 100;
					
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();

					view_.profileWindow.anim.PlayReverse();
					//phase
					phase++;
					break;
				}
			case 101:
				{
					if(!view_.profileWindow.anim.isPlaying)
					{
						Done(inputResult_);
					}
					break;
				}
			}
		}

		public override void cmdShow(){
			// Runs the base show command with the first argument, then finishes this command.
			SelfCommand(base.cmdShow,args[0]);
			Done();
		}
	}
}
