/*
 * Builds a shop panel in phases: cmdCreate starts asynchronous loads of every prefab in
 * ResourceNames and waits on later calls until all have finished. It then instantiates three
 * scroll views from the same prefab, plus a tab strip and a free button, and fills each view with
 * its own method: cmdScrollView adds a sale-end message and the law button, cmdItemScrollView adds
 * the item summary, purchasable catalog cells and the possessions list, and cmdPremiumScrollView
 * adds a second sale-end message. The fill methods read requests_, so they need cmdCreate's loads
 * to exist. release_ unloads and destroys everything for both cmdRelease and OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// お買い物画面
	/// </summary>
	public class SimShopView : SimPanelView
	{
		/// <summary>
		/// Slots of the loaded prefabs; each member's value indexes both ResourceNames and
		/// requests_, so the two must stay in the same order, and Num (10) is the count used to
		/// size and loop over them.
		/// </summary>
		private enum ResourceType
		{
			ScrollView,
			ShopTab,
			FreeButton,
			ScrollBanner,
			LawButton,
			PossessionsList,
			RainbowGear,
			ItemList,
			ItemCell,
			SimCellPack,
			Num,
		};

		/// <summary>
		/// Background height passed to BgHeightSet for both sale-end message cells.
		/// </summary>
		const int EMPTY_BG_SIZE = 80;

		/// <summary>
		/// One load request per ResourceType slot, created in cmdCreate phase 0 and set back to
		/// null by release_, whose null check then skips unloading a second time.
		/// </summary>
		private SysResourceRequest[] requests_ = null;
		
		string[] ResourceNames =
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Shop/SimShopTab.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Shop/SimRainbowFree.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Alchemy/SimEmptyMessageAlchemy.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Shop/SimShopLawButton.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Shop/SimItemPossessionsList.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Shop/SimCellRainbowGear.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Shop/SimItemList.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Shop/SimCellItem.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Shop/SimCellPack.prefab",
		};

		private GameObject goScrollView_ = null;
		private SimUIScrollView scrollView_ = null;

		private GameObject goItemScrollView_ = null;
		private SimUIScrollView itemScrollView_ = null;

		private GameObject goPremiumScrollView_ = null;
		private SimUIScrollView premiumScrollView_ = null;

		private SimUIShopTab2 shopTab_ = null;
		private SimUIButton freeButton_ = null;

		private SimUIScrollBanner rScrollBanner_ = null;
		private SimUIScrollBanner iScrollBanner_ = null;
		private SimUIScrollBanner pScrollBanner_ = null;

        private SimUIButton lawButton_ = null;

		private SimUIPossessionsList possessionsList_ = null;
		private List<SimUIRainbowGearCell> rainbowGear_ = new List<SimUIRainbowGearCell>();

		private SimUIItemList itemList_ = null;
		private List<SimUIItemCell> itemCell_ = new List<SimUIItemCell>();
		/// <summary>
		/// Set when cmdCreate starts loading and cleared by release_; while it is set, a new
		/// cmdCreate call reports completion at once without loading again.
		/// </summary>
		private bool isCreated_ = false;

		private List<SimUIPremiumCell> premiumCell_ = new List<SimUIPremiumCell>();


		/// <summary>
		/// Shopタブ取得
		/// </summary>
		public SimUIShopTab2 shopTab
		{
			get
			{
				return shopTab_;
			}
		}

		public SimUIButton freeButon
		{
			get{ return freeButton_; }
		}

		public SimUIScrollView scrollView
		{
			get{ return scrollView_; }
		}

		public SimUIScrollView itemScrollView
		{
			get{ return itemScrollView_; }
		}
		public SimUIScrollView premiumScrollView
		{
			get{ return premiumScrollView_; }
		}

		public SimUIItemList itemList
		{
			get { return itemList_; }
		}

		/// <summary>
		/// Holds only cells for catalog entries that passed the filter in cmdItemScrollView, so a
		/// position here can differ from the entry's position in the catalog list.
		/// </summary>
		public List<SimUIItemCell> itemCell
		{
			get { return itemCell_; }
		}

		public List<SimUIPremiumCell> premiumCell
		{
			get { return premiumCell_; }
		}
		public List<SimUIRainbowGearCell> rainbowGear
		{
			get { return rainbowGear_; }
		}

		public SimUIButton lawButton
		{
			get { return lawButton_; }
		}

        public SimUIPossessionsList possessionsList
        {
            get { return possessionsList_; }
        }

		public SimUIScrollBanner rScrollBanner
		{
			get { return rScrollBanner_; }
		}

		public SimUIScrollBanner iScrollBanner
		{
			get { return iScrollBanner_; }
		}
		public SimUIScrollBanner pScrollBanner
		{
			get { return pScrollBanner_; }
		}


        public SimUIButton webPremiumButton
        {
            get { return webPremiumButton_; }
        }
        private SimUIButton webPremiumButton_ = null;

		/// <summary>
		/// 生成
		/// </summary>
		public override void cmdCreate()
		{
			// phase steps 0, 1, 2 across calls: 0 starts loading, 1 waits and builds, 2 reports
			// completion through Done.
			switch( phase )
			{
			case 0:
				// Already built and not yet released: finish without loading or instantiating
				// anything.
				if(isCreated_)
				{
					Done();
					break;
				}

				isCreated_ = true;

				requests_ = new SysResourceRequest[(int)ResourceType.Num];

				// リソースの読み込みを開始
				for( int i = 0; i < (int)ResourceType.Num; i++ )
				{
					requests_[i] = SysResourceLoader.Load( ResourceNames[i], SysResourceLoadType.Async, false );
				}
				
				phase++;
				break;
				
			case 1:
				for( int i = 0; i < (int)ResourceType.Num; i++ )
				{
					// 読み込み完了を待つ
					if( !requests_[i].isDone )
					{
						// Returning without phase++ keeps the state at 1, so the next call checks
						// every request again; nothing is built until all ten have finished.
						return;
					}
				}
				
				// パネルにパーツを配置していく
				goScrollView_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab );
				scrollView_=goScrollView_.GetComponent<SimUIScrollView>();
				scrollView_.cellPadding = -70.0f;
				scrollView_.overrideBounds = true;
				// 配置を確定させるため、一回アクティブにして配置処理を強制実行
				scrollView_.gameObject.SetActive( false );
				cmdScrollView();
				scrollView_.gameObject.SetActive( true );

				// The item and premium views are separate instances of the same scroll-view prefab
				// as the main one, each with its own padding and fill method.
				goItemScrollView_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab );
				itemScrollView_=goItemScrollView_.GetComponent<SimUIScrollView>();
				itemScrollView_.cellPadding = 40.0f;
				itemScrollView_.overrideBounds = true;
				// 配置を確定させるため、一回アクティブにして配置処理を強制実行
				itemScrollView_.gameObject.SetActive( false );		
				cmdItemScrollView();
				itemScrollView_.gameObject.SetActive( true );

				goPremiumScrollView_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab );
				premiumScrollView_ = goPremiumScrollView_.GetComponent<SimUIScrollView>();
				premiumScrollView_.cellPadding = 40.0f;
				premiumScrollView_.overrideBounds = true;
				// 配置を確定させるため、一回アクティブにして配置処理を強制実行
				premiumScrollView_.gameObject.SetActive( false );	
				cmdPremiumScrollView();
				premiumScrollView_.gameObject.SetActive( true );

				// 従来のタブ
				shopTab_ = SysUIPanelManager.Instantiate2d(panelId,SysUIAnchorType.Top,requests_[(int)ResourceType.ShopTab].prefab).GetComponent<SimUIShopTab2>();

				int index=0;
				// Numbers the tab buttons 0, 1, 2 and so on in tabButton order, giving each its
				// position as buttonNo.
				foreach(SimUIEquipTabIcon simEuip in shopTab_.tabButton )
				{
					simEuip.button.buttonNo = index;
					index++;
				}
				freeButton_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.FreeButton].prefab ).GetComponent<SimUIButton>();

				phase++;
				break;

			case 2:
				Done();
				break;
			}
		}
		
		/// <summary>
		/// 解放
		/// </summary>
		public override void cmdRelease()
		{ 
			release_();
			Done();
		}

		/// <summary>
		/// 破棄
		/// </summary>
		protected override void OnDestroy()
		{
			// Runs the teardown even when the object is destroyed without cmdRelease; after
			// cmdRelease the null checks in release_ skip the parts already freed.
			release_();
			base.OnDestroy();
		}

		/// <summary>
		/// Shared teardown: each part is destroyed only if non-null and then nulled, so a second
		/// run frees nothing more. Cell lists are only cleared and nulled here; the cell objects
		/// were created as children of the scroll views destroyed above, and Unity destroys
		/// children with their parent.
		/// </summary>
		protected void release_()
		{
			if( requests_ != null )
			{
				for( int i = 0; i < (int)ResourceType.Num; i++ )
				{
					requests_[i].UnloadAsset();
				}

				requests_ = null;
			}
			if( shopTab_ != null )
			{
				UnityEngine.Object.Destroy( shopTab_.gameObject );
				shopTab_ = null;
			}
			if( rScrollBanner_ != null )
			{
				UnityEngine.Object.Destroy( rScrollBanner_.gameObject );
				rScrollBanner_ = null;
			}
			if( iScrollBanner_ != null )
			{
				UnityEngine.Object.Destroy( iScrollBanner_.gameObject );
				iScrollBanner_ = null;
			}
			if( pScrollBanner_ != null )
			{
				UnityEngine.Object.Destroy( pScrollBanner_.gameObject );
				pScrollBanner_ = null;
			}
			if( goScrollView_ != null )
			{
				UnityEngine.Object.Destroy( goScrollView_);
				scrollView_ = null;
				goScrollView_ = null;
			}
			if( goItemScrollView_ != null )
			{
				UnityEngine.Object.Destroy( goItemScrollView_);
				itemScrollView_ = null;
				goItemScrollView_ = null;
			}
			if( goPremiumScrollView_ != null )
			{
				UnityEngine.Object.Destroy( goPremiumScrollView_);
				premiumScrollView_ = null;
				goPremiumScrollView_ = null;
			}
			if( freeButton_ != null )
			{
				UnityEngine.Object.Destroy( freeButton_.gameObject );
				freeButton_ = null;
			}
			if( possessionsList_ != null )
			{
				UnityEngine.Object.Destroy( possessionsList_.gameObject );
				possessionsList_ = null;
			}
			if( itemList_ != null )
			{
				UnityEngine.Object.Destroy( itemList_.gameObject );
				itemList_ = null;
			}
			if( rainbowGear_ != null )
			{
				rainbowGear_.Clear();
				rainbowGear_ = null;
			}
			if( itemCell_ != null )
			{
				itemCell_.Clear();
				itemCell_ = null;
			}
			if( premiumCell_ != null )
			{
				premiumCell_.Clear();
				premiumCell_ = null;
			}
			if( lawButton_ != null )
			{
				UnityEngine.Object.Destroy( lawButton_.gameObject );
				lawButton_ = null;
			}
			if (webPremiumButton_ != null)
			{
				UnityEngine.Object.Destroy(webPremiumButton_.gameObject);
				webPremiumButton_ = null;
			}

			// Cleared so that a later cmdCreate does not take its early Done path.
			isCreated_ = false;
		}

		public void cmdScrollView()
		{
			// Clearing first lets this rebuild the view when called again instead of adding to old
			// cells.
			scrollView_.ClearCells(true);
			rainbowGear_.Clear();

			SimUICell cell;

			// 虹色装備
			{
				// 虹石販売終了時の表示
				{
					// ScrollView+3 is index 3, the ScrollBanner slot, whose path in ResourceNames
					// is the empty-message prefab; the cell is set up as the rainbow sale-end
					// message.
					cell = SysGameObjectExtension.InstantiateAsChild( requests_[(int)ResourceType.ScrollView+3].prefab, goScrollView_.transform ).GetComponent<SimUICell>();
					SimUIEmptyMessage emptyMessage = cell.GetComponent<SimUIEmptyMessage>();
					emptyMessage.Setup( SimEmptyMessageType.shop_rainbow_sale_end );
					emptyMessage.BgHeightSet( EMPTY_BG_SIZE );
					emptyMessage.LabelAlignment( NGUIText.Alignment.Center );
					scrollView_.AddCell( cell );
				}
			}

            //法律表記
            lawButton_ = SysGameObjectExtension.InstantiateAsChild(requests_[(int)ResourceType.LawButton].prefab, goScrollView_.transform).GetComponent<SimUIButton>();
            // The law button's own SimUICell is added after the message cell.
            cell = lawButton_.GetComponent<SimUICell>();
            scrollView_.AddCell(cell);

			scrollView_.ResetPosition(true);

			scrollView_.SetAnchor( SysUIPanelManager.GetPanel( panelId ).transform, SimUIScrollView.AnchorType.Select );
		}

		/// <summary>
		/// スクロールビュー独自で配置系処理を行うために呼び出す
		/// </summary>
		public void cmdItemScrollView()
		{
			itemScrollView_.ClearCells(true);
			itemCell_.Clear();

			SimUICell cell;


			// お買い物情報（排出アイテム等）

			itemList_ = SysGameObjectExtension.InstantiateAsChild(requests_[(int)ResourceType.ItemList].prefab, goItemScrollView_.transform).GetComponent<SimUIItemList>();
			itemList_.Setup();
			// Each icon setup gets true only when the matching user count is above zero;
			// potStamina 0, for example, passes false.
			itemList_.SetupStaminaIcon(SimParamManager.jsonHome.userParam.potStamina > 0);
			itemList_.SetupLicenseIcon(SimParamManager.jsonHome.userParam.potPower > 0);

			cell = itemList_.GetComponent<SimUICell>();
			itemScrollView_.AddCell( cell );


			// 購入商品一覧
			GameObject notListItem;
			// listIndex counts only cells actually created and indexes itemCell_; buttonNo counts
			// every catalog entry, skipped or not, so it stays equal to the entry's index in
			// jsonShopList.list.
			int listIndex = 0;
			int buttonNo = 0;
			foreach( SimJsonShopCatalog json_shopCatalog in SimParamManager.jsonShopList.list )
			{
				// 無効データは表示しない
				if( json_shopCatalog.end == -1
				    || ( json_shopCatalog.bought >= json_shopCatalog.limit && json_shopCatalog.limit > 0 )
				  )
				{
					// An entry is skipped when end is -1, or when limit is positive and bought has
					// reached it: limit 3 with bought 3 is skipped, while limit 0 never caps, so
					// bought 5 still shows. buttonNo still advances for the skipped entry.
					buttonNo++;
					continue;
				}

				itemCell_.Add(SysGameObjectExtension.InstantiateAsChild(requests_[(int)ResourceType.ItemCell].prefab, goItemScrollView_.transform).GetComponent<SimUIItemCell>());

				itemCell_[listIndex].Setup( json_shopCatalog);

				itemCell_[listIndex].SetRootNotice( json_shopCatalog, SimParamManager.jsonBadgeData.shop );

				// Example: if catalog entry 0 is skipped and entry 1 is shown, this cell is
				// itemCell_[0] with buttonNo 1.
				itemCell_[listIndex].buttonPrice.buttonNo = buttonNo;

				cell = itemCell_[listIndex].GetComponent<SimUICell>();
				itemScrollView_.AddCell( cell );


				buttonNo++;
				listIndex++;

			}
			// The possessions list is added after all item cells and is given the whole shop list,
			// including entries filtered out above.
			notListItem = SysGameObjectExtension.InstantiateAsChild(requests_[(int)ResourceType.PossessionsList].prefab, goItemScrollView_.transform);
			possessionsList_ = notListItem.GetComponent<SimUIPossessionsList>();
			possessionsList_.Setup(SimParamManager.jsonShopList);
				
			cell = possessionsList_.GetComponent<SimUICell>();
			itemScrollView_.AddCell( cell );
				
			itemScrollView_.ResetPosition(true);

			itemScrollView_.SetAnchor( SysUIPanelManager.GetPanel( panelId ).transform, SimUIScrollView.AnchorType.Select );

		}

		public void cmdPremiumScrollView()
		{
			// Like the other fill methods, clears the view and its cell list before adding, so
			// repeated calls don't stack cells; premiumCell_ stays empty here.
			premiumScrollView_.ClearCells(true);
			premiumCell_.Clear();
			SimUICell cell;
			// 虹石販売終了時の表示
			{
				// Same empty-message prefab as in cmdScrollView, configured with the premium
				// sale-end type.
				cell = SysGameObjectExtension.InstantiateAsChild(requests_[(int)ResourceType.ScrollView+3].prefab, goScrollView_.transform).GetComponent<SimUICell>();
				SimUIEmptyMessage emptyMessage = cell.GetComponent<SimUIEmptyMessage>();
				emptyMessage.Setup(SimEmptyMessageType.shop_premium_sale_end);
				emptyMessage.BgHeightSet(EMPTY_BG_SIZE);
				emptyMessage.LabelAlignment(NGUIText.Alignment.Center);
				premiumScrollView_.AddCell(cell);
			}

			premiumScrollView_.ResetPosition(true);

			premiumScrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.Select);
		}
	}
}
