/*
 * Builds and fills a scrolling list of support items. cmdCreate loads four prefabs asynchronously,
 * instantiates the scroll view, a shop button and a hidden item detail dialog, then fills the list
 * from the cached quest menu. Sort turns support item entries into item data, and sortUpdate
 * rebuilds the cells and shows an empty message when there are none. release_ frees cell data and
 * destroys each created object. It runs from both cmdRelease and OnDestroy, and its null checks
 * stop the second run from destroying anything twice.
 */
using UnityEngine;
using System.Collections.Generic;
using Enum = System.Enum;
using Math = System.Math;

using DRAROTEC;

namespace Simulation
{
	public class SimQuestSupportItemView : SimPanelView
	{
		enum ResourceType
		{
			ScrollView,
			Item,
			SubShop,
			Support,
			Num
		};
		
		/// <summary>
		/// Indexed by ResourceType, so the order of these paths must match the enum order.
		/// </summary>
		string[] ResourceNames = new string[ (int)ResourceType.Num ]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Item/SimItem.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimMenuSubShop.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimSupportItem.prefab"
		};

		SysResourceRequest[] requests_;
		
		GameObject goScrollView_;
		SimUIScrollView scrollView_;
		SimJsonSupportItemData[] supportItem_;
		SimUIItemDetail itemDetail_;
		
		List<SimUIItem> cellItem_ = new List<SimUIItem>();
		List<SimJsonItemData> sortItemList_ = new List<SimJsonItemData>();
		SimUIEmptyMessage emptyMessage_;
		SimUIButton buttonShop_;
	
		public	List<SimUIItem> cellItem{ get{ return cellItem_; } }
		public	SimUIItemDetail itemDetail{ get{ return itemDetail_; } }
		public List<SimJsonItemData> sortItemList{ get{ return sortItemList_; } }
		public SimUIButton buttonShop { get{ return buttonShop_; } }

		/// <summary>
		/// Replaces the whole list on each call, and each entry keeps only the item id and count.
		/// </summary>
		public	void	Sort( SimJsonSupportItemData[] supportItem, bool isActive=false )
		{
			supportItem_ = supportItem;
			sortItemList_.Clear();
			for ( int i = 0; i < supportItem_.Length; i++ )
			{
				SimJsonItemData item = new SimJsonItemData();
				item.id = supportItem_[i].itemId;
				item.num = supportItem_[i].itemNum;
				sortItemList_.Add( item );
			}
			
			sortUpdate();
		}
		
		
		public override void cmdCreate() 
		{
			switch ( phase )
			{
			// リソース指定.
			case 0:
				requests_ = new DRAROTEC.SysResourceRequest[ (int)ResourceType.Num ];
				for ( int i = 0; i < (int)ResourceType.Num; i++ )
				{
					requests_[i] = DRAROTEC.SysResourceLoader.Load( ResourceNames[i], DRAROTEC.SysResourceLoadType.Async );
				}
				phase ++;
				break;

			//　リソースロード
			case 1:
				// Returns without advancing phase until every request is done, so instantiation
				// only ever uses loaded prefabs.
				for ( int i = 0; i < (int)ResourceType.Num; i++ )
				{
					if ( requests_[i].isDone == false )
					{
						return;
					}
				}
				
				goScrollView_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab );
				scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();
				
				buttonShop_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.SubShop].prefab ).GetComponent<SimUIButton>();

				itemDetail_ = SysUIPanelManager.Instantiate2d( SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.Support].prefab ).GetComponent<SimUIItemDetail>();
				// The detail dialog starts hidden with its open animation stopped; the owning
				// window shows and animates it when a cell is pressed.
				itemDetail_.gameObject.SetActive( false );
				itemDetail_.animOpen.Stop();
				
				phase++;
				break;
			case 2:
				// SimParamManager.jsonQuestMenu must already be set, since supportItem is read
				// from it directly.
				Sort( SimParamManager.jsonQuestMenu.supportItem, true );			
				Done();
				break;
			}
		}
		
		public override void cmdRelease() 
		{
			release_();
			Done();
		}
		
		protected override void OnDestroy() 
		{
			release_();
			
			base.OnDestroy();
		}
		
		protected void release_()
		{
			foreach( SimUIItem item in cellItem_ )
			{
				item.releaseData_();
			}
			
			cellItem_.Clear();
			
			if ( goScrollView_ != null )
			{
				Object.Destroy( goScrollView_ );
				goScrollView_ = null;
			}
			
			if ( buttonShop_ != null )
			{
				Object.Destroy( buttonShop_.gameObject );
				buttonShop_ = null;
			}

			if ( itemDetail_ != null )
			{
				Object.Destroy( itemDetail_.gameObject );
				itemDetail_ = null;
			}
			
			if ( emptyMessage_ != null )
			{
				SimUIEmptyMessage.RemoveMessage( scrollView_, emptyMessage_ );
				emptyMessage_ = null;
			}
			
			sortItemList_.Clear();
		}
		void sortUpdate()
		{
			cellItem_.Clear();
			scrollView_.ClearCells( true );
			// The scroll view is told the full item count while at most 10 cells are built, each
			// given the whole array and its starting index; for 25 items WrapCell gets 25 and 10
			// cells are created.
			scrollView_.WrapCell( true, sortItemList_.Count );
	
			// 最大10件の表示
			int setCount = Math.Min( 10, sortItemList_.Count );
	
			for ( int i = 0; i < setCount; i++ )
			{
				GameObject cell = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.Item].prefab );
				SimUIItem item = cell.GetComponentInChildren<SimUIItem>();
				item.Setup( sortItemList_.ToArray(), i );
				scrollView_.AddCell( item );
		
				cellItem_.Add( item );
			}
			
			// The empty message is added at most once and removed when items appear again, so
			// emptyMessage_ is non-null exactly while one is shown.
			if ( setCount == 0 )
			{
				if ( emptyMessage_ == null )
				{
					emptyMessage_ = SimUIEmptyMessage.AddMessage( scrollView_, SimEmptyMessageType.support_item );
				}
			}
			else if ( emptyMessage_ != null )
			{
				SimUIEmptyMessage.RemoveMessage( scrollView_, emptyMessage_ );
				emptyMessage_ = null;
			}
			
			scrollView_.SetAnchor( SysUIPanelManager.GetPanel( panelId ).transform, SimUIScrollView.AnchorType.Normal );
			
			scrollView_.ResetPosition( true );
		}
		
		/// <summary>
		/// Each of these helpers looks up the item's base data and returns one field of it.
		/// </summary>
		int itemShow( SimJsonItemData item ) { return SimBaseDataUtil.GetBaseData( item ).show; }
		int itemPriority( SimJsonItemData item ) { return SimBaseDataUtil.GetBaseData( item ).priority; }
		int itemID( SimJsonItemData item ) { return SimBaseDataUtil.GetBaseData( item ).id; }
	}
}
