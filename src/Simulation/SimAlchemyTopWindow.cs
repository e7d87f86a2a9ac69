/*
 * Runs the alchemy top screen: it fetches lineup and equipment data, builds SimAlchemyTopView and
 * routes its button presses. cmdCreate fetches the gacha lineup and then the equipment data,
 * retrying each with a new request whenever it fails, and stores both in SimParamManager. It then
 * derives the shared item counts and a trade-gear table, and creates the view. cmdInput subscribes
 * handlers and waits for a press or a UI result, then switches tabs, moves to another screen or
 * opens SimAlchemySelectWindow for the pressed lineup. cmdRelease clears the shared item counts
 * set up in cmdCreate.
 */
using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
public class SimAlchemyTopWindow : SimWindowBase
{
	//==========================================================================
	// 定数
	//==========================================================================
	enum ButtonPress
	{
		None,
		Tab,
		Select,
		SceneMove,
	}
		
	//==========================================================================
	// 変数
	//==========================================================================
	SimSeqHttpRequestGachaLineup gachaLineupRequest_;
	/// <summary>
	/// Replaced with a fresh request whenever the previous one fails.
	/// </summary>
	SimSeqHttpRequestGetEquipData equipData_;

	SimAlchemyTopView view_;
	SimWindowInputResult inputResult_;
	ButtonPress buttonPress_;
	int buttonNo_;
	int overLimit_;
	int defaultTab_;
	/// <summary>
	/// Button number used for the item-list button, kept distinct from the values 0, 1 and 2 that
	/// cmdSceneChange also accepts.
	/// </summary>
	const int MOVE_SCENE_ITEM_LIST = 10;

	/// <summary>
	/// Maps trade IDs to gear data; filled by setupGearDatas_ from the lineup's trade entries.
	/// </summary>
	Dictionary<int, SimJsonGearData> gearDatas_ = new Dictionary<int, SimJsonGearData>();

	//==========================================================================
	// 構築 / 破棄
	//==========================================================================
	public SimAlchemyTopWindow (int defaultTab = 2)
	{
		defaultTab_ = defaultTab;
	}
	
	//==========================================================================
	// ステート
	//==========================================================================
	public override SimViewBase OnInitialize ()
	{
		menuTitle	= SysTextData.GetText ("title_alchemy");
		bgType = SimBGType.BgAlchemy;
		view_		= new SimAlchemyTopView (defaultTab_);

		// リクエスト
		gachaLineupRequest_		= new SimSeqHttpRequestGachaLineup();

		return view_;
	}
	
	public override void cmdCreate ()
	{
		switch (phase) {
		case 0:	// ネットワーク待ち
			// Polled on each call until the lineup request finishes; a failure starts a new
			// request and stays in this phase.
			if (gachaLineupRequest_.request.isDone) {
				if (gachaLineupRequest_.isSuccess) {
					SimParamManager.jsonGachaLineup = gachaLineupRequest_.jsonResult;
					gachaLineupRequest_ = null;
				} else if (gachaLineupRequest_.isFail) {
					// 通信失敗
					gachaLineupRequest_ = new SimSeqHttpRequestGachaLineup();
					break;
				}
				
				// 装備データ取得
				equipData_ = new SimSeqHttpRequestGetEquipData();
				phase++;
			}
			break;
		case 1:	// 装備データ待ち
			// Same retry-on-failure loop for the equipment data; phase 2 is reached only after a
			// success.
			if(equipData_.request.isDone){
				if (equipData_.isFail) {
					// 通信失敗
					equipData_ = new SimSeqHttpRequestGetEquipData();
				} else {
					SimParamManager.jsonEquipDatas = equipData_.jsonResult;
					phase++;
				}
			}
			break;
		case 2:	// ビュー作
			// アイテム所持数に使用する
			SimParamManager.jsonItemGet = new SimJsonItemGet() { items = SimParamManager.jsonGachaLineup.items };

			//--全アイテムデータの集計--//
			setupGearDatas_(SimParamManager.jsonGachaLineup);

			// The view is created only after jsonGachaLineup has been stored, since its tab build
			// reads the lineup lists and banners from there.
			WaitCommand(view_, view_.cmdCreate);
			phase++;
			break;
		case 3:
			if (SimTutorialUtil.IsOptionTutorial(115)) {
				view_.scrollView.scrollView.enableScroll = false;
			}

			Done();
			break;
		}
	}
	
	public override void cmdInput ()
	{
		switch (phase) {
		case 0: // 入力アドオン追加＆押下待ち
			phase = 0;
			inputResult_ = null;

			// While option tutorial 115 is active, input goes straight to the tutorial dialog,
			// which receives the list's scroll view, and no button handlers are subscribed.
			if (SimTutorialUtil.IsOptionTutorial(115)) {
				inputResult_ = new SimWindowInputResult() { changeType = SimWindowChangeType.Open, nextWindow = new SimTutorialDialogWindow(115, view_.scrollView.scrollView) };
				Done(inputResult_);
				break;
			}
			
			addCallback_();
			SimUIManager.BeginAcceptButtonPress(); // ボタン押下受付開始
			
			phase++;
			break;
		case 1: // 入力
			// Only the first non-null result is kept; OnPressHelp can also set inputResult_
			// directly, which ends the wait on the next call.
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
				case ButtonPress.Tab:
					SelfCommand(cmdTabChange,buttonNo_);
					break;
				case ButtonPress.SceneMove:
					SelfCommand(cmdSceneChange,buttonNo_);
					break;
				// buttonNo_ here is the index of the pressed cell within the current tab's list;
				// it is passed, together with the current tab index, as SimAlchemySelectWindow's
				// lineup index and tab type.
				case ButtonPress.Select:
					Done(new SimWindowInputResult(){
						nextWindow=	new SimAlchemySelectWindow(buttonNo_,		view_.selectedTab),
						changeType=	SimWindowChangeType.Next});
					break;
				}
			}
			phase++;
			break;
		case 2: // 一処理完了
			// A result left by the tab or scene sub-command ends input with it; otherwise control
			// returns to phase 0 to subscribe again.
			inputResult_ = lastRequest == null ? null : lastRequest.result as SimWindowInputResult;
			if (inputResult_ != null) {
				Done(inputResult_);
			} else {
				phase = 0;
			}
			break;
		}
	}

	public override void cmdShow ()
	{
		//--戻った時にリンゴ等が増えている可能性があるので、再描画する--//
		SimWindowChangeType changeType = (SimWindowChangeType)(int)args[0];
		if (changeType == SimWindowChangeType.Back) {
			view_.LineupReSetup();
		}
		SimUIManager.ticker.Setup(10076); // チケットヘッダ
		SelfCommand(base.cmdShow, args[0]);
		Done();
	}

	// タブ切り替え
	private void cmdTabChange() {
		switch (phase) {
		case 0:
			// Delegates to the view's rebuild with the tab index and waits for it to finish.
			WaitCommand(view_, view_.cmdTabChange, args[0]);
			phase++;
			break;
		case 1:
			Done();
			break;
		}
	}
	
	// 装備強化や補強所に飛ぶ
	private void cmdSceneChange() {
		switch (phase) {
		case 0:
			// Button numbers 0, 1, 2 and MOVE_SCENE_ITEM_LIST each pick a destination and a change
			// type; any other number opens no window and the command just completes.
			if(buttonNo_==1){
				// クエストの冒険
				Done(new SimWindowInputResult(){changeType=SimWindowChangeType.Open,nextWindow=new SimQuestAdventWindow()});
			}else if(buttonNo_==0){
				// ガチャの挑む
				Done(new SimWindowInputResult(){changeType=SimWindowChangeType.Top,nextWindow=new SimGachaTopWindow(1)});
			}else if(buttonNo_==2){
				// イベントクエストへに飛ぶ
				Done(new SimWindowInputResult(){changeType=SimWindowChangeType.Top,nextWindow=new SimEventQuestWindow(1)}); // イベントクエストへ飛ぶ
			}else if(buttonNo_==MOVE_SCENE_ITEM_LIST){
				// アイテム一覧に飛ぶ
				Done(new SimWindowInputResult(){
					changeType=	SimWindowChangeType.Next,
					nextWindow=	new SimOptionItemWindow()});
			}

			phase++;
			break;
		case 1:
			Done();
			break;
		}
	}

	public override void Update ()
	{
		if (view_ != null) {
			if (view_.medalExchange != null) {
				view_.medalExchange.SetAlchemyBannerInfo(SimParamManager.jsonGachaLineup);
			}
		}
	}

	public override void cmdRelease ()
	{
		// Drops the item counts built in cmdCreate, which SimAlchemySelectWindow also updates,
		// once this screen is released.
		SimParamManager.jsonItemGet = null;

		base.cmdRelease ();
	}
	
	//==========================================================================
	// 関数
	//==========================================================================
	void addCallback_() {
		buttonPress_ = ButtonPress.None;
		buttonNo_ = 0;
		
		// Numbers the tab buttons by position so OnPressTab receives the tab index directly.
		for (int i = 0; i < view_.tab.buttons.Length; i++) {
			view_.tab.buttons[i].buttonNo = i;
			view_.tab.buttons[i].onPressOn += OnPressTab;
		}
		foreach (SimUIButton button in view_.buttons) {
			button.onClick += OnPressSelect;
		}
		foreach (SimUIButton button in view_.buttonsNum) {
			// Both buttons of a cell lead to the same selection, since they share the cell's
			// index.
			button.onClick += OnPressSelect;
		}
		if (view_.medalExchange != null) {
			view_.medalExchange.arrowLeftButton.onClick += OnPressMedalArrowLeft;
			view_.medalExchange.arrowRightButton.onClick += OnPressMedalArrowRight;
			// Fixed number passed through OnPressHelp to SimWebViewWindow.Create.
			view_.medalExchange.helpButton.buttonNo = 43;
			view_.medalExchange.helpButton.onPressOn += OnPressHelp;
		}
		if (view_.buttonMove != null) {
			view_.buttonMove.button.onClick += OnPressSceneMove;
		}
		// Subscribed without a null check, so the view must have created buttonItemList before
		// input starts.
		view_.buttonItemList.onPressOn += OnPressItemList;
	}
	
	void removeCallback_() {
		foreach (SimUIButton button in view_.tab.buttons) {
			button.onPressOn -= OnPressTab;
		}
		foreach (SimUIButton button in view_.buttons) {
			button.onClick -= OnPressSelect;
		}
		foreach (SimUIButton button in view_.buttonsNum) {
			button.onClick -= OnPressSelect;
		}
		if (view_.medalExchange != null) {
			view_.medalExchange.arrowLeftButton.onClick -= OnPressMedalArrowLeft;
			view_.medalExchange.arrowRightButton.onClick -= OnPressMedalArrowRight;
			view_.medalExchange.helpButton.onPressOn -= OnPressHelp;
		}
		if (view_.buttonMove != null) {
			view_.buttonMove.button.onClick -= OnPressSceneMove;
		}
		view_.buttonItemList.onPressOn -= OnPressItemList;
	}
	
	void OnPressTab(int buttonNo) {
		buttonPress_ = ButtonPress.Tab;
		buttonNo_ = buttonNo;
	}
	
	void OnPressSelect(int buttonNo) {
		buttonPress_ = ButtonPress.Select;
		buttonNo_ = buttonNo;
	}
	
	void OnPressSceneMove(int buttonNo) {
		buttonPress_ = ButtonPress.SceneMove;
		buttonNo_ = buttonNo;
	}

	void OnPressMedalArrowLeft(int buttonNo) {
		view_.medalExchange.scrollBanner.onPressArrow(false); // 左
	}

	void OnPressMedalArrowRight(int buttonNo) {
		view_.medalExchange.scrollBanner.onPressArrow(true); // 右
	}
	
	void OnPressHelp(int buttonNo) {
		// Sets the result itself instead of a press kind, so cmdInput ends with the web view
		// window without going through the button switch.
		inputResult_ = SimWebViewWindow.Create(buttonNo);
	}

	void OnPressItemList(int buttonNo) {
		buttonPress_ = ButtonPress.SceneMove;
		// Reuses the scene-move path with its own number rather than adding a separate press kind.
		buttonNo_ = MOVE_SCENE_ITEM_LIST;
	}

	void setupGearDatas_(SimJsonGachaLineup lineup) {
		// Clears the table first so a rebuild does not keep entries from an earlier lineup.
		gearDatas_.Clear();
		
		// 交換所クリア
		foreach (SimJsonTradeLineupData data in lineup.tradeLineup) {
			foreach (SimJsonTradeData trade in data.trade) {
				// Entries with cell 2 carry one gear under the trade's own ID, while entries with
				// cell 1 carry a four-part set, each part under its own trade ID; other cell
				// values add nothing, and a repeated ID keeps the last gear seen.
				if (trade.cell == 2) {
					// gear
					gearDatas_[trade.tradeId] = trade.gear;
				}
				if (trade.cell == 1) {
					// weapon
					gearDatas_[trade.weapon.tradeId] = trade.weapon.gear;
					
					// armor
					gearDatas_[trade.armor.tradeId] = trade.armor.gear;
					
					// helmet
					gearDatas_[trade.helmet.tradeId] = trade.helmet.gear;
					
					// gauntlet
					gearDatas_[trade.gauntlet.tradeId] = trade.gauntlet.gear;
				}
			}
		}
	}
}
}
