/*
 * Drives a dialog that sells a chosen quantity of one soul for gold. It creates the view, wires
 * four buttons, keeps the quantity in step with a slider each frame, and sends a sell request. On
 * success it reloads equipment data and closes with a reverse animation. cmdInput is a phase
 * machine: 0 sets up, 1 polls input, 100–102 wait on the network, and 200–201 play the closing
 * animation. sellSoulNum_ is written by SellSoulUpdate and read by requestSell and GoldUpdate, so
 * the quantity sent and the gold credited come from the same value.
 */
using UnityEngine;
using System;


using DRAROTEC;

namespace Simulation
{
	public class SimSoulDeliveryDialogWindow : SimWindowBase
	{
		private SysCommandRequest		cmdRequest_;
		private SimSeqHttpRequestGetEquipData	equipData_;
		private SimWindowInputResult	inputResult_;
		private SimSoulDeliveryDialogView		view_;

		public					SimSoulDeliveryDialogWindow(SimJsonSoulData soulData)	{soulData_ = soulData;}

		public override SimViewBase OnInitialize(){
			view_ = new SimSoulDeliveryDialogView();
			return view_;
		}

		private void addCallback_(){
			view_.deliveryWindow.deliveryButton.onPressOn += 
				new Action<int>(OnPressOk);
			view_.deliveryWindow.cancelButton.onPressOn += 
				new Action<int>(OnPressCansel);
			view_.deliveryWindow.plusButton.onPressOn +=
				new Action<int>(OnPressPlus);
			view_.deliveryWindow.minusButton.onPressOn +=
				new Action<int>(OnPressMinus);

		}
		
		/// <summary>
		/// Each -= undoes the matching += in addCallback_, because delegates built from the same
		/// instance method on the same object compare equal.
		/// </summary>
		private void removeCallback_(){
			view_.deliveryWindow.deliveryButton.onPressOn -= 
				new Action<int>(OnPressOk);
			view_.deliveryWindow.cancelButton.onPressOn -= 
				new Action<int>(OnPressCansel);
			view_.deliveryWindow.plusButton.onPressOn -=
				new Action<int>(OnPressPlus);
			view_.deliveryWindow.minusButton.onPressOn -=
				new Action<int>(OnPressMinus);
		}
		
		private void OnPressOk(int buttonNo){
			requestSell ();
		}
		
		private void OnPressCansel(int buttonNo){
			inputResult_ = new SimWindowInputResult ();
			inputResult_.changeType = SimWindowChangeType.Close;
		}

		private void OnPressPlus(int buttonNo){
			view_.deliveryWindow.SliderButtonPlusMinus (soulData_.num, true);
		}

		private void OnPressMinus(int buttonNo){
			view_.deliveryWindow.SliderButtonPlusMinus (soulData_.num, false);
		}
		
		public override void cmdCreate(){
			switch (phase){
			case 0:
				//各Viewのリソースを生成
				WaitCommand (view_, view_.cmdCreate);
				phase++;
				break;
			case 1:
				view_.deliveryWindow.Setup(soulData_);

				Done();
				break;
			}
		}
		
		private void SellSoulUpdate(){
			//スライダー更新
			sellSoulNum_ = (int)(soulData_.num * view_.deliveryWindow.deliverySlider.value);
			if(sellSoulNum_ == 0){
				sellSoulNum_ = 1;
			}
			view_.deliveryWindow.selectNum = sellSoulNum_;
			view_.deliveryWindow.nowNumLabel.text = SysTextData.GetText("equip_soul_num", sellSoulNum_.ToString());
			view_.deliveryWindow.totalGoldLabel.text = (SimBaseDataUtil.GetSoulBaseData(soulData_.id).price * sellSoulNum_).ToString ();
		}

		public override void cmdInput(){
			switch (phase){
			case 0:
				{
					// Case 0 is also reached by goto from case 101 after a failed sale, so it
					// clears the old request and result before registering callbacks again.
					phase = 0;
					
					inputResult_ = null;
					cmdRequest_	= null;
					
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
					//sell!
					SellSoulUpdate();

					//Cancel
					if (Input.GetKeyDown(KeyCode.Escape)){
						OnPressCansel(0);
					}
					
					//通信中なら通信待ちへ
					if (cmdRequest_ != null){
						// requestSell sets cmdRequest_ from the OK button callback, and jumping
						// here starts the network wait in the same frame.
						goto case 100;
					}
					
					//inputResultの取得
					if (inputResult_ == null){
						inputResult_ = SimUIManager.inputResult;
						if (inputResult_ == null){
							return;
						}
					}
					
					// Callbacks and button acceptance are removed before either exit, so the
					// buttons cannot fire during the close animation or after Done.
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					
					//詳細ウィンドウを閉じる場合
					if (inputResult_.changeType == SimWindowChangeType.Close){
						phase = 200;
					}
					else{
						//戻り値とコマンドの戻り値
						Done(inputResult_);
					}

					break;
				}
			case 100:
				{
					phase = 100;
					
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					
					WaitRequest(cmdRequest_);
					
					//phase
					phase++;
				}
				break;
			case 101:
				{
					// A success code means the sale went through: equipment data is fetched
					// again before closing. A failed sale goes back to input.
					inputResult_ = cmdRequest_.result as SimWindowInputResult;
					if (SimHttpUtil.IsSuccess(cmdRequest_)){
						equipData_ = new SimSeqHttpRequestGetEquipData();
					}
					else if (inputResult_ != null){
						//通信から閉じる
						Done(inputResult_);
						return;
					}
					else{
						// Going back to case 0 resets the state and registers the callbacks again,
						// returning the user to input.
						goto case 0;
					}
					
					goto case 102;
				}
			case 102:
				{
					//通信が終わるまで待つ
					phase = 102;
					// Returning keeps phase at 102, so the next call polls the equipment request
					// again.
					if (equipData_ != null){
						if (!equipData_.request.isDone){
							return;
						}
						// Adds price times sellSoulNum_ to gold, for example 50 × 3 = 150, and
						// sets inputResult_ to Close, so the check below moves to phase 200.
						GoldUpdate();
						SimUserParamUtil.ApplyToUI();
						SimParamManager.jsonEquipDatas = equipData_.jsonResult;
						equipData_ = null;
					}
					
					//結果が閉じるだった場合
					if (inputResult_ != null){
						//結果が閉じるだった場合
						if (inputResult_.changeType == SimWindowChangeType.Close){
							phase = 200;
						}
						else{
							Done(inputResult_);
						}
					}
					break;
				}
			case 200:
				{
					phase++;
					// Case 200 starts the reverse animation once; case 201 waits until it stops
					// before finishing with inputResult_.
					view_.deliveryWindow.anime.PlayReverse();
					break;
				}
			case 201:
				{
					if (!view_.deliveryWindow.anime.isPlaying){
						Done(inputResult_);
					}
					break;
				}
			}
		}
		
		public override void cmdRelease(){
			
			SimSeqHttpRequestSoulIsNewOff cmd = null;
			
			bool	changes = false;
			// Clears isNew on every soul locally; the server request is created only when at least
			// one flag was actually cleared.
			foreach(SimJsonSoulData data in SimParamManager.jsonEquipDatas.soul){
				if(data.isNew==true){
					changes = true;
					data.isNew = false;
				}
			}
			
			if(changes==true){
				cmd = new SimSeqHttpRequestSoulIsNewOff();
			}
			
			if(cmd != null){
				WaitSequence(cmd);
			}
			
			//レイキャストの優先度を元に戻す
            SysUIPanelManager.PopRaycastPriority(SysUILayerId.Dialog);
			
			Done();
		}

		//送るリクエスト
		private void requestSell(){
			// Assigning cmdRequest_ is what moves cmdInput from phase 1 into the network wait on
			// its next call.
			SimSeqHttpRequestSoulSell cmd		= new SimSeqHttpRequestSoulSell();
			cmd.soulId							= soulData_.id;
			cmd.num								= sellSoulNum_;
			cmdRequest_							= cmd.request;
		}

		private void GoldUpdate(){
			SimParamManager.jsonHome.userParam.gold += SimBaseDataUtil.GetSoulBaseData(soulData_.id).price * sellSoulNum_;
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Close;
			SimParamManager.deliveryParameter = new SimDeliveryParameter();
			SimParamManager.deliveryParameter.isDelivery=true;
		}

		/// <summary>
		/// Scans the delivery gear up to the first null entry and returns true as soon as one item
		/// has rarity 4 or higher.
		/// </summary>
		private bool IsDeliveryRarityWarning()
		{
			foreach(SimJsonGearData item in SimParamManager.deliveryParameter.deliveryGear){
				if(item == null){
					break;
				}
				if(SimBaseDataUtil.GetBaseData(item).rarity >= 4){
					return true;
				}
			}
			return false;
		}

		private SimJsonSoulData soulData_;
		private int sellSoulNum_;
	}
}
