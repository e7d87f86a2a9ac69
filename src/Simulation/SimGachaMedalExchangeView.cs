/*
 * Builds the medal-exchange panel: a scroll view, tab strip and medal counter, filled with one
 * banner cell and then one cell per trade for the selected tab. cmdCreate loads every prefab
 * asynchronously, waits until all are done, creates the fixed parts, and then runs cmdTabChange.
 * Each tab change clears the scroll view and rebuilds the cells. It also refills the buttons and
 * buttonIcons lists, which the owning window wires to handlers. Release destroys the created
 * objects and unloads the requests, and it can be reached from both cmdRelease and OnDestroy.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
public class SimGachaMedalExchangeView : SimPanelView {
	
	// -------- 変数 --------
	private SysResourceRequest[] requests_;
	private SimUIGachaMedalExchange medalExchange_;
	private UnityEngine.GameObject goScrollView_;
	private SimUIScrollView scrollView_;
	private SimUIMedalNum medalNum_;

	private SimUIMedalExchangeTab tab_;
	private int selectedTab_;

	/// <summary>
	/// Rebuilt on every tab change; holds the purchase buttons of every trade cell and, for
	/// gear-set lists, the list's own button as well.
	/// </summary>
	private List<SimUIButton> buttons_ = new List<SimUIButton>();
	public List<SimUIButton> buttons {
		get { return buttons_; }
	}
	
	/// <summary>
	/// Icons that accept a long tap for gear detail; entries whose buttonNo is 0 are dropped while
	/// the list is built.
	/// </summary>
	private List<SimUIButton> buttonIcons_ = new List<SimUIButton>();
	public List<SimUIButton> buttonIcons {
		get { return buttonIcons_; }
	}
	
	//メダル所持数再取得
	public void UpdateBanner() {
		// Reads the coin count again from the home data, so it must be called after that data is
		// refreshed for a purchase to show.
		medalExchange_.medal = SimParamManager.jsonHome.userParam.coin; //ポイントSetup
		medalNum_.num = SimParamManager.jsonHome.userParam.coin;
	}

	// タブ
	public SimUIMedalExchangeTab tab {
		get { return tab_; }
	}
	public int selectedTab {
		get { return selectedTab_; }
	}

	// メダル交換バナー
	public SimUIGachaMedalExchange medalExchange {
		get { return medalExchange_; }
	}

	// スクロールビュー
	public SimUIScrollView scrollView {
		get { return scrollView_; }
	}

	/// <summary>
	/// Values index both ResourceNames and requests_, so the enum order must match the path array;
	/// Num sizes both arrays.
	/// </summary>
	private enum ResourceType : int
	{
		ScrollView,
		SimMedalExchangeTab,
		SimGachaSoubiList,
		SimGachaMedalExchange,
		SimGachaSoubiList_new,
		SimGachaMedalExchangeCell,
		SimGachaMenuSubMedalNm,
		SimGachaMedalExchangeScroll,

		/// 登録リソース数（ここは変更しない事）
		Num,
	}

	private string[] ResourceNames = new string[(int)ResourceType.Num]{
		"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaTabMedalExchange.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaSoubiList.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaMedalExchange.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaSoubiList_new.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaMedalExchangeCell.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaMenuSubMedalNm.prefab",
		// バナー上記
		"Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaMedalExchangeScroll.prefab",
	};

	// -------- メソッド --------

	// フォーム作成
	public SimGachaMedalExchangeView(int defaultTab = 0) {
		selectedTab_ = defaultTab;
	}

	// パネル作成
	public override void cmdCreate() {
		
		switch(phase) {
			// リソースリクエスト
			case 0:
				// Every prefab is requested at once, and the requests are kept until release_
				// unloads them.
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for(int i=0; i<(int)ResourceType.Num; ++i) {
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
				}
				++phase;
				break;

			// ロード完了までウェイト
			case 1:
				for(int i=0; i<(int)ResourceType.Num; ++i) {
					// Returns without changing phase, so this check repeats each frame until every
					// request reports done.
					if(!requests_[i].isDone) { return; }
				}
		
				//スクロールビュー
				goScrollView_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab);
				scrollView_ = goScrollView_.GetComponent<SimUIScrollView> ();
				scrollView_.cellPadding = 20;
				
				// タブ
				tab_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.SimMedalExchangeTab].prefab).GetComponent<SimUIMedalExchangeTab>();
				// The scroll view is anchored after the tab exists so that it sits below the tab
				// strip.
				scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.WithTabS);
				
				medalNum_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.SimGachaMenuSubMedalNm].prefab).GetComponent<SimUIMedalNum>();
				medalNum_.num = SimParamManager.jsonHome.userParam.coin; //ポイントSetup
				++phase;
				break;
		
			// タブを選択
			case 2:
				// The first tab build reuses cmdTabChange, passing the tab given to the
				// constructor.
				SelfCommand(cmdTabChange, selectedTab_);
				++phase;
				break;

			// 完了
			case 3:
				// 完了
				Done();
				break;
		}
	}

	// 表示前にコールされる
	public override void cmdShow() {
		UpdateBanner();
		
		SelfCommand(base.cmdShow, args);
		Done();
	}

	// 削除
	public override void cmdRelease() {
		release_();
		Done();
	}
	protected override void OnDestroy() {
		release_();

		base.OnDestroy();
	}
	/// <summary>
	/// Each member is nulled after destruction, so a second call from OnDestroy after cmdRelease
	/// does nothing.
	/// </summary>
	protected void release_() {

		if(goScrollView_ != null) {
			UnityEngine.GameObject.Destroy(goScrollView_);
			goScrollView_ = null;
		}
		if(tab_ != null) {
			UnityEngine.GameObject.Destroy(tab_.gameObject);
			tab_ = null;
		}

		if(medalNum_ != null) {
			UnityEngine.GameObject.Destroy(medalNum_.gameObject);
			medalNum_ = null;
		}

		if(requests_ != null) {
			for(int i=0; i<(int)ResourceType.Num; ++i) {
				requests_[i].UnloadAsset();
			}
			requests_ = null;
		}
	}

	// タブ変更
	public void cmdTabChange() {
		switch(phase) { 
			//　リセット
			case 0:
				scrollView_.ClearCells();
				// args[0] is the tab index, and the selected tab's button is disabled so that it
				// cannot be pressed again.
				selectedTab_ = (int)args[0];
				for(int i=0; i<tab_.buttons.Length; ++i) {
					tab_.buttons[i].isEnable = (i != selectedTab_);
				}
				
				//　メダル交換初期化
				SimUICell medalCell = requests_[(int)ResourceType.SimGachaMedalExchangeScroll].prefab.InstantiateAsChild(goScrollView_.transform).GetComponent<SimUICell>();
				scrollView_.AddCell(medalCell);
				
				medalExchange_ = medalCell.GetComponent<SimUIGachaMedalExchange>();
				medalExchange_.SetupBannerNoneButton(SimParamManager.jsonGachaLineup);
				medalExchange_.scrollBanner.Setup(SimParamManager.jsonGachaLineup.banners, (int)SimUIScrollBanner.BannerType.Medal);
				medalExchange_.SetupLayer(0, scrollView_.widget);
				medalExchange_.nextSceneButton.gameObject.SetActive(false);
				
				medalNum_.num = SimParamManager.jsonHome.userParam.coin; //ポイントSetup
				
				// Tabs count from 0 but lineup ids from 1, so tab 0 shows lineup 1; if there is no
				// match, only the banner cell is shown.
				SimJsonTradeLineupData tradeLineupData = SimParamManager.jsonGachaLineup.tradeLineup.Find((SimJsonTradeLineupData p)=>p.lineupId==selectedTab_+1);
				
				buttons_.Clear();
				buttonIcons_.Clear();
				
				int index=0;
				if(tradeLineupData != null){
					foreach(SimJsonTradeData trade in tradeLineupData.trade){
						// cell 1 is a gear-set list with its own button and per-piece cells; any
						// other value gets a single exchange cell.
						if(trade.cell == 1){		
							//ギアセットリスト作成
							medalCell = requests_[(int)ResourceType.SimGachaSoubiList_new].prefab.InstantiateAsChild(goScrollView_.transform).GetComponent<SimUICell>();
							scrollView_.AddCell(medalCell);
						
							SimUIGachaSoubiList gearList =  medalCell.GetComponent<SimUIGachaSoubiList>();
							// index counts all trades in the tab, and the list receives index+1 as
							// its position.
							gearList.SetupTradeData(trade,index+1,trade.tradeLimit);
							
							buttons_.Add(gearList.medalExchangeListSet.button);
							
							foreach(SimUIMedalExchangeCell cell in gearList.medalExchangeListSet.cells){
								buttons_.Add(cell.button);
								buttonIcons_.Add(cell.buttonIcon);
							}
						}else{
							//交換リスト
							medalCell = requests_[(int)ResourceType.SimGachaMedalExchangeCell].prefab.InstantiateAsChild(goScrollView_.transform).GetComponent<SimUICell>();
							scrollView_.AddCell(medalCell);
						
							SimUIMedalExchangeCell exchangeList = medalCell.GetComponent<SimUIMedalExchangeCell>();
							exchangeList.Setup(trade);
									
							buttons_.Add(exchangeList.button);
							buttonIcons_.Add(exchangeList.buttonIcon);
							
						}
						++index;
						// Runs after every trade, removing icons whose buttonNo is 0 so they get
						// no long-tap handler.
						buttonIcons_.RemoveAll((SimUIButton p)=>p.buttonNo==0);
					}
				}
				
				phase++;
				break;
				
				case 1:
				// スクロールリセット
				scrollView_.ResetPosition();

				// 完了
				Done();
				break;
		}
	}
	

}
}
