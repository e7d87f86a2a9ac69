/*
 * Shows the details of one exploration and runs its actions. The constructor creates the info
 * request, `cmdCreate` polls it, publishes the payload as `SimParamManager.jsonExploreData` and
 * builds the view, and `cmdInput` arms the buttons and polls until it has a window-change result.
 * Start, unlock, return and retire presses disarm the buttons and run their own phase-driven
 * command. That command either re-arms the buttons on cancel or failure, or sets a Back result and
 * raises `SimExploreSelectWindow.isUpdate` so the list window refetches. Reward, bonus,
 * monster-select and breed presses only set `inputResult_`, which `cmdInput` delivers on its next
 * pass.
 */
using UnityEngine;
using DRAROTEC;


namespace Simulation
{
	public class SimExploreDetailWindow : SimWindowBase
	{
		int exploreId_;
		SimSeqHttpRequestExploreInfo httpRequest_;
		SimSeqHttpRequestExploreStart httpRequestStart_;
		SimSeqHttpRequestExploreReturn httpRequestReturn_;
		SimExploreDetailView view_;
		//dirty入力.
		SimWindowInputResult inputResult_;
		//Debug
		bool battleStart_ = false;
		bool battleExit_ = false;
		SimJsonExploreBonusData[] bonusDatas_;
		SimJsonExploreRewardData[] rewardDatas_;

		/// <summary>
		/// Set when the info response has a nonzero res, and cleared in `OnInitialize`. When it is
		/// set, `cmdInput` leaves with Back instead of arming any buttons.
		/// </summary>
		bool isError_ = false;

		public SimExploreDetailWindow(int exploreId)
		{
			exploreId_ = exploreId;
			// Once `cmdCreate` has consumed this request it is set to null. Later `cmdCreate` runs
			// then skip the fetch and rebuild the view from the cached explore data.
			httpRequest_ = new SimSeqHttpRequestExploreInfo(){ exploreId = exploreId_ };
		}

		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText("title_explore_detail");
			isError_ = false;
			view_ = new SimExploreDetailView();
			return view_;
		}

		public override void cmdCreate()
		{
			switch(phase)
			{
			case 0:
				if(httpRequest_ != null)
				{
					// Returning without advancing the phase makes the next call poll the same
					// request again.
					if(!httpRequest_.request.isDone)
					{
						return;
					}
					
					SimJsonExploreInfo json = httpRequest_.jsonResult;

					// On failure the shared explore data is cleared, and the view is not built;
					// the phase moves straight on to finishing.
					if(json.res != 0)
					{
						
						isError_ = true;
							SimParamManager.jsonExploreData = null;
						phase++;
						break;
					}
					
					bonusDatas_ = json.bonus;
					rewardDatas_ = json.reward;
					
					SetupMonsters(json);
					SimRecoveryTimeManager.ResetExploreReturn();
					
					httpRequest_ = null;
				}

				WaitCommand(view_, view_.cmdCreate, SimParamManager.jsonExploreData);
				phase++;
				break;
				
			case 1:
				showBothTitle = true;
				
				Done();
				break;
			}
		}

		/// <summary>
		/// Publishes the payload's data as the shared explore data and replaces its monsters with
		/// an array of length `monsterMax`, copying only `monsterId` and `monsterLv`. For example,
		/// `monsterMax` 4 with two monsters gives `[copy, copy, null, null]`. The list must not
		/// hold more monsters than `monsterMax`, or the copy throws on the index.
		/// </summary>
		void SetupMonsters(SimJsonExploreInfo infoData)
		{
			SimParamManager.jsonExploreData = infoData.data;
			
			SimJsonExploreMonsterData[] datas = new SimJsonExploreMonsterData[infoData.data.monsterMax];
			
			int num = 0;
			foreach(SimJsonExploreMonsterData data in infoData.data.monsters)
			{
				datas[num] = new SimJsonExploreMonsterData()
				{
					monsterId = data.monsterId,
					monsterLv = data.monsterLv
				};
				++num;
			}		
			SimParamManager.jsonExploreData.monsters = datas;
		}

		public override void cmdShow()
		{
			// Only a Back change refills the detail panel, so on return it shows what the shared
			// explore data holds at that moment.
			var type = (SimWindowChangeType)args[0];

			if(type == SimWindowChangeType.Back)
			{
				view_.exploreDetail.Setup(SimParamManager.jsonExploreData);
			}
			
			//先にUIだけ設定して、待てるものだけ待つ.
			SimUIManager.ticker.Setup(10139);
			SelfCommand(base.cmdShow, args);

			Done();
		}
		
		public override void cmdInput()
		{
			switch(phase)
			{
			case 0:
				phase++;

				break;
			case 1:
				inputResult_ = null;

				if(isError_)
				{
					inputResult_ = new SimWindowInputResult(){ changeType = SimWindowChangeType.Back };
					Done(inputResult_);
				}
				else
				{
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					phase++;
					break;
				}

				break;
			case 2:
				ExploreBackTime();
				// `inputResult_` comes from this window's handlers and commands first, and
				// otherwise from `SimUIManager`. While both are null the call returns and phase 2
				// runs again.
				if(inputResult_ == null)
				{
					inputResult_ = SimUIManager.inputResult;
					if(inputResult_ == null)
					{
						return;
					}
				}
				// In C#, removing a handler that is not attached does nothing, so this is harmless
				// after a press handler has already disarmed the buttons.
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done(inputResult_);
				break;
			}
		}

		public override void cmdRelease()
		{
			Done();
		}
		
		#region callback

		void cmdFixedDeck()
		{
			switch(phase)
			{
			case 0:
				Done();
				break;
			}
		}

		public override void Update()
		{
		}

		/// <summary>
		/// Sends the start request and waits for it. It then shows a confirmation containing
		/// `needTime` and leaves with Back. The result is stored in `inputResult_` as well as
		/// passed to `Done`, so that `cmdInput` phase 2 sees it.
		/// </summary>
		void cmdExploreStart()
		{
			switch(phase)
			{
			case 0:
				phase = 0;
				httpRequestStart_ = new SimSeqHttpRequestExploreStart(){ exploreId = exploreId_ };
				WaitSequence(httpRequestStart_);
				phase++;

				break;
			case 1:
				if(!httpRequestStart_.request.isDone)
				{
					return;
				}
				
				WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("explore_back_home_text", SimParamManager.jsonExploreData.needTime), SysUIPanelId.Dialog));
				phase++;
				break;

			case 2:
				//行って戻ってきてOKきめた
				SimExploreSelectWindow.isUpdate = true;
				inputResult_ = new SimWindowInputResult(){ changeType = SimWindowChangeType.Back };
				Done(inputResult_);
				return;
			}


		}

		/// <summary>
		/// Compares owned and needed counts of the required item. With need 3 and own 5, a yes/no
		/// dialog shows the name and both counts, and Ok jumps to phase 100, which repeats the
		/// `cmdExploreStart` flow. With need 3 and own 2, only a confirm dialog appears and the
		/// buttons are re-armed at once.
		/// </summary>
		void cmdUnlock()
		{
			switch(phase)
			{
			case 0:
				phase = 0;
				bool ok = (SimParamManager.jsonExploreData.needItemOwnNum) >= (SimParamManager.jsonExploreData.needItemNum);

				string text;
				if(ok)
				{
					string confirmText = SimItemUtil.GetItemNum(SimParamManager.jsonExploreData.needItemId, SimParamManager.jsonExploreData.needItemNum);
					text = SysTextData.GetText("explore_lock_dialog_detail", SimItemUtil.GetItemName(SimParamManager.jsonExploreData.needItemId), confirmText
					                           , SimItemUtil.GetItemName(SimParamManager.jsonExploreData.needItemId)
					                           , SimItemUtil.GetItemNum(SimParamManager.jsonExploreData.needItemId, SimParamManager.jsonExploreData.needItemOwnNum));
					WaitSequence(SimSeqMessageDialog.CreateYesNo(text, SysUIPanelId.Dialog));
				}
				else
				{
					
					string confirmText = SimItemUtil.GetItemName(SimParamManager.jsonExploreData.needItemId) + SysTextData.GetText("common_possession", SimItemUtil.GetItemNum(SimParamManager.jsonExploreData.needItemId, SimParamManager.jsonExploreData.needItemNum));
					text = SysTextData.GetText("explore_lock_dialog_detail_error", confirmText, SimItemUtil.GetItemName(SimParamManager.jsonExploreData.needItemId)
					                           , SimItemUtil.GetItemNum(SimParamManager.jsonExploreData.needItemId, SimParamManager.jsonExploreData.needItemOwnNum));
					WaitSequence(SimSeqMessageDialog.CreateConfirm(text, SysUIPanelId.Dialog));
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					Done();
					break;
				}

				phase++;
				break;
			case 1:
				//Ok
				switch((SimSeqMessageDialog.Result)lastRequest.result)
				{
				case SimSeqMessageDialog.Result.Ok:
					//ここからは解除
					phase = 100;
					break;

				default:
					//NG
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					Done();
					break;
				}

				break;

			case 100:
				phase = 100;
				httpRequestStart_ = new SimSeqHttpRequestExploreStart(){ exploreId = exploreId_ };
				WaitSequence(httpRequestStart_);
				phase++;

				break;
			case 101:
				if(!httpRequestStart_.request.isDone)
				{
					return;
				}
				WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("explore_back_home_text", SimParamManager.jsonExploreData.needTime), SysUIPanelId.Dialog));
				phase++;
				break;
			case 102:
				//行って戻ってきてOKきめた
				SimExploreSelectWindow.isUpdate = true;
				inputResult_ = new SimWindowInputResult(){ changeType = SimWindowChangeType.Back };
				Done(inputResult_);
				return;

			}
		}

		/// <summary>
		/// Asks for confirmation, then sends the return request with `isUseCp` set. A nonzero
		/// `resCode` re-arms the buttons so the player can try again. On success the return cost is
		/// deducted locally before leaving with Back.
		/// </summary>
		void cmdBack()
		{
			switch(phase)
			{
			case 0:
				phase = 0;
				WaitSequence(SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("explore_return_detail"), SysUIPanelId.Dialog));
				phase++;
				break;
			case 1:
				//Ok
				switch((SimSeqMessageDialog.Result)lastRequest.result)
				{
				case SimSeqMessageDialog.Result.Ok:
					//ここから撤退実行
					phase = 100;
					break;
				default:
					//NG
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					Done();
					break;
				}
				
				break;
				
			case 100:
				httpRequestReturn_ = new SimSeqHttpRequestExploreReturn(){ exploreId = exploreId_, isUseCp = true };
				WaitSequence(httpRequestReturn_);
				phase++;
				break;
				
			case 101:	
				if(!httpRequestReturn_.request.isDone)
				{
					return;
				}
				//完了.

				if(httpRequestReturn_.resCode != 0)
				{	
					//ダメだったので、または行ってしまったリトライしてくれ.
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					Done();
				}
				else
				{
					//CP消費.
					if(SimParamManager.jsonExploreData.returnItemId == 10000002)
					{
							SimParamManager.jsonHome.userParam.cp-=SimParamManager.jsonExploreData.returnItemNum;
							
							if(SimParamManager.jsonHome.userParam.rainbowGearFree >= SimParamManager.jsonExploreData.returnItemNum)
							{
								SimParamManager.jsonHome.userParam.rainbowGearFree = SimParamManager.jsonHome.userParam.rainbowGearFree - SimParamManager.jsonExploreData.returnItemNum;
							}
							else
							{
								SimParamManager.jsonHome.userParam.rainbowGearPaid = SimParamManager.jsonHome.userParam.rainbowGearPaid - (SimParamManager.jsonExploreData.returnItemNum - SimParamManager.jsonHome.userParam.rainbowGearFree);
								SimParamManager.jsonHome.userParam.rainbowGearFree = 0;
							}

							SimUserParamUtil.ApplyToUI();
						
					}
					SimExploreSelectWindow.isUpdate = true;
					inputResult_ = new SimWindowInputResult(){ changeType = SimWindowChangeType.Back };
					Done(inputResult_);
					return;
				}
				break;
			}
		}

		//リタイア処理
		void cmdRetire()
		{
			// Follows the `cmdBack` flow, but `isUseCp` is false and nothing is deducted locally.
			// Completion is checked through `lastRequest` rather than `httpRequestReturn_`.
			switch(phase)
			{
			case 0:
				phase = 0;
				WaitSequence(SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("explore_retire_detail"), SysUIPanelId.Dialog));
				phase++;
				break;
			case 1:
				//Ok
				switch((SimSeqMessageDialog.Result)lastRequest.result)
				{
				case SimSeqMessageDialog.Result.Ok:
					//ここから撤退実行
					phase = 100;
					break;
				default:
					//NG
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					Done();
					break;
				}
				
				break;
				
			case 100:
				httpRequestReturn_ = new SimSeqHttpRequestExploreReturn(){ exploreId = exploreId_, isUseCp = false };
				WaitSequence(httpRequestReturn_);
				phase++;
				break;
				
			case 101:	
				if(!lastRequest.isDone)
				{
					return;
				}
				//完了.
				
				if(httpRequestReturn_.resCode != 0)
				{	
					//ダメだったので、または行ってしまったリトライしてくれ.
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					Done();
				}
				else
				{
					//リタイアは報酬無し.

					SimExploreSelectWindow.isUpdate = true;
					inputResult_ = new SimWindowInputResult(){ changeType = SimWindowChangeType.Back };
					Done(inputResult_);
					return;
				}
				break;
			}
		}

		void cmdBackTime()
		{
			switch(phase)
			{
			case 0:
				phase = 0;
				WaitSequence(SimSeqMessageDialog.CreateConfirm("モンスター達が戻ってきました", SysUIPanelId.Dialog));
				phase++;
				break;
			case 1:
				//暫定
				inputResult_ = new SimWindowInputResult(){ changeType = SimWindowChangeType.Back };
				Done(inputResult_);
				break;
			}
		}

		#endregion

		#region private
		/// <summary>
		/// Calls must alternate with `removeCallback_`, because C# events keep duplicate
		/// subscriptions and arming twice would run each handler twice per press.
		/// </summary>
		void addCallback_()
		{
			view_.exploreDetail.buttonStart.onPressOn += OnPressStart;
			view_.exploreDetail.buttonLock.onPressOn += OnPressLock;
			view_.exploreDetail.buttonBack.onPressOn += OnPressBack;
			view_.exploreDetail.buttonRetire.onPressOn += OnPresRetire;
			view_.exploreDetail.buttonSelect.onPressOn += OnPressMonsterSelect;
			view_.exploreDetail.buttonReward.onPressOn += OnPressReward;
			view_.exploreDetail.buttonBonus.onPressOn += OnPressBonus;
			view_.buttonBreed.onPressOn += OnPressBreed;

		}

		void removeCallback_()
		{
			view_.exploreDetail.buttonStart.onPressOn -= OnPressStart;
			view_.exploreDetail.buttonLock.onPressOn -= OnPressLock;
			view_.exploreDetail.buttonBack.onPressOn -= OnPressBack;
			view_.exploreDetail.buttonRetire.onPressOn -= OnPresRetire;
			view_.exploreDetail.buttonSelect.onPressOn -= OnPressMonsterSelect;
			view_.exploreDetail.buttonReward.onPressOn -= OnPressReward;
			view_.exploreDetail.buttonBonus.onPressOn -= OnPressBonus;
			view_.buttonBreed.onPressOn -= OnPressBreed;
		}

		/// <summary>
		/// Disarming first stops a second press from starting another command while this command's
		/// dialogs and requests run.
		/// </summary>
		void OnPressStart(int buttonNo)
		{
			removeCallback_();
			SimUIManager.EndAcceptButtonPress();
			SelfCommand(cmdExploreStart);
		}
		
		void OnPressLock(int buttonNo)
		{
			removeCallback_();
			SimUIManager.EndAcceptButtonPress();
			SelfCommand(cmdUnlock);
		}

		void OnPressBack(int buttonNo)
		{
			removeCallback_();
			SimUIManager.EndAcceptButtonPress();
			SelfCommand(cmdBack);
		}

		void OnPresRetire(int buttonNo)
		{
			removeCallback_();
			SimUIManager.EndAcceptButtonPress();
			SelfCommand(cmdRetire);
		}

		/// <summary>
		/// Opens `SimExploreDialogWindow` with the arrays saved from the info response.
		/// </summary>
		void OnPressReward(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult() { changeType = SimWindowChangeType.Open, nextWindow = new SimExploreDialogWindow(rewardDatas_) };
		}

		void OnPressBonus(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult() { changeType = SimWindowChangeType.Open, nextWindow = new SimExploreDialogWindow(bonusDatas_) };
		}

		void OnPressSoloDisable(int buttonNo)
		{
			WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("quest_limit_multi"), SysUIPanelId.Dialog));
		}

		void OnPressMonsterSelect(int buttonNo)
		{
			//仮
			inputResult_ = new SimWindowInputResult(){ changeType = SimWindowChangeType.Next, nextWindow = new SimExploreBreedSelectWindow(exploreId_) };
		}
		
		void OnPressBreed(int buttonNo)
		{
			//NextからTopへ変更（仕様べール通り）
			inputResult_ = new SimWindowInputResult(){ changeType = SimWindowChangeType.Top, nextWindow = new SimBreedTopWindow(SimParamManager.jsonPlayerData.userId, true, true, false, true, true) };
		}

		//探索タイム
		void ExploreBackTime()
		{
			// Fires once the entry is marked exploring and its `returnTime` is zero or below. It
			// fires only while no result is pending, so a chosen result is not replaced.
			if(SimParamManager.jsonExploreData.isExploring && (SimParamManager.jsonExploreData.returnTime <= 0)
					&& inputResult_ == null)
			{
				SelfCommand(cmdBackTime);
			}
		}

		#endregion
	}
}
