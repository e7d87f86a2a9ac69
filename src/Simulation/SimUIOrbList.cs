/*
 * Keeps a scrollable grid of orb cells, each of which can hold an icon. Initialize creates the
 * scroll view and loads the prefabs, and AddCell and AddIcon instantiate cells into the view. Sort
 * filters and orders what is displayed and places the cells. It then resizes a dummy widget so the
 * scroll bounds cover the whole grid. Start creates that widget, so Sort must not run before
 * Start. In vertical mode, Update turns on only the cells in the clipped range each frame.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation {
	public class SimUIOrbList : MonoBehaviour
	{

		private SimUIScrollView				scrollView_ = null;
		private GameObject					prefabIcon_ = null;
		private GameObject					prefabCell_ = null;
		private List<SimUICommonIcon>		icons_ = new List<SimUICommonIcon>();
		private List<SimUICellOrb>			cells_ = new List<SimUICellOrb>();
		/// <summary>
		/// The filtered and sorted subsets from the last Sort call; they start empty, so Update
		/// does nothing before the first Sort.
		/// </summary>
		private SimUICommonIcon[]			iconDisplay_ = new SimUICommonIcon[0];
		private SimUICellOrb[]				orbDisplay_ = new SimUICellOrb[0];
		/// <summary>
		/// An empty widget sized to span every row and column; it gives the scroll view content
		/// bounds even when cells are hidden.
		/// </summary>
		private UIWidget					dummyWidget_ = null;
		[SerializeField]
		private float						_horizontalSize = 0.0f;
		[SerializeField]
		private float						_verticalSize = 0.0f;
		[SerializeField]
		private bool						_scrollHorizontal = false;
		[SerializeField]
		private int							_numLine = 1;

		/// <summary>
		/// アイコン一覧
		/// </summary>
		public List<SimUICommonIcon>	icons
		{
			get { return icons_; }
		}

		public List<SimUICellOrb>	cells
		{
			get { return cells_; }
		}

		/// <summary>
		/// スクロールビューキャッシュ
		/// </summary>
		public SimUIScrollView	simScrollView
		{
			get { return scrollView_; }
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public void	Initialize( DRAROTEC.SysUIPanel panel, DRAROTEC.SysUIPanelId panelId )
		{
			// Clears the existing cells first. The scroll view and prefabs are created only on the
			// first call and reused afterwards.
			releaseIcons_();
			// スクロールビュー
			if ( scrollView_ == null ) {
				scrollView_ = SimResourceManager.GetPrefab( "Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab" ).
					InstantiateAsChild( transform ).
					GetComponent< SimUIScrollView >();
				scrollView_.SetAnchor( panel.transform, SimUIScrollView.AnchorType.WithTab );
			}
			// アイコンリソース
			if ( prefabIcon_ == null )	prefabIcon_ = SimResourceManager.GetPrefab( "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUICommonIcon.prefab" );
			if ( prefabCell_ == null )
			{
				prefabCell_ = DRAROTEC.SysResourceLoader.Load( "Assets/Sim Assets/Interfaces/Prefabs/Equip/Orb/SimOrbListCell.prefab", DRAROTEC.SysResourceLoadType.Async ).prefab;
			}
		}

		/// <summary>
		/// Adds a cell without an icon, so cells_ can grow larger than icons_.
		/// </summary>
		public SimUICellOrb	AddCell()
		{
			var cellObj	= prefabCell_.InstantiateAsChild( scrollView_.scrollView.transform );
			var cell	= cellObj.GetComponent< SimUICellOrb >();
			cells_.Add( cell );
			return	cell;
		}

		/// <summary>
		/// アイコン追加
		/// </summary>
		public SimUICommonIcon	AddIcon()
		{
			var cellObj	= prefabCell_.InstantiateAsChild( scrollView_.scrollView.transform );
			var cell	= cellObj.GetComponent< SimUICellOrb >();
			cells_.Add( cell );
			var obj		= prefabIcon_.InstantiateAsChild( cell.orbObject.transform );
			var icon	= obj.GetComponent< SimUICommonIcon >();
			icons_.Add( icon );
			return	icon;
		}

		/// <summary>
		/// ソート
		/// </summary>
		public void Sort( SimSortRule sortRule, SimSortAttribute attributes = SimSortAttribute.All, Func<SimUICommonIcon, bool> selector = null, Func<SimUICellOrb, bool> selectorOrb = null )
		{
			// A missing selector accepts everything.
			if ( selector == null ) {
				selector = delegate( SimUICommonIcon A ) { return true; };
			}
			if ( selectorOrb == null ) {
				selectorOrb = delegate( SimUICellOrb A ) { return true; };
			}
			// Icons are filtered by attribute and selector, and cells only by selectorOrb.
			iconDisplay_ = icons_.Where( p => p.MatchAttribute( attributes ) && selector( p ) ).ToArray();
			orbDisplay_	 = cells_.Where( p => true && selectorOrb( p ) ).ToArray();
			// 指定された条件にしたがってソート
			Array.Sort( iconDisplay_, getSortRule_( sortRule ) );
			Array.Sort( orbDisplay_, getOrbSortRule_( sortRule ) );
			// Only items left out of the new display sets are hidden here; displayed cells are
			// turned on while they are positioned.
			foreach ( var icon in icons_.Except( iconDisplay_ ) ) {
				icon.gameObject.SetActive( false );
			}
			foreach ( var cell in cells_.Except( orbDisplay_ ) ) {
				cell.gameObject.SetActive( false );
			}
			// 表示するアイコンを表示する
			foreach ( var icon in iconDisplay_ ) {
				icon.gameObject.SetActive( true );
			}
			// Generate additionally reorders cells so that creatable orbs come first.
			if ( sortRule != SimSortRule.Generate ) {
				OrbCellOrder();
			}
			else {
				OrbCellOrderGenerate();
			}
			// ダミーウィジェット更新
			dummyWidget_.transform.parent = scrollView_.scrollView.transform;
			if ( _scrollHorizontal ) {
				dummyWidget_.pivot = UIWidget.Pivot.Left;
				dummyWidget_.transform.SetLocalPosition( 0.0f, 0.0f );
				// Rounds up to whole lines with integer division before scaling. For example, 7
				// cells with _numLine 3 give (7 + 2) / 3 = 3 lines; at size 100 that makes the
				// extent 300.
				dummyWidget_.width  = ( int )(( orbDisplay_.Length + _numLine - 1 ) / _numLine * _horizontalSize );
				dummyWidget_.height = ( int )( _numLine * _verticalSize );
			}
			else {
				dummyWidget_.pivot = UIWidget.Pivot.Top;
				dummyWidget_.transform.SetLocalPosition( 0.0f, 0.0f );
				dummyWidget_.width  = ( int )( _numLine * _horizontalSize );
				dummyWidget_.height = ( int )(( orbDisplay_.Length + _numLine - 1 ) / _numLine * _verticalSize );
			}
			scrollView_.ResetPosition( true );
		}

		/// <summary>
		/// cell表示
		/// </summary>
		private void OrbCellOrder()
		{
			int i = 0;
			foreach ( var cell in orbDisplay_ ) {
				cell.gameObject.SetActive( true );
				cell.transform.SetLocalPosition( getLocalPosition_( i ));
				++i;
			}
		}
		/// <summary>
		/// 生成の順番でcellをソート
		/// </summary>
		private void OrbCellOrderGenerate()
		{
			// 生成できる順番でcellのソートを行う
			SimUICellOrb[] tmp	 = new SimUICellOrb[ orbDisplay_.Length ];
			int count = 0;
			foreach ( var cell in orbDisplay_ ) {
				if ( isOrbCreate( cell.orbLevelBaseData ) )
				{
					tmp[ count ] = cell;
					++count;
				}
			}
			foreach ( var cell in orbDisplay_ ) {
				if ( !isOrbCreate( cell.orbLevelBaseData ) )
				{
					tmp[ count ] = cell;
					++count;
				}
			}
			orbDisplay_ = tmp;

			// セルの表示
			count = 0;
			foreach ( var cell in orbDisplay_ ) {
				cell.gameObject.SetActive( true );
				cell.transform.SetLocalPosition( getLocalPosition_( count ));
				++count;
			}
		}

		/// <summary>
		/// オーブが生成可能かを判定
		/// </summary>
		/// <param name="levelData"></param>
		/// <returns></returns>
		private bool isOrbCreate( SimJsonOrbLevelBaseData levelData )
		{
			// 消費ワークに足りないものがあるか確認
			foreach ( var recipe in levelData.recipe ) {
				// Fails on the first ingredient that needs more than the owned count; an empty
				// recipe counts as creatable.
				if ( recipe.num > SimItemUtil.GetEquipSoulNumber( recipe.itemId ) ) {
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// 比較関数を生成
		/// </summary>
		/// <returns></returns>
		Comparison< SimUICommonIcon > getSortRule_( SimSortRule sortRule )
		{
			switch ( sortRule ) {
			// Rarity sorts in descending order because it subtracts p from q; the other rules sort
			// in ascending order. Icons under Generate sort like GearKind. An unknown rule
			// compares everything as equal.
			case SimSortRule.Rarity:	return	( p, q ) => q.rarity - p.rarity;
			case SimSortRule.GetOrder:	return	( p, q ) => ( int )( p.getOrder - q.getOrder );	
			case SimSortRule.GearKind:	return	( p, q ) => p.gearKind - q.gearKind;
			case SimSortRule.Generate:	return	( p, q ) => p.gearKind - q.gearKind;
			}
			return ( p, q ) => 0;
		}
		Comparison< SimUICellOrb > getOrbSortRule_( SimSortRule sortRule )
		{
			switch ( sortRule ) {
			case SimSortRule.Rarity:	return	( p, q ) => defaultSortRuleRarity_( p, q );
			case SimSortRule.GetOrder:	return	( p, q ) => ( int )( p.getOrder - q.getOrder );	
			case SimSortRule.GearKind:	return	( p, q ) => defaultSortRuleKind_( p, q );
			case SimSortRule.Generate:	return	( p, q ) => defaultSortRuleKind_( p, q );
			}
			return ( p, q ) => 0;
		}
		/// <summary>
		/// Orders by rarity descending, then gear kind ascending, then orb id ascending.
		/// </summary>
		int defaultSortRuleRarity_( SimUICellOrb p, SimUICellOrb q )
		{
			if		( q.rarity != p.rarity )		return	q.rarity - p.rarity;
			if		( p.gearKind != q.gearKind )	return	p.gearKind - q.gearKind;
			else									return	p.orbBaseData.id - q.orbBaseData.id;
		}
		/// <summary>
		/// Orders by gear kind ascending, then rarity descending, then orb id ascending.
		/// </summary>
		int defaultSortRuleKind_( SimUICellOrb p, SimUICellOrb q )
		{
			if		( p.gearKind != q.gearKind )	return	p.gearKind - q.gearKind;
			else if ( q.rarity != p.rarity )		return	q.rarity - p.rarity;			
			else									return	p.orbBaseData.id - q.orbBaseData.id;
		}

		/// <summary>
		/// リソース削除
		/// </summary>
		private void	releaseIcons_()
		{
			if ( scrollView_ != null )
				scrollView_.ClearCells( true );
			icons_.Clear();
			cells_.Clear();
		}

		/// <summary>
		/// indexから、ローカルポジションを生成
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		private Vector3 getLocalPosition_( int index )
		{			
			// In vertical mode, columns are centred on x = 0 and rows go down from 0 by half-cell
			// offsets. For example, with _numLine 3 and cells of 100 by 80, index 4 gives x = (1 −
			// 1) × 100 = 0 and y = −1.5 × 80 = −120. Horizontal mode swaps the two roles.
			var widthIndex	= index % _numLine;
			var heightIndex = index / _numLine;
			if ( _scrollHorizontal ) {
				return new Vector3( ( heightIndex + 0.5f ) * _horizontalSize, ( (_numLine - 1f) / 2 - widthIndex ) * _verticalSize, 0 );
			}
			else {
				return new Vector3( ( widthIndex - ( (_numLine - 1f) / 2 ) ) * _horizontalSize, - ( heightIndex + 0.5f ) * _verticalSize, 0 );
			}
		}

		/// <summary>
		/// Update.
		/// </summary>
		private void Update()
		{	
			if(orbDisplay_.Length == 0) return;
			int begin, end;
			getVisibleRange_( out begin, out end );
			int count	    = 0;
					
			// The position in orbDisplay_ is the same index used for layout, so it can be compared
			// directly with the visible range.
			foreach ( var cell in orbDisplay_ ) {
				cell.gameObject.SetActive( count >= begin && count < end );
				++count;
			}
		}

		public void Start()
		{
			// Creates the dummy widget only once; Sort reparents it under the scroll view.
			if ( dummyWidget_ == null ) {
				GameObject obj = new GameObject( "DummyObject" );
				obj.transform.parent = transform;
				obj.transform.Initialize();
				dummyWidget_ = obj.AddComponent<UIWidget>();
				dummyWidget_.width = dummyWidget_.height = 1;
			}
		}


		private void getVisibleRange_( out int begin, out int end )
		{
			// Horizontal mode does not cull, so the whole range is returned.
			if ( _scrollHorizontal ) {
				begin = 0;
				end	  = cells_.Count;
				return;
			}
			var panel		  = scrollView_.panel;
			Vector4 clipRegion	= panel.baseClipRegion;
			// The lower bound is widened by one row. For example, clip y 0, height 400, panel y
			// 250 and row 100 give min −50 and max 450. That makes begin (int)(−0.5) = 0 and end
			// (int)(5.5) × _numLine. Both bounds are clamped to the list.
			var visibleMinY	  = clipRegion.y - clipRegion.w / 2 + panel.transform.localPosition.y - _verticalSize;
			var visibleMaxY	  = clipRegion.y + clipRegion.w / 2 + panel.transform.localPosition.y;
			begin = ( int )( visibleMinY / _verticalSize ) * _numLine;
			if ( begin < 0 )  begin = 0; 
			end	  = ( int )( visibleMaxY / _verticalSize + 1 ) * _numLine;
			if ( end > cells_.Count )  end = cells_.Count;
		}

		private void updateVisibility_( SimUICellOrb cell, bool show, int index = 0 )
		{
			var cellVisible  = ( cell.transform.parent == transform );
			if ( !cellVisible && show ) {
				cell.gameObject.SetActive( true );
			}
			if ( cellVisible && !show ) {
				cell.gameObject.SetActive( false );
				cell.transform.parent = transform;
			}
		}
	}

}
