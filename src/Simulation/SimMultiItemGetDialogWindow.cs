/*
 * Shows one dialog that lists several rewards together, and it is built only as a Reward layout
 * from an array of reward data. cmdCreate plays the pickup sound, waits on the multi-item view's
 * creation, then joins the rewards into one text slot and hands the whole array to the window's
 * icon setup. cmdInput registers button callbacks and polls until an OK press, an exchange press
 * or Escape sets a result. It then removes the callbacks and returns that result through Done.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimMultiItemGetDialogWindow : SimWindowBase
	{
		enum	WindowType
		{
			Item,
			Orb,
			Strong,
			Present,
			Reward,
			BookReward,
			Quest,
			NewFace,
			Evolution,
		}
		
		WindowType		_windowType = WindowType.Item;
		
		SimJsonOrbData[]		_orbData = null;
		SimJsonPresentData[]	_presentData = null;
		
		SimMultiItemGetDialogView       view_ = null;
		SimWindowInputResult            inputResult_ = null;
		DRAROTEC.SysCommandRequest           cmdRequest_ = null;
		
		int getItemCount_ = 0;
		SimJsonRewardData[] rewardData_ = null;
		int itemId_ = 0;
		int itemParameter_ = 0;
		int num_ = 0;
		string msg_ = null;
		string questTitle_ = null;
		int newFaceNum_ = 0;

		/// <summary>
		/// The array is stored as a reference without copying; cmdCreate reads its Length and
		/// entries later.
		/// </summary>
		public SimMultiItemGetDialogWindow(SimJsonRewardData[] rewardData) : base()
		{
			rewardData_ = rewardData;
			
			_windowType = WindowType.Reward;
		}
		
		public override SimViewBase OnInitialize ()
		{
			// ビューを作る.
			view_ = new SimMultiItemGetDialogView();
			return view_;
		}
		
		
		public override void cmdCreate ()
		{
			switch ( phase ) {
			case 0:
				SysAudioPlayer.PlaySE("se_get_item");
				phase++;
				break;
				
			case 1:
				WaitCommand( view_, view_.cmdCreate );
				// The only constructor sets Reward, so the next run of this method lands in phase
				// 400.
				switch(_windowType){
				case WindowType.Item:
					phase = 100;
					break;
				case WindowType.Orb:
					phase = 200;
					break;
				case WindowType.Present:
					phase = 300;
					break;
				case WindowType.Reward:
				case WindowType.BookReward:
				case WindowType.NewFace:
					phase = 400;
					break;
				case WindowType.Quest:
					phase = 500;
					break;
				case WindowType.Strong:
					phase = 600;
					break;
				case WindowType.Evolution:
					phase = 700;
					break;
				}
				break;
				
			case 400:
				phase = 400;
				{
					string[] param = new string[1];
					// Each reward with a nonzero itemId adds one line of name and amount ending in
					// a newline. param[0] starts as null, which string concatenation treats as
					// empty, so two such rewards give two lines, while none leaves param[0] null.
					for(int i = 0; i < rewardData_.Length; ++i)
					{
						SimJsonRewardData rewardData = rewardData_[i];

						if(rewardData.itemId != 0)
						{
							param[0] += string.Format("{0}{1}\n", SimItemUtil.GetItemName(rewardData.itemId).ToString(), SimItemUtil.GetItemNum(rewardData.itemId, rewardData.num));
						}
					}
					this.view_.itemGetWindow.buttonObj01.SetActive(true);
					this.view_.itemGetWindow.buttonObj02.SetActive(false);
					// The icons come from the full array, including entries left out of the text
					// because their itemId is 0.
					this.view_.itemGetWindow.SetupIcon(rewardData_);
					if(_windowType == WindowType.Reward){
						this.view_.itemGetWindow.GetLabel.text = SysTextData.GetText("reward_multi_get_dialog", param);
					}else{
						this.view_.itemGetWindow.GetLabel.text = msg_;
					}
				}
				Done();
				break;
			}
		}
		
		
		public override void cmdInput ()
		{
			switch ( phase )
			{
			case 0:
				phase = 0;
				
				inputResult_ = null;
				cmdRequest_ = null;
				
				// コールバックを登録
				addCallback_();
				
				phase++;
				break;
				
			case 1:
				// A pending request is checked before a button result; phase 100 plus the
				// increment below makes the next run read the request's result in 101.
				if (cmdRequest_ != null)
				{
					phase = 100;
					
					removeCallback_();
					
					// コマンドを待つ
					WaitRequest(cmdRequest_);
					
					phase++;
					break;
				}
				else if (inputResult_ != null)
				{
					removeCallback_();
					
					Done(inputResult_);
				}
				break;
				
			case 100:
				phase = 100;
				
				// コールバックを削除
				removeCallback_();
				
				// コマンドを待つ
				WaitRequest(cmdRequest_);
				
				phase++;
				break;
				
			case 101:
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				// A non-null request result restarts input at phase 0, which clears inputResult_
				// and registers the callbacks again.
				if ( cmdRequest_.result != null ) {
					goto case 0;  // CmdRequestからの Returnだったら 最初からやり直し
				}
				
				if ( inputResult_ != null ) {
					Done(inputResult_);
				}
				break;
				
			}
		}
		
		
		public override void cmdRelease ()
		{
			// レイキャストとボックスコライダー(NGUI)調整の終了
			SysUIPanelManager.PopRaycastPriority(SysUILayerId.Dialog);
			
			Done();
		}
		
		
		#region 本体関数系
		
		
		public override void Update ()
		{
			// Escape sets the same close result as pressing OK.
			if( Input.GetKeyDown(KeyCode.Escape) )
			{
				OnPressOk(1);
			}
		}
		
		
		/// <summary>
		/// Sets the callback.
		/// コールバック追加
		/// </summary>
		private void addCallback_()
		{
			
			// Must be paired with removeCallback_; a second += without a -= would make one press
			// call the handler twice.
			this.view_.itemGetWindow.OkButtonSingle.onPressOn += OnPressOk;
			this.view_.itemGetWindow.OkButton.onPressOn += OnPressOk;
			this.view_.itemGetWindow.ExchangeButton.onPressOn += OnPressChange;
			
		}
		
		
		/// <summary>
		/// Removes the callback.
		/// コールバック削除
		/// </summary>
		private void removeCallback_()
		{
			
			this.view_.itemGetWindow.OkButtonSingle.onPressOn -= OnPressOk;
			this.view_.itemGetWindow.OkButton.onPressOn -= OnPressOk;
			this.view_.itemGetWindow.ExchangeButton.onPressOn -= OnPressChange;
		}
		
		private void OnPressOk( int buttonNo )
		{
			inputResult_ = new SimWindowInputResult() {
				changeType = SimWindowChangeType.Close,
			};
		}
		
		private void OnPressChange(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult() 
			{
				changeType = SimWindowChangeType.Top,
				nextWindow = new SimGachaMedalExchangeWindow(0),
				select = SimMenuButtonSelect.Gacha,
			};
		}
		
		#endregion
	}
	
}
