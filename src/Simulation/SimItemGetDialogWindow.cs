/*
 * Shows a one-item acquisition dialog in one of nine layouts, chosen by which constructor built
 * it: medal gain, orb get, strengthen or evolve, present entries, rewards with an optional message
 * or new-face count, and quest clears. OnInitialize creates the SimItemGetDialogView. cmdCreate
 * plays the pickup sound, waits on the view's creation, and then fills in the window's label, icon
 * and buttons for the chosen layout. cmdInput registers button callbacks and polls each run until
 * an OK press, an exchange press or Escape leaves an input result. It then removes the callbacks
 * and returns that result through Done.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimItemGetDialogWindow : SimWindowBase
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

		SimJsonOrbData		_orbData = null;
		SimJsonPresentData	_presentData = null;

		SimItemGetDialogView            view_ = null;
		SimWindowInputResult            inputResult_ = null;
		DRAROTEC.SysCommandRequest           cmdRequest_ = null;

		int getItemCount_ = 0;
		SimJsonRewardData rewardData_ = null;
		int itemId_ = 0;
		int itemParameter_ = 0;
		int num_ = 0;
		string msg_ = null;
		string questTitle_ = null;
		int newFaceNum_ = 0;

		public SimItemGetDialogWindow ( int getItemCount ) : base()
		{
			this.getItemCount_ = getItemCount;
			this._windowType = WindowType.Item;
		}

		/// <summary>
		/// When both flags are true, isEvolution wins because it is checked last; with neither flag
		/// set, the layout is a plain orb get.
		/// </summary>
		public SimItemGetDialogWindow ( int getItemCount, SimJsonOrbData orbData, bool isStrong = false, bool isEvolution = false ) : base()
		{
			this.getItemCount_ = getItemCount;
			this._orbData = orbData;

			_windowType = WindowType.Orb;
			if (isStrong) {
				_windowType = WindowType.Strong;
			}
			if (isEvolution) {
				_windowType = WindowType.Evolution;
			}
		}

		public SimItemGetDialogWindow ( int getItemCount, SimJsonPresentData presentData ) : base()
		{
			this.getItemCount_ = getItemCount;
			this._presentData = presentData;
			_windowType = WindowType.Present;
		}

		/// <summary>
		/// The item id, parameter and amount are copied out of rewardData here, so a null reward
		/// throws in the constructor.
		/// </summary>
		public SimItemGetDialogWindow(SimJsonRewardData rewardData) : base()
		{
			rewardData_ = rewardData;

			itemId_ = rewardData.itemId;
			itemParameter_ = rewardData.itemParameter;
			num_ = rewardData.num;

			_windowType = WindowType.Reward;
		}

		/// <summary>
		/// Argument order picks the layout. With the message first, the layout is Reward and msg_
		/// is appended under the standard text. With the message second, as in the next
		/// constructor, the layout is BookReward and the label is msg_ alone.
		/// </summary>
		public SimItemGetDialogWindow(string msg, SimJsonRewardData rewardData) : base()
		{
			rewardData_ = rewardData;

			itemId_ = rewardData.itemId;
			itemParameter_ = rewardData.itemParameter;
			num_ = rewardData.num;

			msg_ = msg;

			_windowType = WindowType.Reward;
		}

		public SimItemGetDialogWindow(SimJsonRewardData rewardData, string msg) : base()
		{
			rewardData_ = rewardData;

			itemId_ = rewardData.itemId;
			itemParameter_ = rewardData.itemParameter;
			num_ = rewardData.num;

			_windowType = WindowType.BookReward;
			msg_ = msg;
		}

		public SimItemGetDialogWindow ( string title, int getItemCount ) : base()
		{
			questTitle_ = title;
			this.getItemCount_ = getItemCount;
			_windowType = WindowType.Quest;
		}

		public SimItemGetDialogWindow(SimJsonRewardData rewardData, int newFaceNum) : base()
		{
			rewardData_ = rewardData;
			
			itemId_ = rewardData.itemId;
			itemParameter_ = rewardData.itemParameter;
			num_ = rewardData.num;

			newFaceNum_ = newFaceNum;
			
			_windowType = WindowType.NewFace;
		}

		public override SimViewBase OnInitialize ()
		{
			// ビューを作る.
			view_ = new SimItemGetDialogView();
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
					// The view's creation command is handed to WaitCommand first. The phase set
					// below is the branch this method runs next, one per layout, with Reward,
					// BookReward and NewFace sharing 400.
					WaitCommand( view_, view_.cmdCreate );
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

				case 200:
					phase = 200;
					{
						string[] param = new string[]{
							SimBaseDataUtil.GetOrbBaseData(_orbData.id).name,
							"",
						};
						// The orb's base-data name fills the first text slot and the second slot
						// is left empty; phases 600 and 700 build the same slots under their own
						// text keys.
						this.view_.itemGetWindow.GetLabel.text = SysTextData.GetText("equip_get_item", param);
					}
					this.view_.itemGetWindow.SetupIcon(_orbData.id, _orbData.level);
					this.view_.itemGetWindow.buttonObj01.SetActive(true);
					this.view_.itemGetWindow.buttonObj02.SetActive(false);
					Done();
					break;

				case 300:
					phase = 300;
					{
						string[] param = new string[2];
						// The present type decides where the name and icon come from. Type 8 uses
						// paramStr1 as the name and offsets param2 into the icon id, so param2 5
						// gives icon 18000005. Type 9 reads gem base data, and any other type goes
						// through SimItemUtil.
						if(_presentData.data.type == 8)
						{
							param[0] = _presentData.data.paramStr1;
							param[1] = "";
							this.view_.itemGetWindow.SetupIcon(18000000+_presentData.data.param2, _presentData.data.param1);
						}
						else if(_presentData.data.type == 9)
						{
							SimJsonGemBaseData baseData = SimBaseDataUtil.GetGemBaseData(_presentData.data.id);
							// An unknown gem id finishes this phase without filling in the
							// label or icon.
							if(baseData == null)
							{
								Done();
								break;
							}
							param[0] = baseData.name;
							// The amount text is val with the 個 counter appended, so val 3 gives
							// 3個.
							param[1] = _presentData.data.val + "個";
							this.view_.itemGetWindow.SetupIcon(_presentData.data.id, _presentData.data.param1, 9);
						}
						else
						{
							param[0] = SimItemUtil.GetItemName(_presentData.data.id);
							param[1] = SimItemUtil.GetItemNum(_presentData.data.id, _presentData.data.val);
							this.view_.itemGetWindow.SetupIcon(_presentData.data.id, _presentData.data.param1);
						}
						this.view_.itemGetWindow.GetLabel.text = SysTextData.GetText("item_get_dialog", param);
					}
					this.view_.itemGetWindow.buttonObj01.SetActive(true);
					this.view_.itemGetWindow.buttonObj02.SetActive(false);
					Done();
					break;

				case 100:
					phase = 100;
					{
						string[] param = new string[]{
							getItemCount_.ToString(),
						};
						this.view_.itemGetWindow.GetLabel.text = SysTextData.GetText("equip_get_hunter_medal", param);
					}
					this.view_.itemGetWindow.SetupIcon(10000003, 1);
					// The medal layout shows the second button group and hides the first, the
					// reverse of every other layout.
					this.view_.itemGetWindow.buttonObj01.SetActive(false);
					this.view_.itemGetWindow.buttonObj02.SetActive(true);
					// A menu limit entry for the medal exchange (menuId 3, as in SimGachaTopWindow) disables the exchange button; one
					// match is enough.
					foreach(SimJsonMenuLimitData data in SimParamManager.jsonHome.menuLimit)
					{
						if(data.menuId == 3)
						{
							this.view_.itemGetWindow.ExchangeButton.isEnable = false;
							break;
						}
					}
					Done();
					break;

				case 400:
					phase = 400;
					{
						string[] param = new string[2];
						// A reward with a nonzero itemId is read directly; otherwise the id,
						// parameter and amount copied at construction are used.
						if(rewardData_.itemId != 0)
						{
							param[0] = SimItemUtil.GetItemName(rewardData_.itemId).ToString();
							param[1] = SimItemUtil.GetItemNum(rewardData_.itemId, rewardData_.num);
							this.view_.itemGetWindow.buttonObj01.SetActive(true);
							this.view_.itemGetWindow.buttonObj02.SetActive(false);
							this.view_.itemGetWindow.SetupIcon(rewardData_.itemId, rewardData_.itemParameter);
						}
						else
						{
							param[0] = SimItemUtil.GetItemName(itemId_).ToString();
							param[1] = SimItemUtil.GetItemNum(itemId_, num_);
							this.view_.itemGetWindow.buttonObj01.SetActive(true);
							this.view_.itemGetWindow.buttonObj02.SetActive(false);
							this.view_.itemGetWindow.SetupIcon(itemId_, itemParameter_);
						}

						// NewFace hides the get ribbon, shows the new-face object and builds a
						// three-slot text of count, item name and amount; newFaceNum_ 2, for
						// example, puts "2" in slot 0.
						if(_windowType == WindowType.NewFace){
							this.view_.itemGetWindow.getRibbon.SetActive(false);
							this.view_.itemGetWindow.newFace.SetActive(true);
							string[] paramNewFace = new string[3];
							paramNewFace[0] = newFaceNum_.ToString();
							paramNewFace[1] = param[0];
							paramNewFace[2] = param[1];
							this.view_.itemGetWindow.GetLabel.text = SysTextData.GetText("reward_newface_dialog", paramNewFace);
						}else{
							// Reward uses the reward_get_dialog text and adds msg_ on a new line
							// when it is set; BookReward shows msg_ alone.
							if(_windowType == WindowType.Reward){
								this.view_.itemGetWindow.GetLabel.text = SysTextData.GetText("reward_get_dialog", param);
								if(!string.IsNullOrEmpty(msg_))
								{
									this.view_.itemGetWindow.GetLabel.text = this.view_.itemGetWindow.GetLabel.text + "\n" + msg_;
								}
							}else{
								this.view_.itemGetWindow.GetLabel.text = msg_;
							}
						}
					}
					Done();
					break;

				case 500:
					phase = 500;
					{
						string[] param = new string[]{
							questTitle_,
							getItemCount_.ToString(),
						};
						this.view_.itemGetWindow.buttonObj01.SetActive(true);
						this.view_.itemGetWindow.buttonObj02.SetActive(false);
						// The quest layout fills the text with the quest title and getItemCount_,
						// and shows a fixed icon id at level 1.
						this.view_.itemGetWindow.SetupIcon(10000002, 1);
						this.view_.itemGetWindow.GetLabel.text = SysTextData.GetText("quest_get_dialog", param);
					}
					
					Done();
					break;
					
				case 600:
					phase = 600;
					{
						string[] param = new string[]{
							SimBaseDataUtil.GetOrbBaseData(_orbData.id).name,
							"",
						};
						this.view_.itemGetWindow.GetLabel.text = SysTextData.GetText("equip_strong_item", param);
					}
					this.view_.itemGetWindow.SetupIcon(_orbData.id, _orbData.level);
					this.view_.itemGetWindow.buttonObj01.SetActive(true);
					this.view_.itemGetWindow.buttonObj02.SetActive(false);
					Done();
					break;
				case 700:
					phase = 700;
					{
						string[] param = new string[]{
							SimBaseDataUtil.GetOrbBaseData(_orbData.id).name,
							""
						};
						this.view_.itemGetWindow.GetLabel.text = SysTextData.GetText("equip_evolution_item", param);
					}
					this.view_.itemGetWindow.SetupIcon(_orbData.id, _orbData.level);
					this.view_.itemGetWindow.buttonObj01.SetActive(true);
					this.view_.itemGetWindow.buttonObj02.SetActive(false);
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
					
					// Both results are cleared before the callbacks go on, so a press or Escape
					// left over from before input began is discarded.
					inputResult_ = null;
					cmdRequest_ = null;
					
					// コールバックを登録
					addCallback_();
					
					phase++;
					break;

				case 1:
					// A pending command request is checked before a button result. The phase jumps
					// to 100, and the increment below lands it on 101, where a later run reads the
					// request's result.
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
						// The callbacks come off before Done, so presses after this point no
						// longer change inputResult_.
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
					// Any non-null result from the request restarts input at phase 0, which clears
					// inputResult_ and registers the callbacks again.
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
			// Escape sets the same close result as the OK buttons. It only counts once cmdInput
			// has passed phase 0, because phase 0 clears inputResult_.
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

			// Each += here must be matched by removeCallback_; registering twice would make one
			// press call the handler twice.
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
			// Any OK press, whatever its button number, gives a close result.
			inputResult_ = new SimWindowInputResult() {
				changeType = SimWindowChangeType.Close,
			};
		}

		private void OnPressChange(int buttonNo)
		{
			// The exchange press returns to the top level, opens the medal exchange window with
			// argument 0, and selects the gacha menu button.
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
