/*
 * Lays out SimUICell objects under a cell root inside an NGUI UIScrollView, either as a simple row
 * or column or, with wrapping on, as a pool of cells recycled as the panel scrolls. Callers add,
 * remove or sort cells and then call ResetPosition. It places the cells, hands the scroll view to
 * child buttons, hooks the panel's clip-move callback and resets scrolling. A hidden dummy
 * UIWidget under the cell root is sized to the content length so the scrollable range covers it.
 * Anchoring helpers tie the view's widget to a target with preset or explicit margins.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// SimUIのスクロールビュー
	/// </summary>
	public class SimUIScrollView : MonoBehaviour 
	{
		/// <summary>
		/// 自動アンカー設定用パディング
		/// </summary>
		[Serializable]
		public class AnchorMargine
		{
			public float left;
			public float right;
			public float top;
			public float bottom;
		}
		/// <summary>
		/// Each value is used as an index into _anchorMargins, so that array needs an entry at
		/// every position up to the highest type used.
		/// </summary>
		public enum AnchorType 
		{
			Normal,			// 標準
			WithTab,		// タブ付き
			Select,			// 選択画面
			SelectSell,		// 選択画面Sell
			CompeRank,		// 闘技場:ランキング
			CompePlayer,	// 闘技場:プレイヤー一覧
			CompeResult,	// 闘技場:対戦時
			CompeRecord,	// 闘技場:対戦結果
			PresentBox,		// プレゼント一覧
			WithTabS,		// タブ付き横が違う
			EventQuest,		// イベントクエスト
			MonReference,	// モンスター図鑑
			HunterDegree,	// ハンター級位・称号
			SelectMaterial,	// 素材選択
			RoomSelect,		// ルーム一覧
			GuildBoard,		// ギルド掲示板
			GuildFormation,	// 陣形編成画面
			GvgResultLog,	// GVG戦闘リプレイ
			MonsterBreed,	// モンスター繁殖
			PvPRanking,		// PvPランキング
			PvPResultLog,	// PvP戦闘リプレイ
			Scenario,		// ストーリー
			BottomCenter,			// ルーム検索 (条件表示なし)
			ConditionsBottomCenter,	// ルーム検索 (条件表示あり)
		}
		[SerializeField]
		private SimScrollDirection _direction;
		[SerializeField]
		private UIScrollView _scrollView;
		[SerializeField]
		private UIWidget _widget;
		[SerializeField]
		private UIPanel _panel;
		[SerializeField]
		private BoxCollider _boxCollider;
		[SerializeField]
		private Transform _trsCellRoot;
		[SerializeField]
		private float _cellPadding;
		[SerializeField]
		private bool _autoCentering;

		/// <summary>
		/// Read only at ResetPosition and in OnMove; _numList is the number of list entries the
		/// pooled cells stand for.
		/// </summary>
		[SerializeField]
		private bool _wrapCell;
		[SerializeField]
		private int _numList;
		
		[SerializeField]
		private AnchorMargine[] _anchorMargins;
		
		/// <summary>
		/// One cell's length plus padding along the scroll axis, taken from the first cell in
		/// resetPositionReuse_.
		/// </summary>
		private float cellSize_;
		private UIWidget dummyWidget_;
		private SimUIButton[] buttons_;
		private List<SimUICell> cells_ = new List<SimUICell>();
		/// <summary>
		/// Cell lengths along the scroll axis with _cellPadding between them, kept up to date by
		/// AddCell, RemoveCell and ClearCells; disactive cells are counted too.
		/// </summary>
		private float cellTotalSize_;
		private bool overrideBounds_;
		
		public UIScrollView scrollView { get{ return _scrollView; } }
		public UIPanel panel { get{ return _panel; } }
		public UIWidget widget { get{ return _widget; } }
		public BoxCollider boxCollider { get { return _boxCollider; } }
		public Transform trsCellRoot { get { return _trsCellRoot; } }
		public List<SimUICell> cells { get { return cells_; } }
		public bool autoCentering
		{
			get {
				return _autoCentering;
			}
			set {
				_autoCentering = value;
			}
		}
		public bool overrideBounds
		{
			get {
				return overrideBounds_;
			}
			set {
				overrideBounds_ = value;
			}
		}
		public void WrapCell(bool isWrapCell, int numList = 1)
		{
			_wrapCell = isWrapCell;
			_numList = numList;
		}
		public float cellPadding
		{
			get{ return _cellPadding; }
			set{ _cellPadding = value; }
		}
		public float cellTotalSize { get { return cellTotalSize_; } }
		/// <summary>
		/// ダミーウィジェットを生成する。
		/// </summary>
		public void SetupDummyWidget()
		{
			setupDummyWidget_();
			
			if(cells_.Count == 0) {
				dummyWidget_.gameObject.SetActive(false);
				return;
			}
			
			// -----------------------------------

			dummyWidget_.gameObject.SetActive(true);

			// The dummy is 1 unit thick and cellTotalSize long, rounded to the nearest integer;
			// e.g. three 100-unit cells with padding 10 give a 1 by 320 widget in a vertical view.
			Vector2 size = new Vector2(1, 1);
			
			if(_direction == SimScrollDirection.Horizontal) {
				dummyWidget_.pivot = UIWidget.Pivot.Left;
				dummyWidget_.transform.SetLocalPositionY(size.y / 2);
				size.x = cellTotalSize;
			}
			if(_direction == SimScrollDirection.Vertical) {
				dummyWidget_.pivot = UIWidget.Pivot.Top;
				dummyWidget_.transform.SetLocalPositionX(-size.x / 2);
				size.y = cellTotalSize;
			}

			dummyWidget_.width = (int)(size.x + 0.5f);
			dummyWidget_.height = (int)(size.y + 0.5f);
		}
		//-------------------------------------------------------
		// 下ボタン付きのレイアウト関連の自動アンカー設定
		//-------------------------------------------------------
		public void SetAnchor(Transform target, AnchorType type = AnchorType.Normal)
		{
			// Margins come from _anchorMargins at the type's index and go to SetAnchor in left,
			// bottom, right, top order, then are applied immediately.
			_widget.SetAnchor(target.gameObject, (int)_anchorMargins[(int)type].left, (int)_anchorMargins[(int)type].bottom, (int)_anchorMargins[(int)type].right, (int)_anchorMargins[(int)type].top);
			_widget.UpdateAnchor();
		}
		
		/// <summary>
		/// 自動アンカー設定。
		/// </summary>
		public void SetAnchor(Transform target, int left, int bottom, int right, int top)
		{
			_widget.SetAnchor(target.gameObject, left, bottom, right, top);
			_widget.UpdateAnchor();
		}


		/// <summary>
		/// セルを追加。
		/// </summary>
		/// <param name="cell">Cell.</param>
		public void AddCell(SimUICell cell)
		{
			if(!DRAROTEC.SysDebug.VerifyNotNull(cell)) {
				return;
			}

			// A cell already listed is ignored so its length isn't counted twice; padding is added
			// before every cell but the first.
			if(cells_.Contains(cell) == false) {
				cells_.Add(cell);
				cell.transform.parent = _trsCellRoot;

				// カメラが親セルの配下にないセルのクリッピングを実施する
				foreach(var w in cell.GetComponentsInChildren<SimUIClippingCamera>(true))
				{
					w.additionalWidgets.Add(_widget);
				}

				if(cellTotalSize_ > 0) {
					cellTotalSize_ += _cellPadding;
				}

				if(_direction == SimScrollDirection.Horizontal) {
					cellTotalSize_ += cell.width;
				}
				else {
					cellTotalSize_ += cell.height;
				}
			}
		}

		public void RemoveCell(SimUICell cell)
		{
			// One padding is subtracted with each cell and the total is reset once the list is
			// empty; e.g. removing the last 100-unit cell with padding 10 would leave -10, which
			// becomes 0.
			if(_direction == SimScrollDirection.Horizontal) {
				cellTotalSize_ -= cell.width + _cellPadding;
			}
			else {
				cellTotalSize_ -= cell.height + _cellPadding;
			}

			GameObject.Destroy(cell.gameObject);
			cells_.Remove(cell);

			if(cells_.Count <= 0) {
				cellTotalSize_ = 0;
			}
		}

		public void ClearCells(bool destroy = true)
		{
			if(destroy) {
				foreach(var cell in cells_) {
					GameObject.Destroy(cell.gameObject);
				}
			}
			cells_.Clear();
			cellTotalSize_ = 0;
		}

		/// <summary>
		/// Only reorders the list; positions and listIndex follow at the next ResetPosition.
		/// </summary>
		public void Sort(Comparison<SimUICell> comparison)
		{
			cells_.Sort(comparison);
		}

		/// <summary>
		/// ビューを再配置する。
		/// </summary>
		public void ResetPosition(bool resetPosition = true)
		{
			// Cells are placed first. Buttons under this object then get _scrollView, and the
			// panel's clip-move callback is set so wrap mode recycles cells while scrolling. Any
			// SpringPanel is disabled to stop its motion, and the scroll view recomputes. With
			// resetPosition true, the scrollbars and scroll are reset again through a delayed
			// callback.
			setupDummyWidget_();
			
			if(_wrapCell) {
				resetPositionReuse_();
				wrapContent_();
			}
			else {
				resetPosition_();
			}

			buttons_ = GetComponentsInChildren<SimUIButton>();
			foreach(var b in buttons_) {
				b.scrollView = _scrollView;
			}

			// クリッピング領域の移動をハンドリング
			_panel.onClipMove = OnMove;
			
			var spring = _scrollView.GetComponent<SpringPanel>();
			if( spring != null){
				spring.enabled = false;
			}
			_scrollView.UpdatePosition();
			
			if(resetPosition) {
				_scrollView.ResetPosition();
			}

			_scrollView.ResetScroll();

			if(resetPosition) {
				new SimSeqDelayCallback(1, delegate()
				                        {
					_scrollView.UpdateScrollbars();
					_scrollView.ResetScroll();
				});
			}
		}
		#region Reset 標準
		/// <summary>
		/// Cells marked disactive are hidden and skipped; the rest are laid out from the origin
		/// rightward or downward and numbered in that order.
		/// </summary>
		private void resetPosition_()
		{
			// 表示中のセルのみ対象
			List<SimUICell> cellList = new List<SimUICell>();
			Vector2 size = Vector2.zero;

			Vector2 padding = (Vector2)Vector3.zero;

			if(_direction == SimScrollDirection.Horizontal) {
				padding.x = _cellPadding;
			}
			if(_direction == SimScrollDirection.Vertical) {
				padding.y = _cellPadding;
			}

			var isFirstCell = true;
			foreach(var cell in cells_)
			{
				cell.gameObject.SetActive(!cell.disactive);

				if(cell.disactive) {
					continue;
				}
				cellList.Add(cell);

				size.x += cell.width + (isFirstCell ? 0 : padding.x);
				size.y += cell.height + (isFirstCell ? 0 : padding.y);

				isFirstCell = false;
			}
			if(cellList.Count == 0) {
				return;
			}

			// -----------------------------------
			// Pivotの設定

			Vector3 add = Vector3.zero;
			if(_direction == SimScrollDirection.Horizontal) {
				if(_autoCentering && size.x < _widget.width)
				{
					// When the visible cells are shorter than the widget, the spare room is split
					// into Count+1 gaps and each cell shifts one gap further; e.g. widget 600 and
					// two 100-unit cells with no padding give gaps of 133, placing the cells at
					// 133 and 367.
					add.x = (_widget.width - size.x) / (cellList.Count + 1);
					_scrollView.contentPivot = UIWidget.Pivot.Center;
				}
				else {
					_scrollView.contentPivot = UIWidget.Pivot.Left;
				}
			}
			if(_direction == SimScrollDirection.Vertical) {
				if(_autoCentering && size.y < _widget.height)
				{
					add.y = -((_widget.height - size.y) / (cellList.Count + 1));
					_scrollView.contentPivot = UIWidget.Pivot.Center;
				}
				else {
					_scrollView.contentPivot = UIWidget.Pivot.Top;
				}
			}

			// -----------------------------------

			Vector3 position = Vector3.zero;
			// min and max mark the extent of the laid-out cells and become the scroll view's
			// bounds when overrideBounds_ is set.
			Vector2 min = Vector2.zero;
			Vector2 max = Vector2.zero;

			int index = 0;
			foreach(var cell in cellList)
			{
				// インデックスを設定する
				cell.listIndex = index++;

				// 座標をずらす
				position += add;

				var trs = cell.transform;
				trs.localPosition = position;
				trs.localScale = Vector3.one;

				if(_direction == SimScrollDirection.Horizontal) {
					position.x += cell.width + padding.x;
					max.x = position.x;
					min.y = Mathf.Min(min.y, -cell.height / 2);
					max.y = Mathf.Max(max.y, cell.height / 2);
				}
				else {
					position.y -= cell.height + padding.y;
					min.x = Mathf.Min(position.x, -cell.width / 2);
					max.x = Mathf.Max(position.x, cell.width / 2);
					max.y = position.y;
				}
			}

			position.x = Mathf.Max(position.x - padding.x, 0);
			position.y = Mathf.Max(position.y - padding.y, 0);


			if(overrideBounds_) {
				Bounds bounds = new Bounds(Vector3.zero, Vector3.zero);
				bounds.Encapsulate(min);
				bounds.Encapsulate(max);
				_scrollView.OverrideBounds(true, bounds);
			}
		}
		#endregion
		#region Reset Wrap版
		// 全セルの配置が決まるまで、ダミーを配置する
		private void resetPositionReuse_()
		{
			// Every pooled cell is placed at cellSize_ spacing, and the dummy spans all _numList
			// entries based on the first cell's size; e.g. 80-unit cells, padding 20 and _numList
			// 50 give cellSize_ 100 and a 4980-unit dummy.
			if(cells_.Count == 0 || _numList == 0) {
				dummyWidget_.gameObject.SetActive(false);
				return;
			}
			
			// -----------------------------------

			dummyWidget_.gameObject.SetActive(true);

			Vector2 size = new Vector2(cells_[0].width, cells_[0].height);
			
			if(_direction == SimScrollDirection.Horizontal) {
				dummyWidget_.pivot = UIWidget.Pivot.Left;
				dummyWidget_.transform.SetLocalPositionX(-size.x / 2);
				cellSize_ = size.x + _cellPadding;
				size.x = (size.x * _numList) + (_cellPadding * (_numList - 1));
			}
			if(_direction == SimScrollDirection.Vertical) {
				dummyWidget_.pivot = UIWidget.Pivot.Top;
				dummyWidget_.transform.SetLocalPositionY(size.y / 2);
				cellSize_ = size.y + _cellPadding;
				size.y = (size.y * _numList) + (_cellPadding * (_numList - 1));
			}
			
			// -----------------------------------
			
			Vector3 position = Vector3.zero;
			
			int index = 0;
			foreach(var cell in cells_)
			{
				// インデックスを設定する
				cell.listIndex = index++;
				
				// 座標をずらす
				
				var trs = cell.transform;
				trs.localPosition = position;
				trs.localScale = Vector3.one;
				
				if(_direction == SimScrollDirection.Horizontal) {
					position.x += cell.width + _cellPadding;
				}
				else {
					position.y -= cell.height + _cellPadding;
				}
			}
			
			dummyWidget_.width = (int)(size.x + 0.5f);
			dummyWidget_.height = (int)(size.y + 0.5f);
		}
		#endregion
		protected virtual void OnMove(UIPanel panel)
		{
			if(_wrapCell) {
				wrapContent_();
			}
		}
		// セルの配置をループ方式に変更
		private void wrapContent_()
		{
			// halfSize is half the pool's span. A cell farther than that from the panel center
			// moves by the full span to the other end and takes the listIndex maxIndex entries
			// away, and OnWrapSetup gets its slot and new index. This repeats until the cell is in
			// range or the index would leave 0 to _numList-1. E.g. ten pooled cells with cellSize_
			// 100 span 1000, so in a horizontal view a cell 600 left of center with index 3 jumps
			// 1000 right and becomes 13. Vertical content runs downward, so a cell too far below
			// moves up and takes a lower index.
			float halfSize = cellSize_ * cells_.Count * 0.5f;
			// Corners are converted to cell-root space so they compare with cell localPositions;
			// corners 0 and 2 are opposite, so their midpoint is the center.
			Vector3[] corners = _panel.worldCorners;
			for (int i = 0; i < 4; ++i)
			{
				Vector3 v = corners[i];
				v = _trsCellRoot.InverseTransformPoint(v);
				corners[i] = v;
			}
			Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
			
			// With fewer list entries than pooled cells, only the first _numList cells are used
			// and the rest are hidden below.
			int maxIndex = Math.Min(cells_.Count, _numList);  // 前方からループする
			if(_direction == SimScrollDirection.Horizontal) {
				for(int i = 0; i < maxIndex; i++) {
					cells_[i].gameObject.SetActive(true);
					
					bool hit;
					do
					{
						hit = false;
						var trs = cells_[i].transform;
						float distance = trs.localPosition.x - center.x;
						int index = cells_[i].listIndex;
						if (distance < -halfSize)
						{
							index += maxIndex;
							if(index < _numList) {
								trs.localPosition += new Vector3(halfSize * 2, 0, 0);
								distance = trs.localPosition.x - center.x;
								cells_[i].listIndex = index;
								cells_[i].OnWrapSetup(i, index);
								hit = true;
							}
						}
						else if (distance > halfSize)
						{
							index -= maxIndex;
							if(index >= 0) {
								trs.localPosition -= new Vector3(halfSize * 2, 0, 0);
								distance = trs.localPosition.x - center.x;
								cells_[i].listIndex = index;
								cells_[i].OnWrapSetup(i, index);
								hit = true;
							}
						}
					}
					while(hit);
				}
			}
			else {
				for(int i = 0; i < maxIndex; i++) {
					cells_[i].gameObject.SetActive(true);
					
					bool hit;
					do
					{
						hit = false;
						var trs = cells_[i].transform;
						float distance = trs.localPosition.y - center.y;
						int index = cells_[i].listIndex;
						if (distance < -halfSize)
						{
							index -= maxIndex;
							if(index >= 0) {
								trs.localPosition += new Vector3(0, halfSize * 2, 0);
								distance = trs.localPosition.y - center.y;
								cells_[i].listIndex = index;
								cells_[i].OnWrapSetup(i, index);
								hit = true;
							}
						}
						else if (distance > halfSize)
						{
							index += maxIndex;
							if(index < _numList) {
								trs.localPosition -= new Vector3(0, halfSize * 2, 0);
								distance = trs.localPosition.y - center.y;
								cells_[i].listIndex = index;
								cells_[i].OnWrapSetup(i, index);
								hit = true;
							}
						}
					}
					while(hit);
				}
			}

			// maxIndex 以降のものを非表示にする
			for(int i = maxIndex; i < cells_.Count; i++) {
				cells_[i].gameObject.SetActive(false);
			}
		}

		//-----------------------------------------------------------
		public void Start()
		{
			setupDummyWidget_();
		}

		//-----------------------------------------------------------
		private void setupDummyWidget_()
		{
			// ダミーウィジェットを用意、Scale==1 = Widget.Size
			if(dummyWidget_ == null) {
				GameObject dummy = new GameObject("DummyObject");
				dummy.transform.parent = _trsCellRoot;
				dummy.transform.Initialize();
				dummyWidget_ = dummy.AddComponent<UIWidget>();
				// It starts with zero size and inactive, adding nothing until SetupDummyWidget or
				// resetPositionReuse_ sizes it.
				dummyWidget_.width = dummyWidget_.height = 0;
				dummyWidget_.gameObject.SetActive(false);
			}
		}
	}
}
