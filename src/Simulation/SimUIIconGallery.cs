/*
 * Lays out pooled common icons in a grid inside a scroll view and culls off-screen ones each
 * frame. Initialize drops any old icons and creates the scroll view once, and AddIcon must come
 * after it. Sort filters icons_ into iconDisplay_, orders it with a stable comparison and places
 * each icon by its index. It also sizes the dummy widget to cover the grid, which only happens
 * once Start has created that widget, and shows or removes the empty message. Update then
 * activates only those iconDisplay_ entries whose index falls inside the visible range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimUIIconGallery	: MonoBehaviour	// [ゲーム中]ゲームのアイコン一覧
	{
		//
		// メンバー
		//

		// ソート用の情報.
		private class CommonIconSortInfo
		{
			/// <summary>
			/// Key is the icon's index in the filtered list; sortCommonIcon_ uses it to break ties
			/// so equal icons keep their input order.
			/// </summary>
			public int				Key		;
			public SimUICommonIcon	Value	;
		}


		//
		// メンバー変数.
		//

		private List<SimUICommonIcon>	icons_				= new List<SimUICommonIcon>()	;

		private SimUIScrollView			scrollView_			;
		private UIWidget				dummyWidget_		;
		/// <summary>
		/// Holds the filtered, sorted subset of icons_; an icon's index here picks its grid cell
		/// and decides whether Update shows it.
		/// </summary>
		private SimUICommonIcon[]		iconDisplay_		= new SimUICommonIcon[0]		;
		private SimUIEmptyMessage		emptyMessage_		;

		/// <summary>
		/// Cell pitch along x; _verticalSize is the pitch along y.
		/// </summary>
		[SerializeField] private float	_horizontalSize		;
		[SerializeField] private float	_verticalSize		;
		[SerializeField] private bool	_scrollHorizontal	;
		/// <summary>
		/// Number of cells across the non-scrolling axis: columns when scrolling vertically, rows
		/// when scrolling horizontally. It must be nonzero, because the layout code divides by it
		/// and takes a remainder with it.
		/// </summary>
		[SerializeField] private int	_numLine			;

		public List<SimUICommonIcon>	icons				{ get { return icons_			; } }
		public SimUIScrollView			simScrollView		{ get { return scrollView_		; } }
		public SimEmptyMessageType		emptyType			{ get; set; }

		/// <summary>
		/// Counts every sorted icon, whether or not it is currently culled.
		/// </summary>
		public int showIconsMaxNum							{ get { return iconDisplay_.Length; } }
		public int showIconsNum {
			get {
				// Counts icons whose button is enabled; active state is not considered.
				int showCount = 0;
				foreach (var icon in iconDisplay_)
					if (icon.button.isEnable)
						showCount++;
				return showCount;
			}
		}
		public bool isEmptymessage {
			// The getter reports the component's enabled flag, while the setter changes the
			// GameObject's active state. With no message, the getter returns false and the setter
			// does nothing.
			get { return emptyMessage_ != null ? emptyMessage_.enabled : false; }
			set { if (emptyMessage_ != null) { emptyMessage_.gameObject.SetActive(value); } }
		}


		//
		// パブリック関数.
		//

		// 初期化.
		public void Initialize(SysUIPanel panel, SimUIScrollView.AnchorType anchorType = SimUIScrollView.AnchorType.WithTab)
		{
			// Releasing first means a repeated Initialize starts from no icons. The scroll view is
			// built only on the first call, so later calls keep the first panel and anchor.
			releaseIcons_()	;

			if (scrollView_ == null)
			{
				scrollView_ = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab").InstantiateAsChild(transform).GetComponent<SimUIScrollView>() ;
				scrollView_.SetAnchor(panel.transform, anchorType) ;
			}
		}

		// 解放.
		public void OnDestroy()
		{
			releaseIcons_()	;
		}

		// アイコンの追加.
		public SimUICommonIcon AddIcon()
		{
			// New icons are parented under the scroll view's content, so scrollView_ must already
			// exist from Initialize.
			SimUICommonIcon icon = SimObjectPool.CreateCommonIcon(scrollView_.scrollView.transform) ;
			icons_.Add(icon) ;
			return icon ;
		}

		// ソート.
		public void Sort(SimSortRule sortRule, SimSortAttribute attributes = SimSortAttribute.All, SimSortOrder sortOrder = SimSortOrder.Decending, Func<SimUICommonIcon, bool> selector = null)
		{
			// A null selector accepts every icon, so only the attribute filter applies.
			if (selector == null) selector = A => true ;

			// スクロールビューに表示するアイコンを絞る.
			var list = icons_.Where(p => ( p.MatchAttribute(attributes) ) && selector(p) ).ToList() ;

			// アイコンを並び変える.
			list = sortCommonIcon_(list, getSortRule_(sortRule, sortOrder)) ;

			// Icons left out here are deactivated by the loop below.
			iconDisplay_ = list.ToArray() ;

			// スクロールビューに表示しないモンスターのアイコンを非表示にする.
			foreach (var icon in icons_.Except(iconDisplay_))
				icon.gameObject.SetActive(false) ;

			// スクロールビューに表示するモンスターのアイコンを再配置する.
			SimUIGearIcon.IconLabel iconLabel = getIconLabel_(sortRule) ;
			// count is the icon's index in display order and picks its grid cell.
			int count = 0 ;
			foreach (var icon in iconDisplay_)
			{
				icon.gameObject.SetActive(true) ;
				icon.transform.SetLocalPosition(getLocalPosition_(count)) ;

				if (icon.itemType == SimItemType.Gear)
				{
					// Gear icons always get the Level label added to the sort label. Monster and
					// BreedMonster icons get the sort label alone, and other item types keep their
					// labels.
					icon.gearIcon.showLabel = iconLabel | SimUIGearIcon.IconLabel.Level ;
				}

				if (icon.itemType == SimItemType.Monster)
				{
					icon.gearIcon.showLabel = iconLabel ;
				}
				if (icon.itemType == SimItemType.BreedMonster)
				{
					icon.gearIcon.showLabel = iconLabel ;
				}

				++count ;
			}

			// ダミーウィジェットのパラメータを再設定する.
			if (dummyWidget_ != null)
			{
				// The widget is re-parented under the scroll content on each Sort, giving the
				// scroll view an extent that covers the whole grid.
				dummyWidget_.transform.parent = scrollView_.scrollView.transform ;

				if (_scrollHorizontal)
				{
					dummyWidget_.pivot = UIWidget.Pivot.Left ;
					dummyWidget_.transform.SetLocalPosition(0.0f, 0.0f) ;
					// Ceiling division gives the number of grid lines before multiplying by the
					// cell size. For example, 10 icons with _numLine 3 give (10 + 2) / 3 = 4, so
					// the width is 4 × _horizontalSize.
					dummyWidget_.width	= (int)((iconDisplay_.Length + _numLine - 1) / _numLine * _horizontalSize) ;
					dummyWidget_.height	= (int)(_numLine * _verticalSize) ;
				}
				else
				{
					dummyWidget_.pivot = UIWidget.Pivot.Top ;
					dummyWidget_.transform.SetLocalPosition(0.0f, 0.0f) ;
					dummyWidget_.width	= (int)(_numLine * _horizontalSize) ;
					// The same ceiling count applies vertically: 10 icons in 3 columns give 4 rows
					// of _verticalSize.
					dummyWidget_.height	= (int)((iconDisplay_.Length + _numLine - 1) / _numLine * _verticalSize) ;
				}
			}

			// 空表示メッセージの処理
			if (iconDisplay_.Length == 0)
			{
				// The message is created only once while empty, using emptyType as it stands at
				// that moment.
				if (emptyMessage_ == null)						emptyMessage_ = SimUIEmptyMessage.AddMessage(scrollView_, emptyType) ;
			}
			else
			{
				if (emptyMessage_ != null)						SimUIEmptyMessage.RemoveMessage(scrollView_, emptyMessage_) ;
			}

			// スクロールビューの表示領域を更新する.
			scrollView_.ResetPosition(true) ;
		}

		// 更新.
		private void Update()
		{
			if (iconDisplay_.Length == 0)
				return ;

			int begin, end ;
			getVisibleRange_(out begin, out end) ;

			int count = 0 ;
			foreach (var icon in iconDisplay_)
			{
				// Runs every frame and overrides the activation Sort set: only indices in [begin,
				// end) stay active.
				icon.gameObject.SetActive(count >= begin && count < end) ;
				++count ;
			}
		}

		// 開始.
		public void Start()
		{
			// The widget starts at 1×1; Sort gives it its real size afterwards.
			if (dummyWidget_ == null)
			{
				GameObject gameObject = new GameObject("DummyObject")	;
				gameObject.transform.parent	= transform	;
				gameObject.transform.Initialize()	;

				dummyWidget_ = gameObject.AddComponent<UIWidget>()	;
				dummyWidget_.width = dummyWidget_.height = 1		;
			}
		}

		// 特別ラベルの表示.
		public void ShowLabelArousal(SimSortRule sortRule)	// 凶暴化
		{
			// This sets the label on Gear icons only and replaces what Sort set, so those icons
			// show the sort label plus Arousal without Level.
			SimUIGearIcon.IconLabel iconLabel = getIconLabel_(sortRule) ;

			foreach (var icon in iconDisplay_)
			{
				if (icon.itemType == SimItemType.Gear)
				{
					icon.gearIcon.showLabel = iconLabel | SimUIGearIcon.IconLabel.Arousal ;
				}
			}
		}
		public void ShowLabelDelivery(SimSortRule sortRule)	// 納品系
		{
			SimUIGearIcon.IconLabel iconLabel = getIconLabel_(sortRule) ;

			foreach (var icon in iconDisplay_)
			{
				if (icon.itemType == SimItemType.Gear)
				{
					// Gear icons show Level, the sort label and HunterMedal together.
					icon.gearIcon.showLabel = SimUIGearIcon.IconLabel.Level | iconLabel | SimUIGearIcon.IconLabel.HunterMedal ;
				}
			}
		}


		//
		// プライベート関数.
		// 

		// ラベル.
		private SimUIGearIcon.IconLabel getIconLabel_(SimSortRule sortRule)
		{
			switch (sortRule)
			{
				case SimSortRule.Rarity:			return SimUIGearIcon.IconLabel.Rarity ;
				case SimSortRule.AttributeAttack:	return SimUIGearIcon.IconLabel.AttributeAttack ;
				case SimSortRule.AttributeDefence:	return SimUIGearIcon.IconLabel.AttributeDefence ;
				case SimSortRule.Critical:			return SimUIGearIcon.IconLabel.Critical ;
				case SimSortRule.HP:				return SimUIGearIcon.IconLabel.HP ;
				case SimSortRule.Power:				return SimUIGearIcon.IconLabel.Power ;
				case SimSortRule.Level:				return SimUIGearIcon.IconLabel.Level ;
				case SimSortRule.Gold:				return SimUIGearIcon.IconLabel.Gold ;
				case SimSortRule.HunterMedal:		return SimUIGearIcon.IconLabel.HunterMedal ;

				// Rules without a label of their own, such as GetOrder or Event, show no label.
				default:							return SimUIGearIcon.IconLabel.None ;
			}
		}

		// ソートルール取得.
		private Comparison<SimUICommonIcon> getSortRule_(SimSortRule sortRule, SimSortOrder sortOrder)
		{
			// order flips the whole comparison for descending. For example, with Rarity, p.rarity
			// 5 and q.rarity 3 give a core value of 2; multiplied by -1 this becomes -2, so p
			// sorts first.
			int order = sortOrder == SimSortOrder.Decending ? -1 : 1 ;
			return delegate(SimUICommonIcon p, SimUICommonIcon q)
				   {
					   return order * getSortRuleCore_(p, q, sortRule) ;
				   } ;
		}

		// ソートルールの取得.
		private int getSortRuleCore_(SimUICommonIcon p, SimUICommonIcon q, SimSortRule sortRule)
		{
			switch (sortRule)
			{
				case SimSortRule.Rarity:
					// Ties fall to defaultSortRuleWrapper_, which negates the default rule. After
					// the outer -1 for descending, the default rule therefore applies in its own
					// direction.
					return q.rarity != p.rarity ? p.rarity - q.rarity : defaultSortRuleWrapper_(p, q) ;

				case SimSortRule.Level:
					return q.level != p.level ? p.level - q.level : defaultSortRuleWrapper_(p, q) ;

				case SimSortRule.GetOrder:
					// Uses q − p, cast to int, with no tie-break. Ties keep input order through
					// the stable sort.
					return (int)(q.getOrder - p.getOrder) ;

				case SimSortRule.Event:
					return q.eventOrder != p.eventOrder ? p.eventOrder - q.eventOrder : defaultSortRuleWrapper_(p, q) ;

				case SimSortRule.AttributeAttack:
					// Property is compared with q − p, then the attack value with p − q.
					if (p.property != q.property)					return q.property - p.property ;
					if (q.attributeAttack != p.attributeAttack)		return p.attributeAttack - q.attributeAttack ;
					return defaultSortRuleWrapper_(p, q) ;

				case SimSortRule.AttributeDefence:
					if (p.property != q.property)					return q.property - p.property ;
					if (q.attributeDefence != p.attributeDefence)	return p.attributeDefence - q.attributeDefence ;
					return defaultSortRuleWrapper_(p, q) ;

				case SimSortRule.Critical:
					// Critical uses q − p, whereas HP and Power use p − q, so for the same
					// sortOrder it runs in the opposite direction to them.
					return q.critical != p.critical ? q.critical - p.critical : defaultSortRuleWrapper_(p, q) ;

				case SimSortRule.HP:
					return q.hp != p.hp ? p.hp - q.hp : defaultSortRuleWrapper_(p, q) ;

				case SimSortRule.Power:
					return q.power != p.power ? p.power - q.power : defaultSortRuleWrapper_(p, q) ;

				case SimSortRule.GearKind:
					return q.gearKind != p.gearKind ? q.gearKind - p.gearKind : defaultSortRuleWrapper_(p, q) ;

				case SimSortRule.NumPossession:
					return q.numPosession != p.numPosession ? p.numPosession - q.numPosession : defaultSortRuleWrapper_(p, q) ;

				case SimSortRule.Numerical:
					return q.numerical != p.numerical ? p.numerical - q.numerical : defaultSortRuleWrapper_(p, q) ;

				case SimSortRule.GearParts:
					// GearParts uses exactly the same comparison as GearKind.
					return q.gearKind != p.gearKind ? q.gearKind - p.gearKind : defaultSortRuleWrapper_(p, q) ;

				case SimSortRule.Gold:
					return q.gold != p.gold ? p.gold - q.gold : defaultSortRuleWrapper_(p, q) ;

				case SimSortRule.HunterMedal:
					return q.hunterMedal != p.hunterMedal ? p.hunterMedal - q.hunterMedal : defaultSortRuleWrapper_(p, q) ;

				case SimSortRule.Beast:
					return p.beast != q.beast ? p.beast - q.beast : defaultSortRuleWrapper_(p, q) ;

				case SimSortRule.EvolutionMaterial :
					// The comparison runs in this order: gearKind with p − q, then exceedLimit and
					// level with q − p, then awake with p − q, and finally the default rule.
					if (q.gearKind != p.gearKind)					return p.gearKind - q.gearKind ;
					if (q.exceedLimit != p.exceedLimit)				return q.exceedLimit - p.exceedLimit ;
					if (q.level != p.level)							return q.level - p.level ;
					if (q.awake != p.awake)							return p.awake - q.awake ;
					return defaultSortRuleWrapper_(p, q) ;

				case SimSortRule.OrbEquip:
					return q.orbEquip != p.orbEquip ? p.orbEquip - q.orbEquip : defaultSortRuleWrapper_(p, q) ;

				case SimSortRule.GachaQuest:
					// Ties on rarity go straight to numerical, without the default rule.
					return q.rarity != p.rarity ? p.rarity - q.rarity : p.numerical - q.numerical ;

				default:
					break;
			}

			// Rules not listed here return 0, so the stable sort keeps the filtered input order.
			return 0 ;
		}

		// デフォルトのソートルールの取得.
		private int defaultSortRuleWrapper_(SimUICommonIcon p, SimUICommonIcon q)
		{
			return -defaultSortRule_(p, q) ;
		}

		// デフォルトのソートルールの取得.
		private int defaultSortRule_(SimUICommonIcon p, SimUICommonIcon q)
		{
			// The branch is chosen by p's item type only. Types not listed return 0, leaving those
			// icons in input order.
			switch (p.itemType)
			{
				case SimItemType.Monster:		return defaultSortRuleMonster_(p, q) ;
				case SimItemType.BreedMonster:	return defaultSortRuleMonster_(p, q) ;
				case SimItemType.Soul:			return defaultSortRuleSoul_   (p, q) ;
				case SimItemType.Gear:			return defaultSortRuleGear_   (p, q) ;
				case SimItemType.Orb:			return defaultSortRuleOrb_	  (p, q) ;
			}

			return 0 ;
		}

		// デフォルトのソートルールの取得（ギア）.
		private int defaultSortRuleGear_(SimUICommonIcon p, SimUICommonIcon q)
		{
			// Within the default rule, property sorts ascending, rarity descending, numerical
			// ascending, and baseId last as the final key.
			if (p.property != q.property)			return p.property  - q.property ;	// 属性が違えば、属性で比較.
			if (q.rarity != p.rarity)				return q.rarity    - p.rarity; 		// 属性が同じならば、レアリティを比較.
			if (p.numerical != q.numerical)			return p.numerical - q.numerical ;	// レアリティが同じならば、進化前で比較.
			return p.baseId - q.baseId ;												// それも同じならば、IDで比較.
		}

		// デフォルトのソートルールの取得（モンスター系）.
		private int defaultSortRuleMonster_(SimUICommonIcon p, SimUICommonIcon q)
		{
			if (p.property != q.property)			return p.property  - q.property ;	// モンスターと属性が違えば、属性で比較.
			if (q.rarity != p.rarity)				return q.rarity    - p.rarity; 		// モンスターと属性が同じならば、レアリティを比較.
			if (p.numerical != q.numerical)			return p.numerical - q.numerical ;	// レアリティが同じならば、進化前で比較.
			return p.baseId - q.baseId ;												// それも同じならば、モンスターのIDで比較.
		}

		// デフォルトのソートルールの取得（オーブ）.
		private int defaultSortRuleOrb_(SimUICommonIcon p, SimUICommonIcon q)
		{
			if (p.gearKind != q.gearKind)		return p.gearKind - q.gearKind ;	// 種類が違えば、種類で比較.
			if (q.rarity != p.rarity)			return q.rarity   - p.rarity ; 		// 種類が同じならば、レアリティを比較.
			if (p.level != q.level)				return p.level    - q.level ;		// レアリティが同じならば、レベルで比較.
			return p.baseId - q.baseId ;											// それも同じならば、IDで比較.
		}

		// デフォルトのソートルールの取得（ソウル）
		private int defaultSortRuleSoul_(SimUICommonIcon p, SimUICommonIcon q)
		{
			// For souls, beast sorts ascending, then rarity and numPosession descending, then
			// baseId.
			if (p.beast != q.beast)					return p.beast       - q.beast ;
			if (q.rarity != p.rarity)				return q.rarity      - p.rarity; 
			if (q.numPosession != p.numPosession)	return q.numPosession- p.numPosession;
			return p.baseId - q.baseId ;
		}

		// アイコンの解放.
		private void releaseIcons_()
		{
			if (scrollView_ != null)
			{
				scrollView_.ClearCells(false) ;	
			}

			// Icons are returned to the pool and the list is cleared, so references handed out by
			// AddIcon must not be used afterwards.
			foreach (var icon in icons_)
				SimObjectPool.ReleaseCommonIcon(icon) ;
			icons_.Clear() ;

			if (emptyMessage_ != null)
			{
				UnityEngine.Object.Destroy(emptyMessage_.gameObject) ;
				// Resetting to null lets the next empty Sort create a fresh message.
				emptyMessage_ = null ;
			}
		}

		// ローカル座標の取得.
		private Vector3 getLocalPosition_(int index)
		{
			// Example with _numLine 3 and index 4: col 1, row 1. When scrolling vertically, x = (1
			// − 1) × _horizontalSize = 0 and y = −1.5 × _verticalSize. When scrolling
			// horizontally, x = 1.5 × _horizontalSize and y = 0.
			int col = index % _numLine ;
			int row = index / _numLine ;

			if (_scrollHorizontal)
				return new Vector3((row + 0.5f) * _horizontalSize, ((_numLine - 1) / 2.0f - col) * _verticalSize, 0) ;

			return new Vector3((col - (_numLine - 1) / 2.0f) * _horizontalSize, -(row + 0.5f) * _verticalSize, 0) ;
		}

		// 見えているアイコンの範囲を取得する.
		private void getVisibleRange_(out int begin, out int end)
		{
			if (_scrollHorizontal)
			{
				// Horizontal galleries are not culled: the range covers everything.
				begin	= 0 ;
				end		= icons_.Count ;
				return ;
			}

			var	 panel		= scrollView_.panel ;
			var	 region		= panel.baseClipRegion ;
			var	 regionRow	= _verticalSize ;
			var	 posY		= panel.transform.localPosition.y ;

			// One extra row is subtracted from the minimum so a partly visible top row stays
			// shown. For example, with region.y 0, region.w 400, posY 0 and _verticalSize 100, min
			// is −300 and max is 200.
			float offsetPxMin	=	region.y - region.w / 2 + posY - regionRow ;
			float offsetPxMax	=	region.y + region.w / 2 + posY ;

			// In the example above, (int)(−3) × _numLine is negative and is clamped to 0. end
			// becomes (int)(2 + 1) × _numLine, which is 3 rows' worth. The int casts truncate
			// toward zero.
			begin	= (int)(offsetPxMin / regionRow) * _numLine ; if (begin < 0        ) begin = 0    ;
			end		= (int)(offsetPxMax / regionRow + 1) * _numLine ; if (end > icons_.Count) end = icons_.Count ;
		}

		// アイコンの表示状態の更新.
		private void updateVisibility_(SimUICommonIcon icon, bool show, int index = 0)
		{
			var currIsSetParent	= icon.transform.parent == transform ;
			if (! currIsSetParent &&   show)	icon.gameObject.SetActive(true);
			if (  currIsSetParent && ! show)	{ icon.gameObject.SetActive(false) ; icon.transform.parent = transform ; }
		}

		// ソートを取得する.
		private static List<SimUICommonIcon> sortCommonIcon_(List<SimUICommonIcon> list, Comparison<SimUICommonIcon> comparison)
		{
			// A null list yields a new empty list instead of an exception.
			if (list == null)
				return new List<SimUICommonIcon>() ;

			int numItems = list.Count ;
			var itemList = new List<CommonIconSortInfo>(numItems) ;

			for (int i = 0 ; i < numItems ; ++i)
				itemList.Add(new CommonIconSortInfo() { Key = i, Value = list[i] }) ;

			// List.Sort is not stable, so comparing the original index on a tie makes the result
			// stable and keeps input order among equal icons.
			itemList.Sort((x, y) =>
			              {
				int comp = comparison(x.Value, y.Value) ;
				if (comp == 0)
					comp = x.Key.CompareTo(y.Key) ;
				return comp ;
			}) ;

			var sortedList = new List<SimUICommonIcon>() ;
			for (int i = 0 ; i < numItems ; ++i)
				sortedList.Add(itemList[i].Value) ;

			return sortedList ;
		}

	}

}
