/*
 * Builds the item list screen. cmdCreate takes the fetched item list from args[0], loads five
 * prefabs asynchronously, and creates the scroll view, the tab bar and two hidden detail panels
 * before sorting for the initial tab. Sort keeps the selected tab's items according to each item's
 * show rule and orders them by priority, then by id; sortUpdate then rebuilds the scroll view's
 * cells from the result. The accessors expose the tabs, cells, detail panels and sorted list so
 * the window can wire up input. release_ runs from both cmdRelease and OnDestroy and tears
 * everything down.
 */
using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// SimOptionItemView
	/// </summary>
	public class SimOptionItemView : SimPanelView
	{
		/// <summary>
		/// ResourceType.
		/// </summary>
		enum ResourceType
		{
			/// <summary>
			/// Each entry indexes ResourceNames, so the order of the two must match; Num sizes the
			/// requests.
			/// </summary>
			ScrollView=0,
			Item,
			Tab,
			Detail,
			DetailRainbowGear,
			
			Num
		};

		/// <summary>
		/// The resource names.
		/// </summary>
		string [] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Item/SimItem.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Item/SimItemTab5.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Item/SimItemDetail.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Item/SimItemDetailRainbowGear.prefab",
		};

		// private variables.
		private SysResourceRequest				[]requests_ = null;
		private GameObject scrollViewGameObject_ = null;
		private SimUIScrollView scrollView_ = null;
		private SimUIItemTab5					tabItem_ = null;
		/// <summary>
		/// The tab value (1 to 5) that cmdCreate sorts for first.
		/// </summary>
		private int selectedTab_ = 1;
		private SimJsonItemGet itemGet_ = null;
		private List<SimUIItem> cellItem_ = new List<SimUIItem>();
		private List<SimJsonItemData> sortItemList_ = new List<SimJsonItemData>();
		private SimUIItemDetail									itemDetail_ = null;
		private SimUIItemDetail									itemDetailRainbowGear_ = null;
		private SimUIEmptyMessage								emptyMessage_=null;

		// accessors.
		public SimUIItemTab5 tabItem { get{ return tabItem_; } }
		public List<SimUIItem> cellItem { get{ return cellItem_; } }
		public SimUIItemDetail itemDetail { get{ return itemDetail_; } }
		public SimUIItemDetail itemDetailRainbowGear { get{ return itemDetailRainbowGear_; } }
		public List<SimJsonItemData> sortItemList { get{ return sortItemList_; } }

		/// <summary>
		/// Sort.
		/// </summary>
		/// <param name="selectedTab">Selected tab.</param>
		/// <param name="isActive">If set to <c>true</c> is active.</param>
		public void Sort(int selectedTab, bool isActive = false)
		{
			selectedTab_ = selectedTab;
			sortItemList_.Clear();

			// ソート.
			for(int i=0; i<itemGet_.items.Length; i++)
			{
				// 装備がマスターに無いことがあるためここでは取得できない場合は無視.
				var baseData = SimBaseDataUtil.GetBaseData(itemGet_.items[i]);
				// Items whose base data is missing are left out, so the helpers below only ever
				// see items that have base data.
				if(baseData == null) { continue; }

				if(baseData.tab == selectedTab_)
				{
					// タブの表示グループに依存.
					var showType = itemShow(itemGet_.items[i]);
					// A show value of 0 always lists the item, 1 never lists it, and 2 lists it
					// only if num is above 0; any other value leaves it out.
					switch(showType)
					{
					// 所持有無によらる.
					case 0: 
						sortItemList_.Add(itemGet_.items[i]);
						break;

					// 常に非表示.
					case 1:
						break;

					// 所持有のもののみ表示.
					case 2:
						if(itemGet_.items[i].num > 0)
						{
							sortItemList_.Add(itemGet_.items[i]);
						}
						break;
					}
				}
			}

			// Lower priority comes first, and ties fall back to lower id: priorities 1 and 2 put
			// the first item ahead, and equal priorities with ids 5 and 9 put id 5 ahead.
			sortItemList_.Sort(delegate(SimJsonItemData a, SimJsonItemData b)
			{
				// タブの優先度順.
				if(itemPriority(a) != itemPriority(b))
				{
					return itemPriority(a).CompareTo(itemPriority(b));
				}

				// 優先度が同じならID順.
				return itemID(a).CompareTo(itemID(b));
			});

			sortUpdate();

			// tabItem_ is null before cmdCreate phase 1 and after release_, so a sort at those
			// times skips the tab refresh.
			if(tabItem_ != null)
			{
				tabItem_.Setup(selectedTab, isActive);
			}
		}
		/// <summary>
		/// cmdCreate.
		/// </summary>
		public override void cmdCreate()
		{
			switch(phase)
			{
			// loading string asset.
			case 0:
				itemGet_ = args[0] as SimJsonItemGet;

				// loading prefabs.
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for(int i=0; i<(int)ResourceType.Num; i++)
				{
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
				}

				phase++;
				break;
			
			// waiting for completing async loading.
			case 1:
				for(int i=0; i<(int)ResourceType.Num; i++)
				{
					if(requests_[i].isDone == false)
					{ return; }
				}

				scrollViewGameObject_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center,
					requests_[(int)ResourceType.ScrollView].prefab);
				scrollView_ = scrollViewGameObject_.GetComponent<SimUIScrollView>();
				tabItem_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top,
					requests_[(int)ResourceType.Tab].prefab).GetComponent<SimUIItemTab5>();
				itemDetail_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.Center,
					requests_[(int)ResourceType.Detail].prefab).GetComponent<SimUIItemDetail>();
				// Both detail panels are created on the Dialog panel, then hidden with their open
				// animation stopped, until the window shows one on a cell click.
				itemDetail_.gameObject.SetActive(false);
				itemDetail_.animOpen.Stop();
				itemDetailRainbowGear_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.Center,
					requests_[(int)ResourceType.DetailRainbowGear].prefab).GetComponent<SimUIItemDetail>();
				itemDetailRainbowGear_.gameObject.SetActive(false);
				itemDetailRainbowGear_.animOpen.Stop();
				phase++;
				break;

			case 2:
				Sort(selectedTab_, true);

				Done();
				break;
			}
		}

		/// <summary>
		/// cmdRelease.
		/// </summary>
		public override void cmdRelease()
		{
			release_();

			Done();
		}

		/// <summary>
		/// OnDestroy.
		/// </summary>
		protected override void OnDestroy()
		{
			release_();
			
			base.OnDestroy();
		}

		/// <summary>
		/// Release this instance.
		/// </summary>
		protected void release_()
		{
			// アイコンを手動非同期破棄.
			foreach(var cell in cellItem_)
			{
				// Each cell's data is released before the list is cleared, as in sortUpdate.
				cell.releaseData_();
			}
			cellItem_.Clear();

			if(tabItem_ != null)
			{
				GameObject.Destroy(tabItem_.gameObject);
				tabItem_ = null;
			}

			if(scrollViewGameObject_ != null)
			{
				GameObject.Destroy(scrollViewGameObject_);
				scrollViewGameObject_ = null;
			}
			if(itemDetail_ != null)
			{
				GameObject.Destroy(itemDetail_.gameObject);
				itemDetail_ = null;
			}
			if(itemDetailRainbowGear_ != null)
			{
				GameObject.Destroy(itemDetailRainbowGear_.gameObject);
				itemDetailRainbowGear_ = null;
			}

			// The empty message is only present when the last sort produced no items.
			if(emptyMessage_ != null)
			{
				SimUIEmptyMessage.RemoveMessage(scrollView_, emptyMessage_);
				emptyMessage_ = null;
			}

			sortItemList_.Clear();
		}

		/// <summary>
		/// ソートの更新.
		/// </summary>
		private void sortUpdate()
		{
			foreach(var cell in cellItem_)
			{
				cell.releaseData_();
			}
			cellItem_.Clear();
			// At most eight cell objects are created, while WrapCell receives the full item count.
			// Each cell gets the whole sorted array and its own index, so 20 items yield 8 cells
			// with indexes 0 to 7.
			scrollView_.ClearCells(true);
			scrollView_.WrapCell(true, sortItemList_.Count);
			int count = Mathf.Min(8, sortItemList_.Count);

			for(int i=0; i<count; i++)
			{
				var obj = SysUIPanelManager.Instantiate2d(panelId,
					SysUIAnchorType.Center,
					requests_[(int)ResourceType.Item].prefab);

				var item = obj.GetComponentInChildren<SimUIItem>();
				item.Setup(sortItemList_.ToArray(), i);
				scrollView_.AddCell(item);
				cellItem_.Add(item);
			}

			// The empty message is added only once and removed as soon as a sort yields items.
			if(count == 0)
			{
				if(emptyMessage_==null)
				{
					emptyMessage_=SimUIEmptyMessage.AddMessage(scrollView_, SimEmptyMessageType.item_list);
				}
			}
			else if(emptyMessage_ != null)
			{
				SimUIEmptyMessage.RemoveMessage(scrollView_, emptyMessage_);
				emptyMessage_ = null;
			}

			scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.Select);
			scrollView_.ResetPosition(true);
		}
		/// <summary>
		/// アイテムの表示定義を取得.
		/// </summary>
		/// <returns>The show type.</returns>
		/// <param name="item">Item.</param>
		private int itemShow(SimJsonItemData item)
		{
			// Used only from Sort, on items that already passed the base data check.
			return SimBaseDataUtil.GetBaseData(item).show;
		}

		/// <summary>
		/// アイテムの優先度を取得.
		/// </summary>
		/// <returns>The priority.</returns>
		/// <param name="item">Item.</param>
		private int itemPriority(SimJsonItemData item)
		{
			return SimBaseDataUtil.GetBaseData(item).priority;
		}

		/// <summary>
		/// アイテムのIDを取得.
		/// </summary>
		/// <returns>The item ID.</returns>
		/// <param name="item">Item.</param>
		private int itemID(SimJsonItemData item)
		{
			return SimBaseDataUtil.GetBaseData(item).id;
		}
	}
}
