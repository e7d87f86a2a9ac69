/*
 * Shows a read-only lineup of gacha features and turns taps on it into window transitions.
 * cmdInput attaches the button handlers and then polls each frame until a result exists. A result
 * comes either from SimUIManager.inputResult or from a handler that writes inputResult_ directly.
 * Long taps open a gear detail window, and the rate buttons open a web view. The evolution button
 * only rebuilds one lineup in place and does not end the input phase.
 */
using DRAROTEC;

namespace Simulation {
public class SimGachaLineupWindow : SimWindowBase {

	// -------- 変数 --------
	private SimGachaLineupView view_;
	/// <summary>
	/// Set either by the long-tap and rate handlers or by polling SimUIManager.inputResult; a
	/// non-null value ends input in phase 1.
	/// </summary>
	private SimWindowInputResult inputResult_;
	private SimJsonGachaData gachaData_;

	// -------- メソッド --------

	// ウィンドウの作成
	public SimGachaLineupWindow(SimJsonGachaData gachaData) {
		gachaData_ = gachaData;
	}

	// 初期化
	// @return SimPanelView: シミュレータ用パネル
	public override SimViewBase OnInitialize() {

		// メニュー名称
		menuTitle = SysTextData.GetText("title_gacha_lineup");

		// 画面作成
		view_ = new SimGachaLineupView(gachaData_);
		return view_;
	}

	// 入力
	public override void cmdInput() {

		// Phase 0 runs once per input cycle; phase 1 repeats every frame until a result is
		// available.
		switch (phase) {

		case 0:
			phase = 0;
			inputResult_ = null;
			addCallback_();
			SimUIManager.BeginAcceptButtonPress();
			++phase;
			break;

		case 1:
			// A handler may already have filled inputResult_ during this frame, so the UI
			// manager's result is only read while it is still empty.
			if (inputResult_ == null) {
				inputResult_ = SimUIManager.inputResult;
			}
			if (inputResult_ == null) {
				break;
			}
			// Handlers are detached before leaving so later taps on this view cannot overwrite a
			// result that has already been handed on.
			removeCallback_();
			SimUIManager.EndAcceptButtonPress();

			Done(inputResult_);
			break;
		}
	}

	// 表示前にコールされる
	public override void cmdShow() {

		SimUIManager.ticker.Setup(10097); //ギャザリングシミュレータ "10097"

		// コールバック設定
		SelfCommand(base.cmdShow, args[0]);
		Done(null);
	}

	// コールバック設定
	private void addCallback_() {
		
		// Each button's buttonNo carries the index the handler needs, because the callbacks
		// receive only that number.
		for (int i = 0; i < view_.lineups.Count; ++i) {
		
			SimUIGachaSoubiList lineup = view_.lineups[i];
			SimJsonGachaFeatureData feature = view_.lineups[i].feature;
			
			// 交換リスト(大)コールバック設定
			if (feature.cell == 1)
			{
				lineup.commonParts.buttonLarge.onLongTap += OnLongTapLargeButton;
				lineup.commonParts.buttonLarge.buttonNo = i;
			}
			
			// PICKUP一覧コールバック設定
			for (int iGear = 0; iGear < lineup.pickupListSet.icons.Count; ++ iGear)
			{
				SimUIGearIcon icon = lineup.pickupListSet.icons[iGear];
				icon.button.onLongTap += OnLongTapButton;
				// Packs lineup index and icon index into one number, for example lineup 2 and icon
				// 3 give 20003; OnLongTapButton splits it back with /10000 and %10000, so each
				// lineup must have fewer than 10000 icons.
				icon.button.buttonNo = i*10000 + iGear;
			}
			
			//進化ボタンコールバック設定
			if(feature.gear.Length>1 || feature.gearSet.Length>1) {
				lineup.commonParts.buttonEvolution.onPressOn += OnPressEvolution;
				lineup.commonParts.buttonEvolution.buttonNo = i;
			}
		}
		
		if (view_.buttonSingle != null) {
			// buttonNo 0 or 1 is passed straight into the rate page request as its multi value.
			view_.buttonSingle.buttonNo = 0;
			view_.buttonSingle.onPressOn += OnPressRate;
		}

		if (view_.buttonMulti != null) {
			view_.buttonMulti.buttonNo = 1;
			view_.buttonMulti.onPressOn += OnPressRate;
		}

	}

	// コールバック削除
	private void removeCallback_() {

		for (int i = 0; i < view_.lineups.Count; ++i)
		{
			SimUIGachaSoubiList lineup = view_.lineups[i];
			SimJsonGachaFeatureData feature = view_.lineups[i].feature;
			
			// 交換リスト(大)コールバック削除
			if (feature.cell == 1)
			{
				lineup.commonParts.buttonLarge.onLongTap -= OnLongTapLargeButton;
			}
			
			// PICKUP一覧コールバック削除
			for (int iGear = 0; iGear < lineup.pickupListSet.icons.Count; ++ iGear)
			{
				SimUIGearIcon icon = lineup.pickupListSet.icons[iGear];
				icon.button.onLongTap -= OnLongTapButton;
			}
			
			//進化ボタンコールバック削除
			if(feature.gear.Length>1 || feature.gearSet.Length>1) {
				lineup.commonParts.buttonEvolution.onPressOn -= OnPressEvolution;
			}
		}
		
		
		for (int i = 0; i < view_.lineups.Count; ++i)
		{
			SimUIGachaSoubiList lineup = view_.lineups[i];
			SimJsonGachaFeatureData feature = view_.lineups[i].feature;

			// 交換リスト(大)コールバック削除
			if (feature.cell == 1)
			{
				lineup.commonParts.buttonLarge.onLongTap -= OnLongTapLargeButton;
			}
			
			// PICKUP一覧コールバック削除
			for (int iGear = 0; iGear < lineup.pickupListSet.icons.Count; ++ iGear)
			{
				SimUIGearIcon icon = lineup.pickupListSet.icons[iGear];
				icon.button.onLongTap -= OnLongTapButton;
			}
			
			//進化ボタンコールバック削除
			if(feature.gear.Length>1 || feature.gearSet.Length>1) {
				lineup.commonParts.buttonEvolution.onPressOn -= OnPressEvolution;
			}
		}
		
		if (view_.buttonSingle != null) {
			view_.buttonSingle.onPressOn -= OnPressRate;
		}
		if (view_.buttonMulti != null) {
			view_.buttonMulti.onPressOn -= OnPressRate;
		}

	}
	
	// 長押し
	public void OnLongTapLargeButton(int buttonNo){

		// buttonNo here is the lineup index set in addCallback_, and the detail shown is always
		// the feature's first gear.
		SimJsonGachaFeatureData feature = view_.lineups[buttonNo].feature;
		
		// ギアセット交換リスト
		if (feature.cell == 1)
		{
			// 武具詳細へ
			inputResult_ = new SimWindowInputResult()
				{ changeType = SimWindowChangeType.Next
				, nextWindow = new SimGearDetailWindow(feature.gear[0],-1,-1,0,false, -1)
				};
		}
	}
	
	private void OnLongTapButton(int buttonNo)
	{
		// Reverses the i*10000 + iGear packing from addCallback_: 20003 gives lineup 2 and gear 3.
		int heardrtId = buttonNo/10000;
		int gearId = buttonNo%10000;
		inputResult_ = new SimWindowInputResult()
		{ changeType = SimWindowChangeType.Next
		, nextWindow = new SimGearDetailWindow(view_.lineups[heardrtId].pickupListSet.gearDatas[gearId],-1,-1,0,false, -1)
		};
	}
	
	private void OnPressEvolution(int buttonNo)
	{
	    SimJsonGachaFeatureData feature = this.view_.lineups[buttonNo].feature;
	    //進化ボタンリセットリロードなど
	    view_.lineups[buttonNo].ReSetupGachaFeature(feature,buttonNo);
	    
	    //再度コールバック追加
	    SimUIGachaSoubiList commonParts = view_.lineups[buttonNo];
	    for(int iGear = 0 ;iGear<commonParts.pickupListSet.icons.Count; ++iGear)
		{
			SimUIGearIcon icon = commonParts.pickupListSet.icons[iGear];
			icon.button.onLongTap += OnLongTapButton;
			icon.button.buttonNo = buttonNo*10000 + iGear;
		}
	}
	
	private void OnPressRate(int buttonNo)
	{
		// Opens the drop-rate page as a dialog-sized web view over this window; the address is
		// built from the server setting, the gacha id and buttonNo.
		inputResult_ = new SimWindowInputResult ()
		{ changeType = SimWindowChangeType.Open
				, nextWindow = new SimWebViewWindow ("排出確率", SysBuildSetting.simServer+"/socialsv/webview/GachaRateView.do?gacha_id={0}&multi={1}".FormatString(gachaData_.gachaId, buttonNo), WebViewSize.Dialog)
	        	};
	}

}
}
