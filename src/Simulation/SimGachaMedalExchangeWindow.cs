/*
 * Drives the medal-exchange screen: it loads the gacha lineup, builds the view, waits for a tab,
 * purchase or detail press, and then runs the matching sub-command. Button handlers only record
 * which kind of press happened and its number; cmdInput picks that up on a later frame.
 * cmdPurchase is a phase machine that jumps between numbered branches with goto. Those branches
 * handle confirmation, the server trade, refreshing home data and the result dialog, plus dialogs
 * for missing medals and a refetch of the lineup after a failed trade. gearDatas_ maps trade ids
 * to gear, so detail presses and purchases can look up what a trade gives.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
public class SimGachaMedalExchangeWindow : SimWindowBase {
	
	// -------- データクラス定義 --------

	// 入手情報
	private class TradeInfo {
		public int medal;
		public int itemId;
		public int num;
		public SimItemType itemType;
		public string name;
		
		public TradeInfo() {
		}
		/// <summary>
		/// A gear set is recorded with num fixed at 4, and that count is used in the gear-capacity
		/// check in cmdPurchase.
		/// </summary>
		public static TradeInfo CreateTradeInfoSet(SimJsonTradeData data) {
			return new TradeInfo () {
				medal = data.medal,
				itemId = data.itemId,
				num = 4,
				name = SysTextData.GetText("gacha_lineup_set_title",data.name),
				itemType = SimItemType.Gear};
		}
		public static TradeInfo CreateTradeInfoGear(SimJsonTradeDataGear data) {
			return new TradeInfo () {
				medal = data.medal,
				itemId = data.gear.id,
				num = 1,
				name = SimBaseDataUtil.GetBaseData(data.gear).name,
				itemType = SimItemType.Gear};
		}
		public static TradeInfo CreateTradeInfo(SimJsonTradeData data) {
			TradeInfo tradeInfo = new TradeInfo();
			tradeInfo.medal = data.medal;
			tradeInfo.itemId = data.itemId;
			tradeInfo.num = data.num;
			tradeInfo.itemType = SimItemUtil.GetItemType(tradeInfo.itemId);
			// Only a single gear is named without a count; everything else gets a suffix of "x"
			// and the count from SimItemUtil.GetItemNum.
			if(tradeInfo.itemType == SimItemType.Gear && tradeInfo.num == 1){
				tradeInfo.name = SimItemUtil.GetItemName(tradeInfo.itemId);
			}else{
				tradeInfo.name = SimItemUtil.GetItemName(tradeInfo.itemId) + "x" + SimItemUtil.GetItemNum(tradeInfo.itemId,tradeInfo.num);
			}
			return tradeInfo;
		}
	}
	
	// -------- 変数 --------

	// 交換中の入手情報
	private TradeInfo currentTrade_;
	
	// ガシャラインナップリクエスト
	private SimSeqHttpRequestGachaLineup gachaLineup_;
	
	// 表示制御クラス
	private SimGachaMedalExchangeView view_;
	
	// 入力結果
	private SimWindowInputResult inputResult_;

	// ボタン押した？
	private enum ButtonPress
	{
		None,
		Tab,
		Purchase,
		Detail,
		
	}
	
	/// <summary>
	/// Written by the button handlers and read by cmdInput phase 1; addCallback_ resets it to None
	/// at the start of each input cycle.
	/// </summary>
	private ButtonPress buttonPress_;
	private int buttonNo_;
	
	// 上限オーバー枚数
	int overLimit_;
	
	Dictionary<int,SimJsonGearData> gearDatas_ = new Dictionary<int, SimJsonGearData>();
	
	// -------- メソッド --------
	// ウィンドウの作成
	private int defaultTab_;
	public SimGachaMedalExchangeWindow(int defaultTab = 0) {
		defaultTab_ = defaultTab;
	}

	// 初期化
	// @return SimPanelView: シミュレータ用パネル
	public override SimViewBase OnInitialize() {

		// メニュー名称
		menuTitle = SysTextData.GetText("title_gacha_medal_exchange");
		bgType = SimBGType.BgMedalExchange;

		// 画面作成
		view_ = new SimGachaMedalExchangeView(defaultTab_);
		return view_;
	}

	// パネル作成
	public override void cmdCreate() {

		switch(phase) {
			// ガシャラインナップリクエスト
			case 0:
				gachaLineup_ = new SimSeqHttpRequestGachaLineup();
				++phase;
				break;

			// ガシャラインナップ完了待ち
			case 1:
				// On failure a new request replaces the old one and phase stays at 1, so the fetch
				// is retried until it succeeds.
				if(!gachaLineup_.request.isDone) { break; }
				
				if(gachaLineup_.isFail){
					gachaLineup_ = new SimSeqHttpRequestGachaLineup();
				}else{
					SimParamManager.jsonGachaLineup = gachaLineup_.jsonResult;
					SimGachaTopWindow.UpdateBadgeData(gachaLineup_.jsonResult);
					
					// The gear lookup must be filled before the view is built, because detail
					// presses index it by trade id.
					setupGearDatas_(SimParamManager.jsonGachaLineup);
					
					WaitCommand(view_, view_.cmdCreate);
					++phase;
				}
				break;
				
			// バナー前面スクロールリセット
			case 2:
			
				// During the trade tutorial, scrolling is turned off so the list stays where the
				// tutorial dialog expects it.
				if(SimTutorialUtil.IsOptionTutorial(TutorialDef.OPTION_TRADE)){
					view_.scrollView.scrollView.enableScroll = false;
				}
				
				// 完了
				Done();
				break;
		}
	}

	// 入力
	public override void cmdInput()  {

		switch(phase) {
			// ボタン押下待ち
			case 0:
				phase = 0;
				inputResult_ = null;
				
				//メダル交換のみチュートリアル
                if(SimTutorialUtil.IsOptionTutorial(TutorialDef.OPTION_TRADE)){
					// The tutorial dialog opens in place of normal input, so no handlers are
					// attached in this cycle.
					inputResult_ = new SimWindowInputResult(){
					 changeType = SimWindowChangeType.Open,
					 nextWindow = new SimTutorialDialogWindow(TutorialDef.OPTION_TRADE,view_.scrollView.scrollView)
					 };
                    Done(inputResult_);
                    return;
                }
                
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				++phase;
				break;

			// ボタン押下
			case 1:
				if(inputResult_ == null) {
					inputResult_ = SimUIManager.inputResult;
				}
				// Waits while neither a handler has fired nor the UI manager has produced a
				// result.
				if(buttonPress_ == ButtonPress.None && inputResult_ == null) {
					break;
				}

				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				
				// A window result such as help takes priority over any recorded button press.
				if(inputResult_ != null)
				{
					Done(inputResult_);
					return;
				}

				// タブ交換
				switch(buttonPress_) {
					case ButtonPress.None: break;
					case ButtonPress.Tab: SelfCommand(cmdTabChange, buttonNo_); break;
					
					// 交換
					case ButtonPress.Purchase: SelfCommand(cmdPurchase, buttonNo_); break;
					
					// 装備品詳細
					case ButtonPress.Detail:
						// buttonNo_ is used as the trade id key into gearDatas_.
						Done(new SimWindowInputResult(){nextWindow = new SimGearDetailWindow(gearDatas_[buttonNo_], -1, -1, 0, false, -1), changeType = SimWindowChangeType.Next});
						break;
						
				}
				++phase;
				break;

			// ウィンドウのRequestが帰ってくるの待つ
			case 2:
				// After a tab change or purchase, a window transition chosen by cmdPurchase, such
				// as to gear strengthening or delivery, is passed on; otherwise input restarts.
				inputResult_ = ((lastRequest == null) ? null : lastRequest.result as SimWindowInputResult);

				if(inputResult_ != null)
				{
					// ウィンドウ入力結果を返し、次のウィンドウへ
					Done(inputResult_);
					return;
				}
			// 入力へ
				goto case 0;
		}
	}

	// 表示前にコールされる
	public override void cmdShow() {
		
		SimUIManager.ticker.Setup(10057);//ギャザリングシミュレータ "10057"

		// コールバック設定
		SelfCommand(base.cmdShow, args[0]);
		Done();
	}

	// タブ変更
	private void cmdTabChange() {
		switch(phase) {
			case 0:
				//　画面を作成し直す
				WaitCommand(view_, view_.cmdTabChange, args[0]);
				++phase;
				break;
			case 1:
				
				//　完了
				Done();
				break;
		}
	}

	// 交換
	private void cmdPurchase() {
		
		// The pressed purchase button's number is treated as the trade id.
		int tradeId = (int)args[0];
		
		switch(phase) {
			
			// 交換可能か調べる
			case 0:
				phase = 0;
				
				currentTrade_ = null;
				// The id is matched against each trade and each of its four gear pieces; break
				// exits only the inner loop.
				foreach(SimJsonTradeLineupData tradeLineup in SimParamManager.jsonGachaLineup.tradeLineup){
					foreach(SimJsonTradeData trade in tradeLineup.trade){
						if(trade.tradeId == tradeId){
							if(trade.cell == 1){
								currentTrade_ = TradeInfo.CreateTradeInfoSet(trade);
							}else{
								currentTrade_ = TradeInfo.CreateTradeInfo(trade);
							}
							break;
						}else if(trade.weapon.tradeId == tradeId){
							currentTrade_ = TradeInfo.CreateTradeInfoGear(trade.weapon);
							break;
						}else if(trade.helmet.tradeId == tradeId){
							currentTrade_ = TradeInfo.CreateTradeInfoGear(trade.helmet);
							break;
						}else if(trade.gauntlet.tradeId == tradeId){
							currentTrade_ = TradeInfo.CreateTradeInfoGear(trade.gauntlet);
							break;
						}else if(trade.armor.tradeId == tradeId){
							currentTrade_ = TradeInfo.CreateTradeInfoGear(trade.armor);
							break;
						}
					}
				}
				
				if(currentTrade_==null){
					Done();
					return;
				}
				
				// For example, gear 98, num 4 and gearMax 100 give 102, so overLimit_ is 2; the
				// trade still goes ahead.
				overLimit_ = 0;
				// アイテムの枚数上限チェック
				if(currentTrade_.itemType == SimItemType.Gear
				  && SimParamManager.jsonHome.userParam.gear + currentTrade_.num > SimParamManager.jsonHome.userParam.gearMax) {
					
					// オーバーする枚数
					overLimit_ = (SimParamManager.jsonHome.userParam.gear + currentTrade_.num) - SimParamManager.jsonHome.userParam.gearMax;
				}
				
				// Only the medal balance decides between the missing-medal dialog and the
				// confirmation.
				if(currentTrade_.medal > SimParamManager.jsonHome.userParam.coin){
					//メダルが足りない
					goto case 1100;
				}else {
					goto case 100;
				}
			
			case 100:
				phase = 100;
				
				// 購入確認
				WaitSequence(SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("medal_dialog_ask_purchase",currentTrade_.name,currentTrade_.medal.ToString(),SimParamManager.jsonHome.userParam.coin.ToString())));
				++phase;
				break;
				
			case 101:
				// キャンセル
				if((int)lastRequest.result == 1){
					// 処理終了
					Done();
					return;
				}
				
				//処理を続ける
				WaitSequence(new SimSeqHttpRequestTradePurchase(){tradeId = tradeId});
				++phase;
				break;
			
			case 102:
				if(SimHttpUtil.IsFail(lastRequest)){
					// A failed trade is handled by fetching the lineup again and rebuilding the
					// current tab.
					goto case 1200;
				}
				
				// シミュレータロック
				SimUIManager.ticker.Lock = true;
				
				// ユーザ情報更新
				WaitSequence(new SimSeqUpdateHome(0,true));
				++phase;
				break;
				
			case 103:
				// シミュレータアンロック
				SimUIManager.ticker.Lock = false;
				
				// 交換結果ダイアログ
				WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText(overLimit_>0?"medal_dialog_purchase_over":"medal_dialog_purchase",currentTrade_.name,(SimParamManager.jsonHome.userParam.coin + currentTrade_.medal).ToString(),SimParamManager.jsonHome.userParam.coin.ToString(),overLimit_.ToString())));
				
				// メダル所持数表示更新
				view_.UpdateBanner();
				++phase;
				break;

			case 104:
				//　装備品一覧の情報を空に戻す
				SimParamManager.jsonEquipDatas = null;
				// 処理終了
				Done();
				break;

			/*
			交換数が上限値を超えた場合のダイアログ表示
			 */
			// "装備品が一杯です"ダイアログ表示
			case 1000:
				phase = 1000;
				string exchangeMaxMsg = SysTextData.GetText("gacha_dialog_gear_full");
				SimDialogButtonInfo gotoGearStrength_ = new SimDialogButtonInfo { text=SysTextData.GetText("common_gear_strengs") };
				SimDialogButtonInfo gootoGearDelivary_ = new SimDialogButtonInfo { text=SysTextData.GetText("common_gear_delivery") };
				WaitSequence(new SimSeqMessageDialog(exchangeMaxMsg, gotoGearStrength_, gootoGearDelivary_, new SimDialogButtonInfo{text=SysTextData.GetText("common_cancel")}));
				++phase;
				break;

			// 返答結果で処理を振り分け
			case 1001:
				// Results 1 and 2 match the order of the strengthen and delivery buttons passed to
				// the dialog; anything else closes.
				switch((int)lastRequest.result)
				{
					// 装備強化へ遷移
					case 1:
					
						// （「強化画面→戻る→強化したい装備品を選択する」フローがあるので、強化選択ウィンドウをスキップして強化詳細へ遷移するわけにはいかない）
						Done(new SimWindowInputResult(){changeType = SimWindowChangeType.Next, nextWindow = new SimStrengthGearSelectWindow(0)});
						break;
				
				    // 装備納品へ遷移
					case 2:
				
						// （「納品画面→戻る→納品したい装備品を選択する」フローがあるので、強化選択ウィンドウをスキップして納品詳細へ遷移するわけにはいかない）
						Done(new SimWindowInputResult(){changeType = SimWindowChangeType.Next, nextWindow = new SimDeliverySelectWindow()});
						break;
					
					// 何もせず閉じる
					default:
						Done();
						break;
				}
				break;
				

			
			/*
			メダル不足時のダイアログ
			 */
			// "メダルがたりないよ"ダイアログ表示
			case 1100:
				phase = 1100;
				string missingMedalMsg = SysTextData.GetText("medal_dialog_lack_medal",SimParamManager.jsonHome.userParam.coin.ToString());
				SimDialogButtonInfo medalDeliveryButton = new SimDialogButtonInfo { text=SysTextData.GetText("common_gear_delivery") };
				WaitSequence(new SimSeqMessageDialog(missingMedalMsg, medalDeliveryButton, new SimDialogButtonInfo{text=SysTextData.GetText("common_cancel")}));
				++phase;
				break;
			
			// 返答結果で処理を振り分け
			case 1101:
				switch((int)lastRequest.result)
				{
					// 納品へ遷移
					case 1:
						Done(new SimWindowInputResult(){changeType = SimWindowChangeType.Next, nextWindow = new SimDeliverySelectWindow()});
						break;
					
					// 何もせず閉じる
					default:
						Done();
						break;
				}
				break;
				

			/*
			ラインナップが更新されてる時用の処理
			 */
			// 交換不可能ダイアログ
			case 1200:
				phase = 1200;
				// Repeats the lineup fetch from cmdCreate, and then rebuilds the tab that is
				// currently selected.
				gachaLineup_ = new SimSeqHttpRequestGachaLineup();
				++phase;
				break;

			// ガシャラインナップ完了待ち
			case 1201:
				if(!gachaLineup_.request.isDone) { break; }
				
				if(gachaLineup_.isFail){
					gachaLineup_ = new SimSeqHttpRequestGachaLineup();
				}else{
					SimParamManager.jsonGachaLineup = gachaLineup_.jsonResult;
					SimGachaTopWindow.UpdateBadgeData(gachaLineup_.jsonResult);
					setupGearDatas_(SimParamManager.jsonGachaLineup);
					
					SelfCommand(cmdTabChange, view_.selectedTab);
					++phase;
				}
				break;

			case 1202:
				// 処理終了
				Done();
				break;
		}
	}
	
	/// <summary>
	/// Runs every frame and pushes the current lineup into the banner while the banner exists.
	/// </summary>
	public override void Update(){
		if(view_!=null && view_.medalExchange!=null){
			view_.medalExchange.SetBannerInfo(SimParamManager.jsonGachaLineup);
		}
	}
	
	private void addCallback_()
	{
		buttonPress_ = ButtonPress.None;
		buttonNo_ = 0;
		for(int i=0; i<view_.tab.buttons.Length; ++i) {
			// Tab buttons carry their index, which cmdTabChange passes on as the tab to show.
			view_.tab.buttons[i].buttonNo = i;
			view_.tab.buttons[i].onPressOn += OnPressTab;
		}
		
		foreach(SimUIButton button in view_.buttons){
			// Purchase uses onClick and detail uses onLongTap, so one icon can lead to either
			// action.
			button.onClick += OnPressPurchase;
		}
		foreach(SimUIButton button in view_.buttonIcons){
			button.onLongTap += OnLongPressIcon;
		}
		
		if(view_.medalExchange != null){
			view_.medalExchange.arrowLeftButton.onClick += OnPressMedalArrowLeft;
			view_.medalExchange.arrowRightButton.onClick += OnPressMedalArrowRight;
			// ヘルプボタン
			view_.medalExchange.helpButton.buttonNo = 42;
			view_.medalExchange.helpButton.onPressOn += OnPressHelp;
		}
	}
	
	private void removeCallback_()
	{
		foreach(var button in view_.tab.buttons) {
			button.onPressOn -= OnPressTab;
		}
		foreach(SimUIButton button in view_.buttons){
			button.onClick -= OnPressPurchase;
		}
		foreach(SimUIButton button in view_.buttonIcons){
			button.onLongTap -= OnLongPressIcon;
		}
		
		if(view_.medalExchange != null){
			view_.medalExchange.arrowLeftButton.onClick -= OnPressMedalArrowLeft;
			view_.medalExchange.arrowRightButton.onClick -= OnPressMedalArrowRight;

			view_.medalExchange.helpButton.onPressOn -= OnPressHelp;
		}
	}
	
	private void OnPressTab(int buttonNo)
	{
		buttonPress_ = ButtonPress.Tab;
		buttonNo_ = buttonNo;
	}
	
	private void OnPressPurchase(int buttonNo)
	{
		buttonPress_ = ButtonPress.Purchase;
		buttonNo_ = buttonNo;
	}
	
	private void OnLongPressIcon(int buttonNo)
	{
		buttonPress_ = ButtonPress.Detail;
		buttonNo_ = buttonNo;
	}
	
	//　バナー処理（クリック）
	private void OnPressMedalArrowLeft(int buttonNo){
		view_.medalExchange.scrollBanner.onPressArrow(false);
	}
	
	private void OnPressMedalArrowRight(int buttonNo){
		view_.medalExchange.scrollBanner.onPressArrow(true);
	}
	
	//　ヘルプ表示処理
	private void OnPressHelp(int buttonNo){
		// Writing inputResult_ directly makes cmdInput phase 1 finish with this window transition.
		inputResult_=SimWebViewWindow.Create(buttonNo);
	}
	
	// ギアセット取得用辞書作成
	private void setupGearDatas_(SimJsonGachaLineup lineup) {
		// cell 2 trades map their own trade id to their gear, and cell 1 sets map each piece's
		// trade id to that piece; other cells add no entries.
		gearDatas_.Clear();
		foreach(SimJsonTradeLineupData tradeLineup in lineup.tradeLineup){
			foreach(SimJsonTradeData trade in tradeLineup.trade){
				if(trade.cell == 2) gearDatas_[trade.tradeId] = trade.gear;
				if(trade.cell == 1){
					gearDatas_[trade.weapon.tradeId] = trade.weapon.gear;
					gearDatas_[trade.armor.tradeId] = trade.armor.gear;
					gearDatas_[trade.helmet.tradeId] = trade.helmet.gear;
					gearDatas_[trade.gauntlet.tradeId] = trade.gauntlet.gear;
				}
			}
		}
	}
}


}
