/*
 * Virtualized grid of SimUICommonIcon over an array of data entries. Setup filters the entries
 * into iconOrders_, a sorted list of data indices, and sizes a dummy widget so the scroll view
 * spans every row. Each frame, Update works out which slots of iconOrders_ fall inside the clipped
 * panel. It keeps icons_ as an unbroken window of live icons starting at slot iconTop_, releasing
 * icons that leave and creating, placing and wiring icons that enter through onSetupIcon. Released
 * icons go to a local stack and are reused before SimObjectPool is asked for new ones. Subclasses
 * supply filtering and per-index sort keys by overriding the virtual members. Initialize must run
 * before Setup, because Setup and Update use the scroll view it creates.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DRAROTEC;

namespace Simulation
{


	/// <summary>
	/// Counts returned by Setup. totalNum counts entries that pass the tab test and selector;
	/// selectedNum counts those that also match the attribute filter, which are the ones shown.
	/// </summary>
	public class SimUIIconGalleryNum
	{
		public int totalNum;
		public int selectedNum;
	}

	public class SimUIIconGalleryFast<Type> : MonoBehaviour
	{
		/// <summary>
		/// Receives the data index and a new or reused icon. It must be assigned before any icon
		/// becomes visible, because Update calls it without a null check.
		/// </summary>
		public Action<int, SimUICommonIcon> onSetupIcon;
		/// <summary>
		/// Called only from Refresh, for entries that have a live icon.
		/// </summary>
		public Action<int, SimUICommonIcon> onResetIcon;
		public Action<int> onClick;
		public Action<int> onClickWithoutDim;
		public Action<int> onClickDim;
		public Action<int> onLongTap;
		public Action<int> onLongTapWithoutDim;
		public Action<int> onLongTapDim;

		private Type[] iconDatas_ = new Type[0];
		/// <summary>
		/// Data indices of the entries that passed filtering, in display order. A slot number in
		/// this list maps to one grid cell.
		/// </summary>
		private List<int> iconOrders_ = new List<int>();

		/// <summary>
		/// Live icons for slots iconTop_ through iconTop_ + Count - 1, in slot order.
		/// </summary>
		private LinkedList<SimUICommonIcon> icons_ = new LinkedList<SimUICommonIcon>();
		/// <summary>
		/// Slot in iconOrders_ of the first icon in icons_. It is reset to 0 whenever all icons are
		/// released.
		/// </summary>
		private int iconTop_ = 0;

		/// <summary>
		/// Released icons, still active but scaled to zero, waiting to be reused.
		/// </summary>
		private Stack<SimUICommonIcon> iconCache_ = new Stack<SimUICommonIcon>();

		private SimUIScrollView scrollView_;
		/// <summary>
		/// Sized by updateScrollSize_ to the whole grid, so the scroll view's bounds cover every
		/// row even though only visible icons exist.
		/// </summary>
		private UIWidget dummyWidget_;

		[SerializeField]
		private string _seName = "se_decision";
		[SerializeField]
		private string _seError = "se_error";
		/// <summary>
		/// Cell width, row height and icons per row; layout, scroll size and visible range all
		/// depend on these three values.
		/// </summary>
		[SerializeField]
		private float _horizontalSize;
		[SerializeField]
		private float _verticalSize;
		[SerializeField]
		private int _numLine;

		private SimUIEmptyMessage emptyMessage_;

		public Type[] datas
		{
			get { return iconDatas_; }
		}

		/// <summary>
		/// Takes a data index, not a slot. It walks icons_ alongside iconOrders_ starting at
		/// iconTop_ and returns null when that entry has no live icon.
		/// </summary>
		public SimUICommonIcon FindIcon(int index)
		{
			LinkedListNode<SimUICommonIcon> current = icons_.First;
			for (int i = icons_.Count, j = iconTop_; j < iconTop_ + i; ++j)
			{
				if (iconOrders_[j] == index)
				{
					return current.Value;
				}
				current = current.Next;
			}
			return null;
		}

		public SimUIScrollView simScrollView { get { return scrollView_; } }
		/// <summary>
		/// Number of entries that passed filtering, not the number of live icons.
		/// </summary>
		public int iconNum { get { return iconOrders_.Count(); } }
		public SimEmptyMessageType emptyType { get; set; }

		public void Initialize(SysUIPanel panel)
		{
			Initialize(panel, SimUIScrollView.AnchorType.WithTab);
		}
		/// <summary>
		/// Releases live icons on every call but builds the scroll view only once. The dummy widget
		/// moves under the scroll view content so its size defines the scrollable area.
		/// </summary>
		public void Initialize(SysUIPanel panel, SimUIScrollView.AnchorType anchorType)
		{
			releaseIcons_();

			if (scrollView_ == null)
			{
				scrollView_ = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab").InstantiateAsChild(transform).GetComponent<SimUIScrollView>();
				scrollView_.SetAnchor(panel.transform, anchorType);

				dummyWidget_.transform.parent = scrollView_.scrollView.transform;
				dummyWidget_.transform.Initialize();
			}
		}

		public void Setup(Type[] iconDatas, SimSortRule sortRule)
		{
			Setup(iconDatas, sortRule, SimSortAttribute.All);
		}
		public void Setup(Type[] iconDatas, SimSortRule sortRule, SimSortAttribute attributes)
		{
			Setup(iconDatas, sortRule, attributes, SimSortOrder.Decending);
		}
		public void Setup(Type[] iconDatas, SimSortRule sortRule, SimSortAttribute attributes, SimSortOrder sortOrder)
		{
			Setup(iconDatas, sortRule, attributes, sortOrder, null);
		}
		public SimUIIconGalleryNum Setup(Type[] iconDatas, SimSortRule sortRule, SimSortAttribute sortAttributes, SimSortOrder sortOrder, Func<Type, bool> selector, Func<SimUIIconGalleryFast<Type>, int, int, int> customSort = null)
		{
			return Setup(iconDatas, new SimSortInfo{ sortRule = sortRule, sortAttributes = sortAttributes, sortOrder = sortOrder }, selector, customSort);
		}
		/// <summary>
		/// Replaces the data, rebuilds iconOrders_ from scratch, sorts it, resizes and rewinds the
		/// scroll view, and runs Update at once so visible icons exist before the next frame.
		/// </summary>
		public SimUIIconGalleryNum Setup(Type[] iconDatas, SimSortInfo sortInfo, Func<Type, bool> selector, Func<SimUIIconGalleryFast<Type>, int, int, int> customSort = null)
		{
			SimUIIconGalleryNum iconGalleryNum = new SimUIIconGalleryNum();

			releaseIcons_();

			iconDatas_ = iconDatas;

			if (selector == null)
			{
				// A null selector accepts every entry.
				selector = A => true;
			}
			sortInfo.UpdateSearchWords();

			iconOrders_.Clear();
			for (int p = 0; p < iconDatas_.Length; p++)
			{
				if (isTabSelected_(sortInfo, p) && selector(iconDatas_[p]))
				{
					iconGalleryNum.totalNum++;

					if (isMatchSelected_(sortInfo, p))
					{
						iconGalleryNum.selectedNum++;
						iconOrders_.Add(p);
					}
				}
			}

			// The empty message is added once when nothing matches, and destroyed by a later Setup
			// that has results.
			if (iconOrders_.Count == 0)
			{
				if (emptyMessage_ == null)
				{
					emptyMessage_ = SimUIEmptyMessage.AddMessage(scrollView_, emptyType);
				}
			}
			else if (emptyMessage_ != null)
			{
				GameObject.Destroy(emptyMessage_.gameObject);
				emptyMessage_ = null;
			}

			Comparison<int> comp = getSortRule_(sortInfo, customSort);
			// Equal keys fall back to data index order, so the unstable List.Sort gives the same
			// order every time.
			iconOrders_.Sort((int x, int y) =>
			             {
				int ret = comp(x, y);
				if (ret == 0)
				{
					return x.CompareTo(y);
				}
				return ret;
			});
			updateScrollSize_();
			scrollView_.ResetPosition(true);

			Update();

			// Press(false) on the scroll view is scheduled through SimSeqDelayCallback rather than
			// called now.
			new SimSeqDelayCallback(1, () =>
			                        {
				scrollView_.scrollView.Press(false);
			});

			return iconGalleryNum;
		}

		public void Refresh()
		{
			// Each FindIcon call scans the whole live window, so the cost grows with the data
			// length times the number of visible icons.
			for (int index = 0; index < iconDatas_.Length; index++)
			{
				var icon = FindIcon(index);
				if (icon != null)
				{
					onResetIcon(index, icon);
				}
			}
		}

		private void Awake()
		{
			// Creates a 1x1 widget pivoted at its top and placed at the origin. Icons sit at
			// negative y below it, so raising its height covers them all.
			GameObject dummyObject = new GameObject("DummyObject");
			dummyObject.transform.parent = transform;
			dummyObject.transform.Initialize();

			dummyWidget_ = dummyObject.AddComponent<UIWidget>();
			dummyWidget_.width = dummyWidget_.height = 1;
			dummyWidget_.pivot = UIWidget.Pivot.Top;

			dummyWidget_.transform.SetLocalPosition(0f, 0f);
		}
		private void OnDestroy()
		{
			// Live icons go to the cache first; then every cached icon is handed back to
			// SimObjectPool.
			releaseIcons_();

			if (emptyMessage_ != null)
			{
				GameObject.Destroy(emptyMessage_.gameObject);
				emptyMessage_ = null;
			}

			foreach (var icon in iconCache_)
			{
				SimObjectPool.ReleaseCommonIcon(icon);
			}
			iconCache_.Clear();
		}

		private void releaseIcon_(SimUICommonIcon icon)
		{
			// Removes the gallery's handlers so a reused icon no longer reaches these callbacks,
			// and writes the gallery's sound names back over the blanked ones.
			icon.button.onClick -= cbClick_;
			icon.button.onClickWithoutDim -= cbClickWithoutDim_;
			icon.button.onClickDim -= cbClickDim_;
			icon.button.onLongTap -= cbLongTap_;
			icon.button.onLongTapWithoutDim -= cbLongTapWithoutDim_;
			icon.button.onLongTapDim -= cbLongTapDim_;

			icon.button.seName = _seName;
			icon.button.seError = _seError;

			releaseCommonIcon_(icon);
		}
		private void releaseIcons_()
		{
			foreach (var icon in icons_)
			{
				releaseIcon_(icon);
			}

			icons_.Clear();
			iconTop_ = 0;
		}

		private void Update()
		{
			int indexTop, indexEnd;
			// Brings icons_ into line with the visible slot range [indexTop, indexEnd). It first
			// trims icons that fell out, then prepends and appends the missing ones.
			getVisibleRange_(out indexTop, out indexEnd);

			int numScroll = indexTop - iconTop_;
			// When scrolling down, icons are dropped from the front. If the window empties first,
			// iconTop_ jumps to indexTop. For example, iconTop_ 0 with 12 live icons and indexTop
			// 8 frees 8 icons and leaves iconTop_ at 8.
			if (numScroll > 0)
			{
				for (int i = 0; i < numScroll; ++i)
				{
					if (icons_.First == null)
					{
						iconTop_ = indexTop;
						break;
					}

					var icon = icons_.First.Value;
					icons_.RemoveFirst();
					++iconTop_;
					releaseIcon_(icon);
				}
			}
			else if (numScroll < 0)
			{
				// When scrolling up, icons are dropped from the back whose slot is at or past
				// indexEnd. With iconTop_ 8, 12 icons and indexEnd 16, limit is 4.
				int limit = iconTop_ + icons_.Count - indexEnd;

				for (int i = 0; i < limit; ++i)
				{
					if (icons_.Last == null)
					{
						iconTop_ = indexTop;
						break;
					}

					var icon = icons_.Last.Value;
					icons_.RemoveLast();
					releaseIcon_(icon);
				}
			}

			// Missing slots before the window are built in reverse, so each AddFirst keeps slot
			// order.
			int numInsertFront = iconTop_ - indexTop;
			for (int i = 0; i < numInsertFront; ++i)
			{
				iconTop_--;

				var combineIcon = createCommonIcon_(scrollView_.scrollView.transform);

				onSetupIcon(iconOrders_[iconTop_], combineIcon);

				combineIcon.transform.localPosition = getLocalPosition_(iconTop_);
				// buttonNo carries the data index, so click callbacks report the entry's index in
				// iconDatas_, not its slot.
				combineIcon.button.buttonNo = iconOrders_[iconTop_];
				combineIcon.button.onClick += cbClick_;
				combineIcon.button.onClickWithoutDim += cbClickWithoutDim_;
				combineIcon.button.onClickDim += cbClickDim_;
				combineIcon.button.onLongTap += cbLongTap_;
				combineIcon.button.onLongTapWithoutDim += cbLongTapWithoutDim_;
				combineIcon.button.onLongTapDim += cbLongTapDim_;
				// The icon's own sounds are blanked, and the gallery plays _seName itself in
				// playSE_.
				combineIcon.button.seName = string.Empty;
				combineIcon.button.seError = string.Empty;

				icons_.AddFirst(combineIcon);
			}

			// Slots from the end of the window up to indexEnd are appended.
			numInsertFront = indexEnd - iconTop_ - icons_.Count;
			for (int i = 0; i < numInsertFront; ++i)
			{
				int id = iconTop_ + icons_.Count;

				var combineIcon = createCommonIcon_(scrollView_.scrollView.transform);

				onSetupIcon(iconOrders_[id], combineIcon);

				combineIcon.transform.localPosition = getLocalPosition_(id);
				combineIcon.button.buttonNo = iconOrders_[id];
				combineIcon.button.onClick += cbClick_;
				combineIcon.button.onClickWithoutDim += cbClickWithoutDim_;
				combineIcon.button.onClickDim += cbClickDim_;
				combineIcon.button.onLongTap += cbLongTap_;
				combineIcon.button.onLongTapWithoutDim += cbLongTapWithoutDim_;
				combineIcon.button.onLongTapDim += cbLongTapDim_;
				combineIcon.button.seName = string.Empty;
				combineIcon.button.seError = string.Empty;

				icons_.AddLast(combineIcon);
			}
		}

		/// <summary>
		/// Each forwarder calls the matching public action and plays the decision sound only when
		/// that action is set; otherwise the tap is silent.
		/// </summary>
		private void cbClick_(int n)
		{
			if (onClick != null)
			{
				onClick(n);
				playSE_();
			}
		}
		private void cbClickWithoutDim_(int n)
		{
			if (onClickWithoutDim != null)
			{
				onClickWithoutDim(n);
				playSE_();
			}
		}
		private void cbClickDim_(int n)
		{
			if (onClickDim != null)
			{
				onClickDim(n);
				playSE_();
			}
		}
		private void cbLongTap_(int n)
		{
			if (onLongTap != null)
			{
				onLongTap(n);
				playSE_();
			}
		}
		private void cbLongTapWithoutDim_(int n)
		{
			if (onLongTapWithoutDim != null)
			{
				onLongTapWithoutDim(n);
				playSE_();
			}
		}
		private void cbLongTapDim_(int n)
		{
			if (onLongTapDim != null)
			{
				onLongTapDim(n);
				playSE_();
			}
		}

		private void updateScrollSize_()
		{
			if (dummyWidget_ != null)
			{
				dummyWidget_.width = (int)(_numLine * _horizontalSize);
				// Height is the row count rounded up times the row height. For 10 entries at 4 per
				// line and 100 per row, (10 + 3) / 4 = 3 rows, so the height is 300.
				dummyWidget_.height = (int)(((iconOrders_.Count + _numLine - 1) / _numLine) * _verticalSize);
			}
		}
		private Vector3 getLocalPosition_(int index)
		{
			// Columns are centred on x 0 and rows run down from y 0. With 4 per line, a width of
			// 120 and a height of 100, slot 5 is column 1, row 1, at (-60, -150).
			int column = index % _numLine;
			int row = index / _numLine;

			return new Vector3((column - (_numLine - 1.0f) / 2.0f) * _horizontalSize, -(row + 0.5f) * _verticalSize, 0f);
		}
		private void getVisibleRange_(out int begin, out int end)
		{
			UIPanel panel = scrollView_.panel;
			Vector4 cr = panel.baseClipRegion;

			// Turns the clip region, offset by the panel's local y, into a slot range rounded to
			// whole rows, with one extra row at each end. For clip centre 0, height 400, panel y
			// 250, row 100 and 4 per line: top -50 gives begin 0, and bottom 450 gives end
			// (int)5.5 * 4 = 20, clamped to the entry count.
			float top = cr.y - cr.w / 2f + panel.transform.localPosition.y - _verticalSize;
			float bottom = cr.y + cr.w / 2f + panel.transform.localPosition.y;

			begin = (int)(top / _verticalSize) * _numLine;
			if (begin < 0)
			{
				begin = 0;
			}

			end = (int)(bottom / _verticalSize + 1f) * _numLine;
			if (end > iconOrders_.Count())
			{
				end = iconOrders_.Count();
			}
		}

		private SimUICommonIcon createCommonIcon_(Transform parent)
		{
			// A cached icon is preferred; its transform is re-initialised and it is reactivated.
			// Otherwise a new icon comes from SimObjectPool under the scroll view.
			if (iconCache_.Count > 0)
			{
				var icon = iconCache_.Pop();
				icon.transform.Initialize();
				icon.gameObject.SetActive(true);
				return icon;
			}

			return SimObjectPool.CreateCommonIcon(scrollView_.scrollView.transform);
		}
		private void releaseCommonIcon_(SimUICommonIcon icon)
		{
			icon.transform.localPosition = Vector3.zero;
			// Zero scale keeps the icon out of sight while it stays active in the cache.
			icon.transform.localScale = Vector3.zero;
			iconCache_.Push(icon);
		}

		/// <summary>
		/// Default hooks: every entry passes the tab test, and the attribute test defers to
		/// matchAttribute_.
		/// </summary>
		protected virtual bool isTabSelected_(SimSortInfo sortInfo, int p)
		{
			return true;
		}
		protected virtual bool isMatchSelected_(SimSortInfo sortInfo, int p)
		{
			return matchAttribute_(p, sortInfo.sortAttributes);
		}
		/// <summary>
		/// A non-zero custom result wins and is not flipped by the order. Otherwise the rule result
		/// is multiplied by -1 for Ascending and by 1 for anything else. A positive result places p
		/// after q.
		/// </summary>
		protected virtual Comparison<int> getSortRule_(SimSortInfo sortInfo, Func<SimUIIconGalleryFast<Type>, int, int, int> customSort)
		{
			if (customSort == null)
			{
				customSort = (n, p, q) => 0;
			}
			int order = (sortInfo.sortOrder == SimSortOrder.Ascending) ? -1 : 1;
			return (int p, int q) =>
			{
				var ret = customSort(this, p, q);
				if (ret != 0)
				{
					return ret;
				}
				return order * getSortRuleCore_(p, q, sortInfo.sortRule);
			};
		}
		protected virtual int getSortRuleCore_(int p, int q, SimSortRule sortRule)
		{
			// Each rule compares one key through the virtual accessors and falls back to
			// defaultSortRuleWrapper_ on a tie. For Rarity, rarity 5 against 3 returns 2, which
			// with order 1 puts the rarity 5 entry after the rarity 3 one.
			switch (sortRule)
			{
			// レアリティ
			case SimSortRule.Rarity:
			{
				if (rarity(q) != rarity(p))
				{
					return rarity(p) - rarity(q);
				}
				return defaultSortRuleWrapper_(p, q);
			}

			// Lv
			case SimSortRule.Level:
			{
				if (level(q) != level(p))
				{
					return level(p) - level(q);
				}
				return defaultSortRuleWrapper_(p, q);
			}

			// 到着順
			case SimSortRule.GetOrder:
			{
				// There is no default fallback here; ties are settled by data index in Setup.
				return (int)(getOrder(q) - getOrder(p));
			}

			// イベント順
			case SimSortRule.Event:
			{
				if (eventOrder(q) != eventOrder(p))
				{
					return eventOrder(p) - eventOrder(q);
				}
				return defaultSortRuleWrapper_(p, q);
			}

			// 攻撃力順
			case SimSortRule.AttributeAttack:
			{
				if (propertyAttack(p) != propertyAttack(q))
				{
					// This key runs the other way: a larger propertyAttack returns a negative
					// value, placing p first before the order sign is applied.
					return propertyAttack(q) - propertyAttack(p);
				}
				if (attributeAttack(q) != attributeAttack(p))
				{
					return attributeAttack(p) - attributeAttack(q);
				}
				return defaultSortRuleWrapper_(p, q);
			}

			// 防御力順
			case SimSortRule.AttributeDefence:
			{
				if (propertyDefence(p) != propertyDefence(q))
				{
					return propertyDefence(q) - propertyDefence(p);
				}
				if (attributeDefence(q) != attributeDefence(p))
				{
					return attributeDefence(p) - attributeDefence(q);
				}
				return defaultSortRuleWrapper_(p, q);
			}

			// 会心率順
			case SimSortRule.Critical:
			{
				if (critical(q) != critical(p))
				{
					return critical(p) - critical(q);
				}
				return defaultSortRuleWrapper_(p, q);
			}

			// 生命力順
			case SimSortRule.HP:
			{
				if (hp(q) != hp(p))
				{
					return hp(p) - hp(q);
				}
				return defaultSortRuleWrapper_(p, q);
			}

			// 攻撃力
			case SimSortRule.Power:
			{
				if (power(q) != power(p))
				{
					return power(p) - power(q);
				}
				return defaultSortRuleWrapper_(p, q);
			}

			// 部位順
			case SimSortRule.GearKind:
			{
				if (gearKind(q) != gearKind(p))
				{
					return gearKind(q) - gearKind(p);
				}
				return defaultSortRuleWrapper_(p, q);
			}

			// 所持数順
			case SimSortRule.NumPossession:
			{
				if (numPosession(q) != numPosession(p))
				{
					return numPosession(p) - numPosession(q);
				}
				return defaultSortRuleWrapper_(p, q);
			}

			// 図鑑番号順
			case SimSortRule.Numerical:
			{
				if (numerical(q) != numerical(p))
				{
					return numerical(p) - numerical(q);
				}
				return defaultSortRuleWrapper_(p, q);
			}

			// 部位順（装備作成）
			case SimSortRule.GearParts:
			{
				// Same comparison as GearKind.
				if (gearKind(q) != gearKind(p))
				{
					return gearKind(q) - gearKind(p);
				}
				return defaultSortRuleWrapper_(p, q);
			}

			// 所持ゼニー
			case SimSortRule.Gold:
			{
				if (gold(q) != gold(p))
				{
					return gold(p) - gold(q);
				}
				return defaultSortRuleWrapper_(p, q);
			}

			// 所持ハンターメダル
			case SimSortRule.HunterMedal:
			{
				if (hunterMedal(q) != hunterMedal(p))
				{
					return hunterMedal(p) - hunterMedal(q);
				}
				return defaultSortRuleWrapper_(p, q);
			}

			// 獣種順
			case SimSortRule.Beast:
			{
				if (beast(p) != beast(q))
				{
					return beast(p) - beast(q);
				}
				return defaultSortRuleWrapper_(p, q);
			}

			// ランサーメダル
			case SimSortRule.ExceedLimitMaterial:
			{
				if (exceedLimitMaterial(p) != exceedLimitMaterial(q))
				{
					return exceedLimitMaterial(p) - exceedLimitMaterial(q);
				}
				return defaultSortRuleWrapper_(p, q);
			}

			// 進化素材
			case SimSortRule.EvolutionMaterial:
			{
				// 部位昇順
				if (gearKind(q) != gearKind(p))
				{
					// Gear kind is ascending here. The later keys are exceed count and level
					// descending, then awake ascending, all before the order sign.
					return gearKind(p) - gearKind(q);
				}
				// 珠強化回数降順
				if (exceedLimit(q) != exceedLimit(p))
				{
					return exceedLimit(q) - exceedLimit(p);
				}
				// 珠レベル降順
				if (level(q) != level(p))
				{
					return level(q) - level(p);
				}
				// 珠とにびロックがついてるかどうか
				if (awake(q) != awake(p))
				{
					return awake(p) - awake(q);
				}
				return defaultSortRuleWrapper_(p, q);
			}

			// 珠の装着順
			case SimSortRule.OrbEquip:
			{
				if (orbEquip(q) != orbEquip(p))
				{
					return orbEquip(p) - orbEquip(q);
				}
				return defaultSortRuleWrapper_(p, q);
			}

			// 狩猟ガチャ設定クエスト条件
			case SimSortRule.GachaQuest:
			{
				if(rarity (q) != rarity(p)) {
					return rarity (p) - rarity (q);
				}
				// Ties on rarity go to numerical instead of the default rule.
				return numerical(p) - numerical(q);
			}

			// 交換品ピース数
			case SimSortRule.Pieces:
			{
				if (pieces(q) != pieces(p))
				{
					return pieces(p) - pieces(q);
				}
				return defaultSortRuleWrapper_(p, q);
			}

			// 強化上限突破回数
			case SimSortRule.ExceedLimitNum:
			{
				if (exceedLimit(q) != exceedLimit(p))
				{
					return exceedLimit(p) - exceedLimit(q);
				}
				return defaultSortRuleWrapper_(p, q);
			}

			// 成功率
			case SimSortRule.SuccessRate:
			{
				// The float difference is reduced to its sign, because a gap under 1 would become
				// 0 if cast to int.
				var rateDiff = successRate(p) - successRate(q);
				if (rateDiff < 0)
				{
					return -1;
				}
				if (rateDiff > 0)
				{
					return 1;
				}
				return defaultSortRuleWrapper_(p, q);
			}

			// 作る数（あとやくそう調合用）
			case SimSortRule.Generate:
			{
				if (generate(q) != generate(p))
				{
					return generate(p) - generate(q);
				}
				return defaultSortRuleWrapper_(p, q);
			}

			// デフォルト順
			default:
			{
				return defaultSortRuleWrapper_(p, q);
			}
			}
		}

		private int defaultSortRuleWrapper_(int p, int q)
		{
			// Negates the subclass default, so an ascending default is reversed before the order
			// sign applies.
			return -defaultSortRule_(p, q);
		}
		protected virtual int defaultSortRule_(int p, int q)
		{
			return 0;
		}
		protected virtual bool matchAttribute_(int p, SimSortAttribute attributes)
		{
			return true;
		}

		/// <summary>
		/// Per-entry sort keys. The base versions return zero, so a rule whose key a subclass
		/// leaves alone ties on that key.
		/// </summary>
		public virtual int baseId(int p){ return 0; }
		public virtual int kindForSort(int p){ return 0; }
		public virtual int rarity(int p){ return 0; }
		public virtual int level(int p){ return 0; }
		public virtual long getOrder(int p){ return 0; }
		public virtual int eventOrder(int p){ return 0; }
		public virtual int attributeAttack(int p){ return 0; }
		public virtual int attributeDefence(int p){ return 0; }
		public virtual int critical(int p){ return 0; }
		public virtual int hp(int p){ return 0; }
		public virtual int power(int p){ return 0; }
		public virtual int gearKind(int p){ return 0; }
		public virtual int numPosession(int p){ return 0; }
		public virtual int numerical(int p){ return 0; }
		public virtual int beast(int p){ return 0; }
		public virtual int propertyAttack(int p) { return 0; }
		public virtual int propertyDefence(int p) { return 0; }
		public virtual int monsterProperty(int p){ return 0; }
		public virtual int gold(int p){ return 0; }
		public virtual int hunterMedal(int p){ return 0; }
		public virtual int exceedLimit(int p){ return 0; }
		public virtual int exceedLimitMaterial(int p){ return 0; }
		public virtual int orbEquip(int p){ return 0; }
		public virtual int awake(int p){ return 0; }
		public virtual int pieces(int p){ return 0; }
		public virtual float successRate(int p){ return 0f; }
		public virtual int generate(int p){ return 0; }

		private void playSE_()
		{
			// A null or empty _seName mutes the tap sound.
			if (!string.IsNullOrEmpty(_seName))
			{
				SysAudioPlayer.PlaySE(_seName);
			}
		}
		private void playErrorSE_()
		{
			if (!string.IsNullOrEmpty(_seError))
			{
				SysAudioPlayer.PlaySE(_seError);
			}
		}
	}
}
