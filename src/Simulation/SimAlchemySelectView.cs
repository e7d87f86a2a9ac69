/*
 * Builds the scrolling detail screen for one alchemy lineup. cmdCreate loads five prefabs
 * asynchronously, waits for all of them, creates the scroll view, then runs CreateAlchemyScroll as
 * a command to fill it. The lineup comes from the tab's list at lineupIndex_, and the scroll shows
 * a header cell, a detail cell and one item cell per item in that lineup. Each item's buttons
 * carry the item's position as buttonNo and are collected into public lists so the owning window
 * can hook them and map a press back to the item. Release destroys the created objects and unloads
 * the loaded assets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {

public class SimAlchemySelectView : SimPanelView {
	private enum ResourceType {
		ScrollView=0,			// スクロールビュー.
		SimBtnMove,			// ボタン.
		SimGachaAlchemyCell,	// セル.
		SimGachaAlchemyDetail,	// セル.
		SimItemDetailCell,	// セル.
		
		Num,
	}
		
	//=========================================================
	// private
	//=========================================================
	private string[] ResourceNames = new string[] {
		"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Alchemy/SimBtnMove.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Alchemy/SimGachaAlchemyCell.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Alchemy/SimGachaAlchemyDetail.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Alchemy/SimItemDetailCell.prefab",
	};

	/// <summary>
	/// One request per ResourceNames entry, in ResourceType order; release_ unloads each one.
	/// </summary>
	private SysResourceRequest[] requests_;
	
	private SimUIGachaMedalExchange medalExchange_;

	private GameObject goScrollView_;	// スクロールビュー.
	private SimUIScrollView scrollView_;		// スクロールビュー.
	/// <summary>
	/// Filled only by CreateAlchemyScroll. Set and icon buttons are added for some items only, so
	/// list positions can differ from buttonNo, which is always the item's index in itemData.
	/// </summary>
	List<SimUIButton> buttons_ = new List<SimUIButton> ();//buttonNo登録
	List<SimUIButton> resetButtons_ = new List<SimUIButton> ();//resetButtonNo登録
	List<SimUIButton> iconButtons_ = new List<SimUIButton> ();//IconButtonNo登録
	List<SimUIButton> setButtons_ = new List<SimUIButton> ();//setButtonNo登録

	SimUIAlchemyDetail alchemyDetail_;

	int lineupIndex_;
	int selectTab_;

	SimJsonAlchemyLineupData[] lineupData_;

	//=========================================================
	// Property
	//=========================================================
	public List<SimUIButton> buttons { get { return buttons_; } }
	public List<SimUIButton> resetButtons { get { return resetButtons_; } }
	public List<SimUIButton> iconButtons { get { return iconButtons_; } }
	public List<SimUIButton> setButtons { get { return setButtons_; } }

	//---------------------------------------------------------------
	// Public functions
	//---------------------------------------------------------------
	public SimAlchemySelectView( int lineupIndex, int selectTab ) {
		lineupIndex_ = lineupIndex;
		selectTab_ = selectTab;
	}

	public void UpdateBanner() {

	}
	
	public SimUIGachaMedalExchange medalExchange { get { return medalExchange_; } }
	public SimJsonAlchemyLineupData[] lineupData { get { return lineupData_; } }
	public SimUIScrollView scrollView { get { return scrollView_; } }

	public override void cmdCreate() {
		switch ( phase ) {
		case 0:
		{
			// 全リソースを通知.
			requests_ = new SysResourceRequest[ (int)ResourceType.Num ];
			for ( int i = 0; i < (int)ResourceType.Num; ++i )
			{
				requests_[ i ] = SysResourceLoader.Load( ResourceNames[ i ], SysResourceLoadType.Async );
			}
			++phase;
			break;
		}
			
		// ロード終了確認
		case 1:
		{
			for ( int i = 0; i < (int)ResourceType.Num; ++i )
			{
				if ( !requests_[ i ].isDone )
				{
					return;
				}
			}

			// The scroll view is created only once every request has finished; the cell prefabs
			// are instantiated later from the same requests.
			goScrollView_  = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[ (int)ResourceType.ScrollView ].prefab );
			scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();
			scrollView_.cellPadding = 20.0f;
			scrollView_.SetAnchor( SysUIPanelManager.GetPanel( panelId ).transform, SimUIScrollView.AnchorType.Normal );


			++phase;
			break;
		}

		// Cell作成.(処理分散)
		case 2:
		{
			// CreateAlchemyScroll has its own phase switch, so it is started through SelfCommand
			// rather than called directly.
			SelfCommand( CreateAlchemyScroll );

			++phase;
			break;
		}
		case 3:
		{
			Done();
			break;
		}
		}
	}

	public override void cmdShow() {
		UpdateBanner();

		SelfCommand( base.cmdShow, args );
		Done();
	}

	public override void cmdRelease() {
		release_();

		Done();
	}

	//=========================================================
	// Protected / Private functions
	//=========================================================
	protected override void OnDestroy() {
		release_();

		base.OnDestroy();
	}
		
	/// <summary>
	/// Each member is nulled after release, so the calls from cmdRelease and OnDestroy do not
	/// destroy or unload anything twice.
	/// </summary>
	protected void release_() {
		if ( goScrollView_ != null ) {
			UnityEngine.Object.Destroy( goScrollView_ );
			goScrollView_ = null;
		}

		if ( alchemyDetail_ != null ) {
			UnityEngine.Object.Destroy( alchemyDetail_.gameObject );
			alchemyDetail_ = null;
		}

		if ( medalExchange_ != null )
		{
			UnityEngine.Object.Destroy(medalExchange_.gameObject);
			medalExchange_ = null;
		}

		if ( requests_ != null ) {
			for ( int i = 0; i < (int)ResourceType.Num; ++i ) {
				requests_[ i ].UnloadAsset();
			}
			requests_ = null;
		}
	}
	//錬金リスト生成
	public void CreateAlchemyScroll() {
		switch( phase ) {
		case 0:
			// 一旦クリアしてからデータ取得
			scrollView_.ClearCells( true );

			// 交換リスト
			lineupData_ = null;

			// Tab 0 and any unknown tab show the gear list, 1 sealed, 2 event and 3 other.
			switch( selectTab_) {
			case 1:
				lineupData_ = SimParamManager.jsonGachaLineup.alchemyListData.SealedAlchemyList;
				break;
			case 0:
				lineupData_ = SimParamManager.jsonGachaLineup.alchemyListData.GearAlchemyList;
				break;
			case 3:
				lineupData_ = SimParamManager.jsonGachaLineup.alchemyListData.OtherAlchemyList;
				break;
			case 2:
				lineupData_ = SimParamManager.jsonGachaLineup.alchemyListData.EventAlchemyList;
				break;
			default:
				lineupData_ = SimParamManager.jsonGachaLineup.alchemyListData.GearAlchemyList;
				break;
			}

			SimUICell cell1 = requests_[ (int)ResourceType.SimGachaAlchemyCell ].prefab.
				InstantiateAsChild( goScrollView_.transform ).GetComponent<SimUICell>();
			scrollView_.AddCell( cell1 );

			SimUIAlchemyCell simUIAlchemyCell1 = cell1.GetComponent<SimUIAlchemyCell>();
			// lineupIndex_ must be a valid index into the chosen list; the same lineup feeds the
			// header, the detail and the item cells.
			simUIAlchemyCell1.Setup( lineupData_[lineupIndex_] );
			// The header cell's own button is hidden on this screen.
			simUIAlchemyCell1.button.isDisplay = false;

			SimUICell cell2 = requests_[ (int)ResourceType.SimGachaAlchemyDetail ].prefab.
				InstantiateAsChild( goScrollView_.transform ).GetComponent<SimUICell>();
			scrollView_.AddCell( cell2 );

			alchemyDetail_ = cell2.GetComponent<SimUIAlchemyDetail>();
			alchemyDetail_.Setup( lineupData_[lineupIndex_] );
			
			//1度も交換してなければ [ true = 交換可能 | false = 交換不可 ]
			bool isExchecnge = true ;
			// Unlimited lineups always enable exchange; otherwise the alchemy buttons are enabled
			// only while exchange is above 0.
			if( !lineupData_[lineupIndex_].isInfinite) {
				isExchecnge = ( lineupData_[lineupIndex_].exchange > 0 )  ? true : false;
			}
			
			//リスト表示用id
			int _buttonNo = 0;

			foreach( SimJsonAlchemyData alchemyData in lineupData_[lineupIndex_].itemData ) {
				// itemDetail ボタン配置
				SimUICell cell3 = requests_[ (int)ResourceType.SimItemDetailCell ].prefab.
					InstantiateAsChild( goScrollView_.transform ).GetComponent<SimUICell>();
				scrollView_.AddCell( cell3 );
				SimUIAlchemyChangeCell cellView = cell3.GetComponent<SimUIAlchemyChangeCell>();
				cellView.Setup( alchemyData ) ;

				//buttonNo
				cellView.buttonAlchemy.buttonNo = _buttonNo;
				cellView.buttonReset.buttonNo = _buttonNo;

				cellView.buttonAlchemy.isEnable = isExchecnge;

				// 交換ボタン
				buttons_.Add( cellView.buttonAlchemy );
				// リセットボタン
				resetButtons_.Add( cellView.buttonReset );
				//カウント変更ボタン
				if(cellView.buttonSet.enabled){
					// Only cells whose set button is enabled register it.
					cellView.buttonSet.buttonNo = _buttonNo;
					setButtons_.Add( cellView.buttonSet );
				}
				//アイテムアイコン
				if( cellView.icon != null ) {
					// Icons take taps only for gear, item, orb and soul entries; other types keep
					// their icon but are not added to iconButtons_.
					if ( SimItemUtil.GetItemType(alchemyData.itemuId) == SimItemType.Gear
						|| SimItemUtil.GetItemType(alchemyData.itemuId) == SimItemType.Item
						|| SimItemUtil.GetItemType(alchemyData.itemuId) == SimItemType.Orb
						|| SimItemUtil.GetItemType(alchemyData.itemuId) == SimItemType.Soul ) {
						cellView.icon.button.buttonNo = _buttonNo;
						iconButtons_.Add( cellView.icon.button );
					}
				}
				++_buttonNo;
			}

			++phase;
			break;

		// Phase 1 resets the scroll position after all cells were added in phase 0.
		case 1:
			// Scroll_位置更新(ボタン押す毎に更新だからComandで)
			scrollView_.ResetPosition(true);
			// 終了.
			Done();
			break;
		}
	}
}
}
