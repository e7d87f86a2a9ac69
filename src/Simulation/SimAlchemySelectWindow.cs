/*
 * Shows the entries of one alchemy lineup and turns presses on them into window changes or a
 * trade-count reset. OnInitialize builds the view from the lineup index and tab type, and
 * cmdCreate waits for that view. cmdInput then runs a loop: it subscribes button handlers, polls
 * until a handler records a press or the UI manager reports a result, then unsubscribes and acts
 * on it. The handlers only store the press kind and button index in buttonPress_ and buttonNo_,
 * which cmdInput reads afterwards. A reset runs cmdReset as a sub-command, which asks for
 * confirmation, sends a server request, and then updates the local count and the list.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
public class SimAlchemySelectWindow : SimWindowBase {
	enum ButtonPress {
		None,
		NextScene,
		Detail,
		Hunter,
		Reset
	}
	
	//==========================================================================
	// 変数
	//==========================================================================
	SimAlchemySelectView view_;
	/// <summary>
	/// Set either from SimUIManager.inputResult while polling or from a finished sub-command's
	/// result; any non-null value ends cmdInput with it.
	/// </summary>
	SimWindowInputResult inputResult_;
	ButtonPress buttonPress_;
	/// <summary>
	/// Index of the pressed entry in view_.lineupData[lineupIndex_].itemData; zero until a handler
	/// sets it.
	/// </summary>
	int buttonNo_;
	int overLimit_;
	int lineupIndex_;
	int selectTabType_;

	/// <summary>
	/// Kept across the phases of cmdReset so phase 3 can poll the request that phase 2 started.
	/// </summary>
	SimSeqHttpRequestAlchemyResetTradeCount requestReset_;

	//==========================================================================
	// 構築 / 破棄
	//==========================================================================
	public SimAlchemySelectWindow(int lineupIndex, int selectTabType) {
		lineupIndex_	= lineupIndex;
		selectTabType_	= selectTabType;
	}

	//==========================================================================
	// ステート
	//==========================================================================
	public override SimViewBase OnInitialize() {
		menuTitle = SysTextData.GetText("title_alchemy_select");
		view_ = new SimAlchemySelectView(lineupIndex_, selectTabType_);
		return view_;
	}

	public override void cmdCreate() {
		switch(phase) {
		case 0:	// ビュー作
			phase++;
			break;
		case 1:
			WaitCommand(view_, view_.cmdCreate);
			phase++;
			break;
		case 2:	// 終了
			Done();
			break;
		}
	}
	
	public override void cmdInput() {
		switch (phase) {
		case 0: // 入力アドオン追加＆押下待ち
			phase = 0;
			inputResult_ = null;
			addCallback_();
			SimUIManager.BeginAcceptButtonPress(); // ボタン押下受付開始
			// Places the scroll panel one level above the view's panel; because this runs on every
			// re-arm, it also undoes the -100 depth that the Orb and Soul branches set before
			// opening their dialogs.
			view_.scrollView.scrollView.panel.depth = SysUIPanelManager.GetPanel(view_.panelId).panel.depth + 1;
			phase++;
			break;
		case 1: // 入力
			// Only the first non-null result is kept, so a later poll cannot overwrite it.
			if (inputResult_ == null) {
				inputResult_ = SimUIManager.inputResult;
			}
			
			// 結果待ち状態で入力結果もなければ終了できない
			if (buttonPress_ == ButtonPress.None && inputResult_ == null) {
				break;
			}
			
			removeCallback_();
			SimUIManager.EndAcceptButtonPress(); // ボタン押下受付終了
			
			if (inputResult_ != null) {
				// 入力アドオンから遷移指示が来た場合
				Done(inputResult_);
				break;
			} else {
				switch (buttonPress_) {
				case ButtonPress.None:
				default:
					break;
				case ButtonPress.NextScene:
					Done(new SimWindowInputResult(){nextWindow=new SimAlchemyWindow(view_.lineupData[lineupIndex_],buttonNo_),changeType=SimWindowChangeType.Next});
					break;
				case ButtonPress.Detail:
					// Chooses the detail screen by the item type of the pressed entry's itemuId:
					// gears get a full detail window, orbs and souls an overlay dialog, and plain
					// items a dialog sequence that this window waits on.
					switch(SimItemUtil.GetItemType(view_.lineupData[lineupIndex_].itemData[buttonNo_].itemuId)) {
						case SimItemType.Gear:
						Done(new SimWindowInputResult(){nextWindow=
								new SimGearDetailWindow(SimGearLevelUtil.CreateGearData(view_.lineupData[lineupIndex_].itemData[buttonNo_].itemuId),-1,-1,0,false),changeType=SimWindowChangeType.Next});
						break;
					case SimItemType.Orb:
						// Pushes the list behind the dialog that opens on top of this window.
						view_.scrollView.scrollView.panel.depth = -100;
						Done(new SimWindowInputResult(){
							nextWindow=		new SimOrbProfileDialogWindow(view_.lineupData[lineupIndex_].itemData[buttonNo_].itemuId, 1),
							changeType=		SimWindowChangeType.Open});
						break;
					case SimItemType.Soul:
						view_.scrollView.scrollView.panel.depth = -100;
						Done(new SimWindowInputResult(){changeType=SimWindowChangeType.Open,nextWindow=new SimSoulProfileDialogWindow(view_.lineupData[lineupIndex_].itemData[buttonNo_].itemuId)});
						break;
					case SimItemType.Item:
						WaitSequence(new SimItemDetailDialog(view_.lineupData[lineupIndex_].itemData[buttonNo_].itemuId,1,SysUIPanelId.Dialog));
						break;
					}
					break;
				case ButtonPress.Hunter:
					break;
				case ButtonPress.Reset:
					SelfCommand(cmdReset,buttonNo_);
					break;
				}
			}
			// Advances to phase 2 on every handled path, so the result of any sub-command or
			// sequence is checked before input is re-armed.
			phase++;
			break;
		case 2: // 一処理完了
			// Anything that is not a SimWindowInputResult, including having no request at all,
			// sends control back to phase 0 to subscribe and wait again.
			inputResult_ = lastRequest == null ? null : lastRequest.result as SimWindowInputResult;
			if (inputResult_ != null) {
				Done(inputResult_);
			} else {
				phase = 0;
			}
			break;
		}
	}

	public override void cmdShow() {
		SimWindowChangeType changeType = (SimWindowChangeType)(int)args[0];
		// When coming back while an evolution parameter is still set, clears it and rebuilds the
		// list before the base show runs.
		if (changeType == SimWindowChangeType.Back && SimParamManager.evolutionParameter != null) {
			SimParamManager.evolutionParameter = null;
			WaitCommand(view_, view_.CreateAlchemyScroll);
		}
		SimUIManager.ticker.Setup(10077); // チケットヘッダ
		SelfCommand(base.cmdShow, args[0]);
		Done();
	}

	// リセットを行う
	private void cmdReset(){
		switch(phase){
		case 0: // 確認ダイアログ
			// Current count of item 20000008, used for the before and after figures in the
			// confirmation text; for example, a resetUseCount of 3 with 10 held gives the
			// arguments 3, 10 and 7.
			int haveNum = SimItemUtil.GetItemNumber(20000008);
			WaitSequence(SimSeqMessageDialog.CreateYesNo(
				SysTextData.GetText("common_confirm"),
				SysTextData.GetText("alchemy_reset_detail",new object[]{view_.lineupData[lineupIndex_].itemData[buttonNo_].resetUseCount.ToString(),haveNum.ToString(),(haveNum - view_.lineupData[lineupIndex_].itemData[buttonNo_].resetUseCount).ToString()}),
				SysUIPanelId.Dialog));
			phase++;
			break;
		case 1: // 結果待ち
			SimSeqMessageDialog.Result result = (SimSeqMessageDialog.Result)lastRequest.result;
			if(result== SimSeqMessageDialog.Result.No){
				// 何もしないでもどる
				Done();
				return;
			}
			phase++;
			break;
		case 2: // ネットワーク開始
			requestReset_ = new SimSeqHttpRequestAlchemyResetTradeCount();
			requestReset_.alchemyId = view_.lineupData[lineupIndex_].itemData[buttonNo_].alchemyId;
			phase++;
			break;
		case 3://ネットワーク待ち
			// Polled on each call until the request finishes; on failure the local data is left
			// untouched and control goes straight to the closing message in phase 4.
			if(requestReset_.request.isDone){
				if(!requestReset_.isFail){
					// 残り交換回数更新
					view_.lineupData[lineupIndex_].itemData[buttonNo_].exchange= requestReset_.jsonResult.restRestTrade;
					// ローカル所持数更新
					foreach(SimJsonItemData data in SimParamManager.jsonItemGet.items){
						if(data.id==20000008){
							// Deducts the reset cost from the first matching entry in the shared
							// item list that the top window built; only that entry changes.
							data.num-=view_.lineupData[lineupIndex_].itemData[buttonNo_].resetUseCount;
							break;
						}
					}

					// 再描画
					WaitCommand(view_, view_.CreateAlchemyScroll); // リスト部置換
					phase++;
				}else{
					phase = 4;
				}
			}
			break;
		case 4: // 確認ダイアログ
			WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("alchemy_reset_end"), SysUIPanelId.Dialog));
			phase++;
			break;
		case 5: // 終了
			Done();
			break;
		}
	}

	/// <summary>
	/// Refreshes the medal exchange banner info on every frame once the view has one.
	/// </summary>
	public override void Update () {
		if (view_ != null) {
			if (view_.medalExchange != null) {
				view_.medalExchange.SetBannerInfo(SimParamManager.jsonGachaLineup);
			}
		}
	}

	//==========================================================================
	// 関数
	//==========================================================================
	void addCallback_() {
		// Clears any press left over from the previous round before subscribing, so phase 1 waits
		// for a fresh press.
		buttonPress_ = ButtonPress.None;
		buttonNo_ = 0;

		// Each list subscribed here is unsubscribed in removeCallback_; the two must stay paired
		// because this method runs again every time input is re-armed.
		foreach (SimUIButton button in view_.buttons) {
			button.onClick += OnPressPurchase;
		}
		foreach (SimUIButton button in view_.resetButtons) {
			button.onClick += OnPressReset;
		}
		foreach (SimUIButton button in view_.iconButtons) {
			button.onClick += OnPressDetail;
		}
		foreach (SimUIButton button in view_.setButtons) {
			button.onClick += OnPressHunterDetal;
		}
	}

	void removeCallback_() {
		foreach (SimUIButton button in view_.buttons) {
			button.onClick -= OnPressPurchase;
		}
		foreach (SimUIButton button in view_.resetButtons) {
			button.onClick -= OnPressReset;
		}
		foreach (SimUIButton button in view_.iconButtons) {
			button.onClick -= OnPressDetail;
		}
		foreach (SimUIButton button in view_.setButtons) {
			button.onClick -= OnPressHunterDetal;
		}
	}

	void OnPressPurchase(int buttonNo) {
		buttonPress_ = ButtonPress.NextScene;
		buttonNo_ = buttonNo;
	}

	void OnPressReset(int buttonNo) {
		buttonPress_ = ButtonPress.Reset;
		buttonNo_ = buttonNo;
	}
	
	void OnPressDetail(int buttonNo) {
		buttonPress_ = ButtonPress.Detail;
		buttonNo_ = buttonNo;
	}
	
	void OnPressHunterDetal(int buttonNo) {
		// Records only the index; buttonPress_ is left as it is, so this press alone does not end
		// the wait in cmdInput.
		buttonNo_ = buttonNo;
	}


}
}
