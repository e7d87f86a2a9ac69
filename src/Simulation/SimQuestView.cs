/*
 * Provides the quest screen's dialog panels: a base quest panel, a ruins selection panel, a
 * support dialog with an item list and a support item detail dialog. cmdCreate loads six prefabs
 * asynchronously and instantiates four of them hidden on the Dialog panel, choosing the base
 * layout by whether the location is hidden; the item prefab is kept for list cells. cmdShow and
 * cmdHide play the base panel's open animation forward or backward for specific argument values
 * and otherwise defer to the base class. SetupItem fills the support dialog list from quest menu
 * data, and release_ destroys what was created.
 */
namespace Simulation
{
	using UnityEngine;
	using Enum=System.Enum;
	
	using System.Collections.Generic;

	using DRAROTEC;
	
	public class SimQuestView : SimPanelView
	{
		enum ResourceType
		{
			Base,			// 番地指定が表示されている時
			Base_NoLocation,// 番地指定が表示されていない時
			Ruins,
			Support,
			SupportItem,
			Item,
			Num
		};
		
		/// <summary>
		/// Indexed by ResourceType, so this order must match the enum order.
		/// </summary>
		string[] ResourceNames = new string[ (int)ResourceType.Num ]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuest.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuest_NoLocation.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestRuinsSelectFixTop.prefab",
			"Assets/Common Assets/Interfaces/Prefabs/Dialog/SimSupportDialog.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimSupportItem.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Item/SimDialogItem.prefab"
		};

		SysResourceRequest[] requests_;
		SimUIQuest	base_;
		SimUIQuestRuinsSelect ruins_;
		SimUISupportDialog		support_;
		SimUIItemDetail itemDetail_;
		SimUIEmptyMessage emptyMessage_;

		SimJsonSupportItemData[] itemData_;

		List<SimJsonItemData> itemList_ = new List<SimJsonItemData>();
		List<SimUIItem> cellItem_ = new List<SimUIItem>();

		public	SimUIQuest Base { get{ return base_; } }
		public	SimUIQuestRuinsSelect Ruins { get{ return ruins_; } }
		public	SimUISupportDialog Support { get{ return support_; } }
		public	SimUIItemDetail itemDetail{ get{ return itemDetail_; } }

		public	List<SimJsonItemData> itemList{ get{ return itemList_; } }
		public	List<SimUIItem> cellItem{ get{ return cellItem_; } }

		/// <summary>
		/// Must run after cmdCreate, since itemUpdate writes into support_.scrollView and
		/// instantiates the loaded item prefab.
		/// </summary>
		public	void SetupItem( SimJsonQuestMenu jsonData ) 
		{
			itemData_ = jsonData.supportItem;
			itemList_.Clear();
			for ( int i = 0; i < itemData_.Length; i++ )
			{
				SimJsonItemData item = new SimJsonItemData();
				item.id = itemData_[i].itemId;
				item.num = itemData_[i].itemNum;
				itemList_.Add( item );
			}
			
			itemUpdate();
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
				for ( int i = 0; i < (int)ResourceType.Num; i++ )
				{
					if ( requests_[i].isDone == false )
					{
						return;
					}
				}
				
				int baseIndex;
				// Only one of the two base layouts is instantiated; the other loaded prefab is not
				// used here.
				if ( SimSeqGetLocation.HideLocation() ) baseIndex = (int)ResourceType.Base_NoLocation;
				else baseIndex = (int)ResourceType.Base;
				base_ = SysUIPanelManager.Instantiate2d( SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[baseIndex].prefab ).GetComponent<SimUIQuest>();
				// Every panel starts inactive, with its scroll area hidden as well, so nothing
				// shows until the owner enables it.
				base_.gameObject.SetActive( false );
				base_.scrollBanner.gameObject.SetActive( false );
				
				ruins_ = SysUIPanelManager.Instantiate2d( SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.Ruins].prefab ).GetComponent<SimUIQuestRuinsSelect>();
				ruins_.gameObject.SetActive( false );
				ruins_.scrollView.gameObject.SetActive( false );

				support_ = SysUIPanelManager.Instantiate2d( SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.Support].prefab ).GetComponent<SimUISupportDialog>();
				support_.gameObject.SetActive( false );
				support_.scrollView.gameObject.SetActive( false );

				itemDetail_ = SysUIPanelManager.Instantiate2d( SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.SupportItem].prefab ).GetComponent<SimUIItemDetail>();
				itemDetail_.gameObject.SetActive( false );
				itemDetail_.animOpen.Stop();
				phase++;
				break;
			case 2:
				Done();
				break;
			}
		}
		
		public override void cmdShow() 
		{
			switch ( phase )
			{
			case 0:
				// Only args[0] == 7 runs the animated open; any other value goes to the base
				// cmdShow unchanged.
				if ( (int)args[0] != 7 )
				{
					SelfCommand( base.cmdShow, args );
					Done();
					return;
				}
				
				ShowPanel();
				
				base_.gameObject.SetActive( true );
				
				base_.animeOpen.PlayForward( "common_window_01" );
				phase++;
				break;
			case 1:
				if ( base_.animeOpen.IsAnimating( "common_window_01" ) == true )
				{
					break;
				}
				
				// The banner scroll is enabled only after the open animation stops, and cmdHide
				// hides it before the reverse animation starts.
				base_.scrollBanner.gameObject.SetActive( true );
				Done();
				break;
			}
		}
		
		public override void cmdHide() 
		{
			switch ( phase )
			{
			case 0:
				// Mirrors cmdShow: only args[0] == 8 plays the close animation, and other values
				// go to the base cmdHide.
				if ( (int)args[0] != 8 )
				{
					SelfCommand( base.cmdHide, args );
					Done();
					return;
				}
				
				base_.animeOpen.PlayReverse( "common_window_01" );
				base_.scrollBanner.gameObject.SetActive( false );
				phase++;
				break;
			case 1:
				if ( base_.animeOpen.IsAnimating( "common_window_01" ) == true )
				{
					break;
				}
				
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
			// Each reference is nulled after destruction, so calling release_ again from OnDestroy
			// after cmdRelease skips the objects already destroyed.
			if ( base_ != null )
			{
				Object.Destroy( base_.gameObject );
				base_ = null;
			}
			
			if ( ruins_ != null )
			{
				Object.Destroy( ruins_.gameObject );
				ruins_ = null;
			}
			
			if ( support_ != null )
			{
				Object.Destroy( support_.gameObject );
				support_ = null;
			}

			if ( itemDetail_ != null )
			{
				Object.Destroy( itemDetail_.gameObject );
				itemDetail_ = null;
			}
			
			if ( emptyMessage_ != null )
			{
				SimUIEmptyMessage.RemoveMessage( support_.scrollView, emptyMessage_ );
				emptyMessage_ = null;
			}

			foreach( SimUIItem item in cellItem_ )
			{
				item.releaseData_();
			}
			
			cellItem_.Clear();
			itemList_.Clear();
		}
		
		void itemUpdate()
		{
			cellItem_.Clear();
			support_.scrollView.ClearCells( true );
			// The scroll view gets the full count while at most 10 cells are built, each given the
			// whole list and its start index; 3 items give 3 cells, 40 give 10.
			support_.scrollView.WrapCell( true, itemList_.Count );
			
			// 最大10件の表示
			int	setCount = System.Math.Min( 10, itemList_.Count );
			for ( int i = 0; i < setCount; i++ )
			{
				GameObject cell = SysUIPanelManager.Instantiate2d( SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.Item].prefab );
				SimUIItem item = cell.GetComponentInChildren<SimUIItem>();
				item.Setup( itemList_.ToArray(), i );
				support_.scrollView.AddCell( item );
				
				cellItem_.Add( item );
			}
			
			support_.scrollView.ResetPosition( true );
		}
	}
}
