/*
 * Runs the orb slot growth screen as a phase-driven state machine: cmdCreate builds SimOrbSlotView
 * and copies the required gold into the static orbSlotParam, and cmdInput is polled with the
 * current phase, waiting for button callbacks, a confirm dialog, the grow HTTP request, an
 * optional paid retry and a refreshed equipment fetch. Button handlers only set fields
 * (inputResult_, cmdDialogRequest_, retry_), and the next cmdInput pass reads those fields to pick
 * a branch. A successful grow hands off to SimOrbSlotAnimWindow. A declined or failed result goes
 * through BackSetup, which rebuilds gearData_ and orbSlotParam from SimParamManager before input
 * is re-armed.
 */
using UnityEngine;

using DRAROTEC;

namespace Simulation
{
    // -------------------------------------
    // Windowクラス(雛形)
    // -------------------------------------
    public class SimOrbSlotWindow : SimWindowBase
    {
		/// <summary>
		/// Shared with SimUIOrbSlotMaterial, which reads selectCount and materialGear from it, so
		/// it is replaced with a fresh instance on initialize and in BackSetup rather than edited
		/// field by field.
		/// </summary>
		public static SimOrbSlotParame orbSlotParam { get; set; }

		public class SimOrbSlotParame
		{
			public SimJsonGearData[] materialGear;
			public int needGold;
			public float getSuccess;
			public int selectCount;

		}

		/// <summary>
		/// Created in OnInitialize; every callback and dialog access below assumes it is non-null.
		/// </summary>
		private SimOrbSlotView view_ = null;

		private SimWindowInputResult	inputResult_ = null;
		private SysCommandRequest		cmdRequest_ = null;
		private SysCommandRequest       cmdDialogRequest_ = null;

		private SimJsonGearData gearData_;
		/// <summary>
		/// Non-null while a grow result is pending; phases 0, 1 and 500 test it to decide whether a
		/// result still has to be handled.
		/// </summary>
		private SimSeqHttpRequestOrbSlotGrow orbGrowRequest_ = null;
		private SimSeqHttpRequestGetEquipData equipData_ = null;
		private bool isBookmark_ = false;
		private bool isBaseChange_ = true;

		private bool isStrength_ = true;
		private int  slotNum_ = 0;

		private const int MATERIAL_MAX = 10;
		private const int GROW_RETRY = 1;
		private const int GROW_CANCEL = -1;
		/// <summary>
		/// 0 means no retry choice yet, GROW_RETRY (1) means the OK button was pressed, GROW_CANCEL
		/// (-1) means the no button was pressed or the retry request failed.
		/// </summary>
		private int retry_ = 0;

		/// <summary>
		/// Remembers the rainbow cost of the retry being sent, so phase 403 can deduct it once the
		/// server accepts.
		/// </summary>
		private int retryRainbow_ = 0;

		public SimOrbSlotWindow( SimJsonGearData gearData, int slotNum,bool isStrength ,bool isBookmark = false ,bool isChange = true )
		{
			gearData_ = gearData;
			slotNum_ 		= slotNum;
			isBookmark_ 	= isBookmark;
			isBaseChange_ 	= isChange;
			isStrength_		= isStrength;
		}

        // -------------------------------------
        public override SimViewBase OnInitialize()
        {
			menuTitle	= SysTextData.GetText( "equip_slot_grow" );

			// Reset to 0 so ItemUpDate in phase 102 is skipped and both grow requests send type 0
			// unless something else changes it.
			SimParamManager.shortTimeType = 0;

			var param = new SimOrbSlotParame();
			param.getSuccess 	= 0.0f;
			// Ten slots; requestOrbSlotGrow skips null entries, so unused slots are harmless.
			param.materialGear 	= new SimJsonGearData[MATERIAL_MAX];
			param.needGold 		= 0;
			param.selectCount 	= 0;
			orbSlotParam = param;

			view_ = new SimOrbSlotView(gearData_,slotNum_,isBaseChange_);

			orbGrowRequest_ = null;

			retry_ = 0;
			retryRainbow_ = 0;

			// ここで制御用View作成.
			return view_;
        }

        // -------------------------------------
        public override void cmdCreate()
        {
            switch (phase)
            {
                // Phase 1 runs only after the view's own cmdCreate has finished, so orbStrength
                // and orbMaterial are populated before they are read.
                case 0:
				{
					//viewを入れ替えるので古いのが消えるまで待つ.
					WaitCommand(view_, view_.cmdCreate);
					phase++;
					break;
				}
                case 1:
                {
                    view_.orbStrength.SetupSuccess(gearData_,slotNum_,isStrength_);
					// The gold cost is computed by the material UI's Setup; copying it here lets
					// requestOrbSlotGrow deduct it without reaching into the view.
					orbSlotParam.needGold = view_.orbMaterial.needGold;

                    Done();
                    break;
				}
            }
        }

        // -------------------------------------
        public override void cmdInput()
        {
            switch (phase)
			{
				// 初期化して入力待ちへ.
				case 0:
					// Phases are set explicitly inside each case because goto jumps between cases
					// do not update phase, and the next poll must resume where the jump landed.
					phase = 0;
					inputResult_ = null;
					cmdRequest_ = null;
					cmdDialogRequest_ = null;

					// 強化結果が残っている場合は戻るへ.
					if (orbGrowRequest_ != null && (orbGrowRequest_.jsonResult.isSuccess || (retry_ == GROW_RETRY && !orbGrowRequest_.jsonResult.isSuccess)))
					{
						// A held result that succeeded, or that failed after a retry was chosen,
						// is finished here, so the screen is rebuilt through case 500 instead of
						// re-arming input.
						goto case 500;
					}

					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					phase++;
					break;

				// 入力待ち.
				case 1:

					//返ってきた場合、分岐へ.
					if (orbGrowRequest_ != null && retry_ == 0)
					{
						// 失敗時はリトライ確認へ.
						if (!orbGrowRequest_.jsonResult.isSuccess)
						{
							// A first failure (retry_ still 0) opens the retry dialog; a success
							// is dropped here and input continues normally.
							goto case 400;
						}
						orbGrowRequest_ = null;
					}

					// 確認ダイアログ待ち.
					if (cmdDialogRequest_ != null)
					{
						goto case 300;
					}

					//戻るを押された.
					if (inputResult_ == null)
					{
						// Falls back to the UI manager's global result; when neither source has a
						// result, the phase stays 1 and is polled again.
						inputResult_ = SimUIManager.inputResult;
						if (inputResult_ == null) break;
					}

					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					Done(inputResult_);
					break;

				// 強化リクエスト待ち.
				case 100:
					phase = 100;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					// Callbacks are removed first so no button press can change inputResult_ or
					// retry_ while the request is in flight.
					WaitRequest(cmdRequest_);
					phase++;
					break;

				// 強化リクエスト後の処理.
				case 101:
					// Also reached from phase 403 after a retry, where cmdRequest_ holds the retry
					// request set in requestOrbSlotGrow.
					inputResult_ = cmdRequest_.result as SimWindowInputResult;

					var req = orbGrowRequest_.request;
					if ((req.isDone) && (orbGrowRequest_.resCode == 0))
					{
						// 強化後の装備データを取得.
						equipData_ = new SimSeqHttpRequestGetEquipData();
						goto case 102;
					}
					else if ((req.isDone) && (orbGrowRequest_.resCode != 0))
					{
						// 該当でないエラー
						goto case 0;
					}
					else {
						// Request not done: the window closes only if the command produced an
						// input result; otherwise this phase is polled again.
						if (inputResult_ != null) Done(inputResult_);
					}
					break;

				// 強化後の装備データ受信待ち.
				case 102:
					phase = 102;
					// Polled every frame until the refreshed equipment list arrives; it replaces
					// the global list that BackSetup later searches.
					if (equipData_.request.isDone)
					{
						SimParamManager.jsonEquipDatas = equipData_.jsonResult;
						equipData_ = null;

						if (orbGrowRequest_.jsonResult.isSuccess)
						{
							// gearData_.orb is zero-based by slotNum_, while the server was sent
							// slotNum_ + 1.
							gearData_.orb[slotNum_].slotLevel++;
						}

						if (SimParamManager.shortTimeType != 0)
						{
							ItemUpDate();
						}

						inputResult_ = new SimWindowInputResult();
						inputResult_.changeType = SimWindowChangeType.Next;
						// The animation window receives the success flag so it can show the
						// outcome; this window is done after this point.
						inputResult_.nextWindow = new SimOrbSlotAnimWindow(gearData_, slotNum_,
							orbGrowRequest_.jsonResult.isSuccess,isStrength_);

						Done(inputResult_);
					}
					break;

				// 入力結果で終了.
				case 200:
					phase = 200;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					if (inputResult_ != null) Done(inputResult_);
					break;

				// 強化確認ダイアログ.
				case 300:
					phase = 300;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest(cmdDialogRequest_);
					phase++;
					break;

				// 強化確認ダイアログ返信待ち.
				case 301:
					// Result 2 sends the grow request, 1 cancels back to case 0, and any other
					// value (dialog still open) leaves phase 301 to be polled again.
					int result = (int)cmdDialogRequest_.result;
					if (result == 2)
					{
						//強化リクエスト送信.
						requestOrbSlotGrow( isRetry: false, type: SimParamManager.shortTimeType );
						goto case 100;
					}

					if (result == 1)
					{
						//強化をキャンセル.
						goto case 0;
					}

					break;

				// リトライ確認内容.
				case 400:
					phase = 400;
					// Both counters are cleared so phase 401 waits for a fresh press of the retry
					// or no button.
					retry_ = 0;
					retryRainbow_ = 0;

					// リトライダイアログ表示処理.
					SysUIUtil.PlayForward(view_.retryDialog.dialogAnim, string.Empty);

					view_.retryDialog.needRainbowLabel.text = SimParamManager.jsonHome.userParam.cp.ToString();
					// The server rate is divided by ten for display, so a retryRate of 255 is
					// shown as 25.5 through the "#0.0" format.
					float rate = ((float)orbGrowRequest_.jsonResult.retryRate / 10.0f);

					view_.retryDialog.textlabel.text = SetRetryText(orbGrowRequest_.jsonResult.rainbowNum,rate);

					view_.retryDialog.gameObject.SetActive(true);

					if (orbGrowRequest_.jsonResult.rainbowNum > SimParamManager.jsonHome.userParam.cp)
					{
						// The OK button is disabled when the retry cost exceeds the rainbow count
						// held; only the no button can then finish the dialog.
						view_.retryDialog.OkButton.isEnable = false;
					}

					phase++;
					break;

				// リトライコールバック待ち.
				// リトライを使用する、使用しない
				case 401:
					//ダイアログの処理が終わるまで.
					if (view_.retryDialog.dialogAnim.isPlaying)
					{
						break;
					}

					// retry_ is set by OnPressRetry or OnPressNo, which stay subscribed from case
					// 0 until this point.
					if (retry_ != 0)
					{
						removeCallback_();
						SimUIManager.EndAcceptButtonPress();

						//リトライダイアログ(非表示処理)
						SysUIUtil.PlayReverse(view_.retryDialog.dialogAnim, string.Empty);
						phase++;
					}
					break;

				// リトライありなしの処理.
				case 402:
					//ダイアログの処理が終わるまで.
					if (view_.retryDialog.dialogAnim.isPlaying)
					{
						break;
					}
					// Phase 403 can also jump here after a failed retry request; the dialog is
					// then already closed and the animation check passes at once.
					view_.retryDialog.gameObject.SetActive(false);

					if (retry_ == GROW_RETRY)
					{
						// リトライする.
						retryRainbow_ = orbGrowRequest_.jsonResult.rainbowNum;

						// A retry request carries no material ids and no gold deduction; see
						// requestOrbSlotGrow.
						requestOrbSlotGrow( isRetry: true, type: SimParamManager.shortTimeType );
						phase++;
						break;
					}

					if (retry_ == GROW_CANCEL)
					{
						// リトライしない.
						orbGrowRequest_ = null;

						// Declining drops the failed result so case 500 rebuilds the screen from
						// the current data.
						goto case 500;
					}

					break;

				// リトライ受信確認.
				case 403:
					var request = orbGrowRequest_.request;

					// 成功時
					if ((request.isDone) && (orbGrowRequest_.resCode == 0))
					{
						//リトライに使用したレインボーストーンを反映.
						SimParamManager.jsonHome.userParam.cp -= retryRainbow_;
						if (SimParamManager.jsonHome.userParam.rainbowGearFree >= retryRainbow_)
						{
							SimParamManager.jsonHome.userParam.rainbowGearFree -= retryRainbow_;
						}
						else
						{
							SimParamManager.jsonHome.userParam.rainbowGearPaid  -= (retryRainbow_ - SimParamManager.jsonHome.userParam.rainbowGearFree);
							SimParamManager.jsonHome.userParam.rainbowGearFree = 0;
						}
						SimUserParamUtil.ApplyToUI();

						// A successful retry reuses the normal post-request path to fetch
						// equipment and open the result animation.
						goto case 101;
					}
					else if ((request.isDone) && (orbGrowRequest_.resCode != 0))
					{
						// 該当でないエラー
						retry_ = GROW_CANCEL;
						goto case 402;
					}
					break;

				// 戻るへの遷移.
				case 500:
					phase = 500;
					retry_ = 0;
					orbGrowRequest_ = null;

					// BackSetup needs the equipment list to be current, since it looks gearData_
					// up again by uniqueId.
					BackSetup();

					// The window closes with Back, or with Bookmark when opened from a bookmark,
					// only when the view's CheckOrbLevelUp returns false; either way, execution
					// continues into case 0, which clears the request fields and re-arms the
					// buttons.
					if (!view_.CheckOrbLevelUp())
					{
						if (isBookmark_)
						{
							inputResult_ = new SimWindowInputResult();
							inputResult_.changeType = SimWindowChangeType.Bookmark;
						}
						else
						{
							inputResult_ = new SimWindowInputResult();
							inputResult_.changeType = SimWindowChangeType.Back;
						}

						Done(inputResult_);
					}

					goto case 0;
			}
        }

        // -------------------------------------
        public override void cmdShow()
        {
			// args[0] carries the change type as a boxed int, so it is cast to int before
			// converting to the enum.
			var changeType = (SimWindowChangeType)(int)base.args[0];

			if (changeType == SimWindowChangeType.Back)
			{
				// Only a Back return redraws with gearData_, which BackSetup or the material
				// selection may have changed.
				view_.UpdateView(gearData_);
			}

			//TIPS表示
			SimUIManager.ticker.Setup(10120);

            // 親クラスコマンドの呼び出し.
            SelfCommand(base.cmdShow, base.args[0]);

            Done();
        }

		/// <summary>
		/// Only material button and icon index 0 are wired, matching the single material slot that
		/// SimUIOrbSlotMaterial shows; removeCallback_ must undo exactly this set.
		/// </summary>
		private void addCallback_()
		{
			view_.strengthButton.startButton.onPressOn += OnPressStart;
			view_.strengthButton.changeButton.onPressOn += OnPressChange;

			this.view_.strengthButton.shortOneButton.onPressOn += OnPressShort;
			this.view_.strengthButton.shortTwoButton.onPressOn += OnPressShort;

			view_.retryDialog.OkButton.onPressOn += OnPressRetry;
			view_.retryDialog.noButton.onPressOn += OnPressNo;

			view_.orbMaterial.materialButton[0].buttonNo = 0;
			view_.orbMaterial.materialButton[0].onPressOn += OnPressMaterialSelect;
			view_.orbMaterial.materialGearIcon[0].button.buttonNo = 0;
			view_.orbMaterial.materialGearIcon[0].button.onPressOn += OnPressMaterialSelect;
		}

		private void removeCallback_()
		{
			view_.strengthButton.startButton.onPressOn -= OnPressStart;
			view_.strengthButton.changeButton.onPressOn -= OnPressChange;

			this.view_.strengthButton.shortOneButton.onPressOn -= OnPressShort;
			this.view_.strengthButton.shortTwoButton.onPressOn -= OnPressShort;

			view_.retryDialog.OkButton.onPressOn -= OnPressRetry;
			view_.retryDialog.noButton.onPressOn -= OnPressNo;

			view_.orbMaterial.materialButton[0].onPressOn -= OnPressMaterialSelect;
			view_.orbMaterial.materialGearIcon[0].button.onPressOn -= OnPressMaterialSelect;

		}

		private void OnPressStart( int buttonNo )
		{
			var strGear = SysTextData.GetText("equip_strength");
			if (!isStrength_)
			{
				strGear = SysTextData.GetText("equip_extension");
			}

			// Stores the dialog request only; phase 1 notices it on its next poll and moves to
			// phase 300.
			cmdDialogRequest_ = SimSeqMessageDialog.CreateYesNo(
				SysTextData.GetText("equip_dialog_check_success", 
				strGear, orbSlotParam.getSuccess.ToString("#0.0")), 
				SysUIPanelId.Dialog).request;
		}

		private void OnPressChange( int buttonNo )
		{
			inputResult_ = new SimWindowInputResult {
				changeType = SimWindowChangeType.Back
			};
		}

		private void OnPressRetry( int buttonNo )
		{
			retry_ = GROW_RETRY;
		}

		private void OnPressNo( int buttonNo )
		{
			retry_ = GROW_CANCEL;
		}

		// ベース強化素材のオーブを選択.
		private void OnPressMaterialSelect( int buttonNo )
		{
			inputResult_ = new SimWindowInputResult {
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimOrbSlotMaterialSelectWindow(gearData_,isStrength_, slotNum_)
			};
		}

		private void OnPressShort( int buttonNo )
		{
		}

		// 強化
		private void requestOrbSlotGrow( bool isRetry, int type = 0 )
		{
			orbGrowRequest_ = null;

			// Built as a comma-terminated list of material uniqueIds, for example "12,34,", and
			// left empty on retry.
			string matoliaId = string.Empty;

			//リトライの場合は、素材情報を送らない.
			if (!isRetry )
			{
				retry_ = 0;

				//強化素材を元に、targetを作る.
				foreach (SimJsonGearData md in orbSlotParam.materialGear)
				{
					if (md == null) continue;

					matoliaId += (md.uniqueId + ",");
				}

				//ゴールドの消費.
				SimParamManager.jsonHome.userParam.gold -= orbSlotParam.needGold;
				SimUserParamUtil.ApplyToUI();

			}
			//オーブ強化リクエスト.
			orbGrowRequest_ = new SimSeqHttpRequestOrbSlotGrow {
				uniqueId = gearData_.uniqueId,
				slotNum = slotNum_ + 1,
				target = matoliaId,
				isRetry = isRetry,
				type = type
			};

			// cmdRequest_ is what phase 100 waits on and what phase 101 reads its result from.
			cmdRequest_ = orbGrowRequest_.request;
		}

		private SimJsonOrbData GetOrbData(long uniqueId)
		{
			foreach ( var data in SimParamManager.jsonEquipDatas.orb)
			{
				if (data.uniqueId == uniqueId)
				{
					return data;
				}
			}
			return null;
		}


		private void ItemUpDate()
		{
		}

		//オーブ強化戻ったあとのシーン移行処理.
		private void OrbBackScene()
		{
			
		}

		//データの再セットアップ.
		private void BackSetup()
		{
// Takes the gear again from the refreshed global list, so the view and the detail window both see
// the post-grow data.
var guid = gearData_.uniqueId;
gearData_ = SimParamManager.jsonEquipDatas.gear.Find(p => p.uniqueId == guid);
SimOrbSlotStrGearDetailWindow.originalGearData = gearData_;

//強化パラメータのリセット.
var param = new SimOrbSlotParame();
param.getSuccess = 0.0f;
param.materialGear = new SimJsonGearData[MATERIAL_MAX];
param.needGold = 0;
param.selectCount = 0;
orbSlotParam = param;

// isStrength_ follows what the view reports after the redraw, so the labels and requests afterward
// may switch between strength and extension.
isStrength_ = view_.UpdateView(gearData_);
		}

		//リトライ処理部分にくっつけるダイアログのテキスト設定.
		private string SetRetryText(int rainbowNum,float rate)
		{
			// Fills the retry message with the action label, the rainbow cost, the current success
			// rate and the retry rate, each formatted to one decimal.
			var strGear = SysTextData.GetText("equip_strength");
			if (!isStrength_)
			{
				strGear = SysTextData.GetText("equip_extension");
			}

			return SysTextData.GetText("equip_dialog_check_retry", strGear, rainbowNum.ToString(), orbSlotParam.getSuccess.ToString("#0.0"), rate.ToString("#0.0"));
		}
	}
}
