/*
 * Builds and runs the gacha top screen: it loads a fixed set of UI prefabs, assembles the scroll
 * view, tab bar, camera and buttons, and fills the scroll view with cells for the selected lineup.
 * cmdCreate loads every prefab asynchronously and builds the fixed widgets once all loads finish.
 * cmdTabChange swaps the background, then rebuilds the cells from the lineup data, and it relies
 * on the prefab requests and scroll view that cmdCreate left behind. release_ tears everything
 * down from both cmdRelease and OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DRAROTEC;

namespace Simulation {
	public class SimGachaTopView : SimPanelView {
		public SimGachaTopView() {}

		/// <summary>
		/// Each member indexes both ResourceNames and requests_, so the order here must match the
		/// path order in ResourceNames, and Num gives the count of both.
		/// </summary>
		enum ResourceType {
			ScrollView,
			SimGachaTab,
			SimGachaNormal,
			SimGachaMedalExchange,
			SimGachaPremium,
			SimGachaFrame,
			SimGachaBannerLineup,
			SimGachaCamera,
			SimGachaButtonSkip,
			SimLobiRecButton,
			SimGachaMedalExchangeScroll,	/* メダル交換 */
			SimGachaAlchemyScroll,			/* 専用武器錬金 */
			FreeButton,
			Num,
		};

		string[] ResourceNames = {
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaTab.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaNormal.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaMedalExchange.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaPremium.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaFrame.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaBannerLineup.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaCamera.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaButtonSkip.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Lobi/SimLobiRecButton.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaMedalExchangeScroll.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaAlchemyScroll.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Shop/SimRainbowFree.prefab",
		};

		/// <summary>
		/// Holds one async load per ResourceType from cmdCreate until release_ unloads them. Cells
		/// built in cmdTabChange are instantiated from these prefabs.
		/// </summary>
		SysResourceRequest[] requests_ = null;

		GameObject goScrollView_ = null;
		SimUIScrollView scrollView_ = null;
		GameObject goGachaCamera_ = null;
		SimUIGachaTab tab_ = null;
		SimUIButton buttonSkip_ = null;
		List<SimUIGachaNormal> normalGachas_ = new List<SimUIGachaNormal>();
		List<SimUIGachaPremium> premiumGachas_ = new List<SimUIGachaPremium>();
		SimUIGachaMedalExchange medalExchange_ = null;
		SimUILobiRecButton lobiRecButton_ = null;
		SimUIGachaMedalExchange itemAlchemy_ = null;
		SimUIButton freeButton_ = null;
		/// <summary>
		/// Lineup id of the current tab, taken from args[0] in both cmdCreate and cmdTabChange and
		/// matched against lineupId.
		/// </summary>
		int selectedTab_ = 0;

		public SimUIGachaTab tab { get { return tab_; } }
		public List<SimUIGachaNormal> normalGachas { get { return normalGachas_; } }
		public List<SimUIGachaPremium> premiumGachas { get { return premiumGachas_; } }
		public SimUIGachaMedalExchange medalExchange { get { return medalExchange_; } }
		public SimUIGachaMedalExchange itemAlchemy { get { return itemAlchemy_; } }
		public SimUIButton buttonSkip { get { return buttonSkip_; } }
		public SimUILobiRecButton lobiRecButton { get { return lobiRecButton_; } }
		public int selectedTab { get { return selectedTab_; } }
		/// <summary>
		/// Dereferences scrollView_, so it throws while that field is null, before cmdCreate
		/// finishes or after release_.
		/// </summary>
		public UIScrollView scrollView { get { return scrollView_.scrollView; } }

		// ---------------------------------------------------------------------------
		//  Interface
		// ---------------------------------------------------------------------------
		public void PlayGachaBanner()
		{
			foreach(var x in premiumGachas_){
					x.Play();
			}
		}

		/// <summary>
		/// FREE表示用ボタン.
		/// </summary>
		public SimUIButton freeButon{
			get{return freeButton_;}
		}

		// ---------------------------------------------------------------------------
		//  Command
		// ---------------------------------------------------------------------------
		public override void cmdCreate ()
		{
			// Runs as a phased command. Phase 0 starts the loads, and phase 1 builds the UI only
			// when every load has finished.
			switch(phase){
			case 0:
				selectedTab_ = (int)args[0];

				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for(int i=0; i<(int)ResourceType.Num; ++i){
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
				}
				++phase;

				break;
			case 1:
				// Returns early without Done while any load is pending, so phase stays 1 and the
				// next call checks again.
				for(int i=0; i<(int)ResourceType.Num; ++i){
					if(requests_[i].isDone == false){ return; }
				}

				goScrollView_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab);
				scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();
				scrollView_.cellPadding = 10;
				scrollView_.overrideBounds = true;

				// TOP アイコン設定
				tab_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.SimGachaTab].prefab).GetComponent<SimUIGachaTab>();
				// Anchors the scroll view with room for the tab created just above.
				scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.WithTab);

				goGachaCamera_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Center, requests_[(int)ResourceType.SimGachaCamera].prefab);
				// スキップボタン
				buttonSkip_ = SysUIPanelManager.Instantiate2d(
					SysUIPanelId.Dialog, SysUIAnchorType.TopRight,
					requests_[(int)ResourceType.SimGachaButtonSkip].prefab)
					.GetComponent<SimUIButton>();
				// The skip button is created hidden on the dialog panel, and callers show it
				// through buttonSkip.
				buttonSkip_.isDisplay = false;

				// Capture/ Pause ボタン
				lobiRecButton_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.TopLeft,
						requests_[(int)ResourceType.SimLobiRecButton].prefab, new Vector3(1000, 1000, 0))
						.GetComponent<SimUILobiRecButton>();
				// The start button is shown only when capture is enabled for gacha, and the stop
				// button starts hidden.
				lobiRecButton_.buttonStart.isDisplay = 
						SimLobiSetting.IsEnableCapture(LobiRecordingType.Gacha);
				lobiRecButton_.buttonStop.isDisplay = false;

				freeButton_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight,
						requests_[(int)ResourceType.FreeButton].prefab).GetComponent<SimUIButton>();

				// The handler is subscribed once here and removed in release_, whether or not the
				// scroll view is still there.
				SimParamManager.onBadgeData += OnBadgeData;
				OnBadgeData(SimParamManager.jsonBadgeData);

				Done();
				break;
			}
		}

		public override void cmdShow ()
		{
			foreach(var x in premiumGachas_){
				x.Play();
			}
			OnBadgeData(SimParamManager.jsonBadgeData);

			// Runs the base show step as a sub-command after restarting the premium banners and
			// refreshing badge data.
			SelfCommand(base.cmdShow, args);
			Done();
		}

		public override void cmdRelease ()
		{
			release_();
			Done();
		}

		protected override void OnDestroy ()
		{
			release_();
			base.OnDestroy();
		}
		/// <summary>
		/// Each destroy is null-checked and its field cleared, so a second call is harmless. This
		/// matters because both cmdRelease and OnDestroy call it. Removing a handler that was never
		/// added has no effect.
		/// </summary>
		protected void release_()
		{
			if(goScrollView_ != null){
				Destroy(goScrollView_); goScrollView_ = null;
				scrollView_ = null;
			}
			SimParamManager.onBadgeData -= OnBadgeData;

			if(tab_ != null){ Destroy(tab_.gameObject); tab_ = null; }

			if(goGachaCamera_ != null){ Destroy(goGachaCamera_); goGachaCamera_ = null; }

			if(buttonSkip_ != null){ Destroy(buttonSkip_.gameObject); buttonSkip_ = null; }

			if(lobiRecButton_ != null){ Destroy(lobiRecButton_.gameObject); lobiRecButton_ = null; }
			if(freeButton_ != null){ Destroy(freeButton_.gameObject); freeButton_ = null; }

			if(requests_ != null){
				for(int i=0; i<(int)ResourceType.Num; ++i){
					// Each load is unloaded here, so cmdTabChange must not run after release_.
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
		}

		void OnBadgeData(SimJsonBadgeData badgeData)
		{
			if(badgeData == null) return;
		}

		public void cmdTabChange ()
		{
			switch(phase){
			case 0:
				selectedTab_ = (int)args[0];

				// Picks the background from the tab id: 50 gives BgGachaTop, 305 gives 305/100 = 3
				// and so BgGacha03, and 2 gives BgAlchemy.
				var bgName = "BgGachaTop";
				if(selectedTab_/100 >= 1){
					bgName = SysStringExtension.FormatString("BgGacha{0:D2}", selectedTab_/100);
				}
				if(selectedTab_ == 2) {
					bgName = "BgAlchemy";
				}
				// Enum.Parse throws ArgumentException if the built name is not a SimBGType member.
				var bgType = (SimBGType)System.Enum.Parse(typeof(SimBGType), bgName);

				// Waits for the background to be created before phase 1 rebuilds the cells.
				WaitCommand(SimUIManager.bg, SimUIManager.bg.cmdCreate, bgType);

				++phase;
				break;
			case 1:
				// Clears the old cells and the references to them before rebuilding for the new
				// tab.
				scrollView_.ClearCells(true);

				normalGachas_.Clear();
				premiumGachas_.Clear();
				medalExchange_ = null;
				itemAlchemy_ = null;

				// タブアイコン設定
				foreach(var icon in tab_.icons){
					var lineup = SysArrayExtension.Find(SimParamManager.jsonGachaLineup.gachaLineup, p=>{return p.lineupId==icon.lineupId;});
					// An icon is locked when its lineup is missing from the lineup data or is not
					// open, and only the icon whose lineupId equals selectedTab_ gets the cursor.
					icon.isLock = lineup == null ? true : !lineup.isOpen;
					icon.isCursor = (icon.lineupId == selectedTab_);
				}

				var lineupData = SysArrayExtension.Find(SimParamManager.jsonGachaLineup.gachaLineup, p=>{return p.lineupId==selectedTab_;});
				// With an unknown tab the scroll view is left empty and the command still
				// finishes.
				if(lineupData == null){
					SysDebug.Log("lineup {0} not found.", selectedTab_);
					Done();
					return;
				}

				SimUICell cell;
				int layer = 0;
				// Any gachaType other than 2 or 3 falls to the default normal cell. Only premium
				// and repeat cells take a layer number.
				foreach(var gacha in lineupData.gacha){
					switch(gacha.gachaType){
					default: // 通常ガチャ
						cell = requests_[(int)ResourceType.SimGachaNormal].prefab.InstantiateAsChild(goScrollView_.transform).GetComponent<SimUICell>();
						scrollView_.AddCell(cell);

						var normal = cell.GetComponent<SimUIGachaNormal>(); 
						normal.Setup(SimParamManager.jsonGachaLineup,gacha);
						normalGachas_.Add(normal);
						break;
					case 2: // プレミアムガチャ
					case 3: // リピートガチャ
						cell = requests_[(int)ResourceType.SimGachaPremium].prefab.InstantiateAsChild(goScrollView_.transform).GetComponent<SimUICell>();
						scrollView_.AddCell(cell);

						var premium = cell.GetComponent<SimUIGachaPremium>();
						// layer++ hands out layers in order: two premium gachas get 0 and 1, and
						// on the alchemy tab the alchemy cell then gets 2 and medal exchange gets
						// 3.
						premium.Setup(lineupData.lineupId, lineupData.isOpen, gacha, layer++, 
								scrollView_.widget, 
								requests_[(int)ResourceType.SimGachaFrame].prefab, requests_[(int)ResourceType.SimGachaBannerLineup].prefab,
								getTopBannerName_(selectedTab_, gacha));
						premiumGachas_.Add(premium);

						break;
					}
				}

				// 専用武器錬金時のセットアップ
				if(selectedTab_ == 2) {
					cell = requests_[(int)ResourceType.SimGachaAlchemyScroll].prefab.InstantiateAsChild(goScrollView_.transform).GetComponent<SimUICell>();
					scrollView_.AddCell(cell);
					itemAlchemy_ = cell.GetComponent<SimUIGachaMedalExchange>(); 
					itemAlchemy_.SetupScrollBanner(SimParamManager.jsonGachaLineup);
					itemAlchemy_.SetupLayer(layer++, scrollView_.widget);
					itemAlchemy_.scrollBanner.Setup(SimParamManager.jsonGachaLineup.alchemyBanners,5);
					// The alchemy cell is forced active, and its button is enabled whatever its
					// setup set.
					itemAlchemy_.inactive.SetActive(false);
					itemAlchemy_.button.isEnable = true;

					// メダル交換の作成.
					cell = requests_[(int)ResourceType.SimGachaMedalExchangeScroll].prefab.InstantiateAsChild(goScrollView_.transform).GetComponent<SimUICell>();
					scrollView_.AddCell(cell);
					medalExchange_ = cell.GetComponent<SimUIGachaMedalExchange>();
					medalExchange_.SetupScrollBanner(SimParamManager.jsonGachaLineup);
					medalExchange_.SetupLayer(layer++, scrollView_.widget);
					medalExchange_.scrollBanner.Setup(SimParamManager.jsonGachaLineup.banners, 3);
				}

				// Resets the scroll position once all cells are added, so a new tab starts at the
				// top.
				scrollView_.ResetPosition(true);
				Done();
				break;
			}
		}

		/// <summary>
		/// Receives the selected tab id as lineupId. Ids under 100 map to campaign, and larger ones
		/// map to chapter plus lineupId/100. For example, 305 with bannerId 7 gives
		/// chapter03_0007.prefab, and 50 gives campaign_0007.prefab.
		/// </summary>
		private string getTopBannerName_(int lineupId, SimJsonGachaData gachaData){
			var filePath = lineupId < 100 ? "campaign" : SysStringExtension.FormatString("chapter{0:D2}", lineupId/100);
			var path = SysStringExtension.FormatString("Assets/DLC/2DTextures/Gacha_Banners_Premium/{0}_{1:D4}.prefab",
					filePath, gachaData.bannerId);

			SysDebug.Log(path);

			return path;
		}
	}
}
