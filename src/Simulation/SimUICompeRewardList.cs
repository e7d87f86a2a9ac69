/*
 * Lays out rank reward cells in a scroll view and places an arrow and friend name labels on the
 * same vertical scale. Each rank row is _verticalSize tall, and progress inside a rank adds up to
 * 160 units. Initialize must run before AddCell, because it creates the scroll view and loads the
 * cell prefab. Sort then positions the cells.
 */
using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class SimUICompeRewardList : MonoBehaviour
	{
		/// <summary>
		/// Spacing of one cell. getLocalPosition_ multiplies by these sizes and divides by
		/// _numLine, so _numLine must be nonzero.
		/// </summary>
		[SerializeField]
		private float _horizontalSize;
		[SerializeField]
		private float _verticalSize;
		[SerializeField]
		private bool _scrollHorizontal = false;
		[SerializeField]
		private int _numLine;

		private List<SimUIHunterRankCell> cells_ = new List<SimUIHunterRankCell> ();
		private List<SimUIComeTopFriendName> friendRanks_ = new List<SimUIComeTopFriendName> ();

		private SimUIScrollView scrollView_;
		private GameObject prefabCell_ = null;

		/// <summary>
		/// Only one arrow is tracked; calling CreateArrow again replaces this reference.
		/// </summary>
		private GameObject currentArrow_ = null;

		// スクロール合わせ
		private const float	SCROLL_POS			= -80f;

		public List<SimUIHunterRankCell> cells {
			get { return cells_; }
		}

		public SimUIScrollView simScrollView {
			get { return scrollView_; }
		}

		public void Initialize(SysUIPanel panel, SysUIPanelId panelId)
		{
			releaseIcons_();

			if (scrollView_ == null)
			{
				// The scroll view is created once and reused by later Initialize calls.
				scrollView_ = SysGameObjectExtension.InstantiateAsChild(SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab"), transform).GetComponent<SimUIScrollView>();
				scrollView_.SetAnchor(panel.transform, SimUIScrollView.AnchorType.WithTab);
			}

			if (prefabCell_ == null)
				prefabCell_ = SysResourceLoader.Load("Assets/Sim Assets/Interfaces/Prefabs/Compe/Top/HunterRankCell.prefab", SysResourceLoadType.Async, false).prefab;
		}

		public SimUIHunterRankCell AddCell()
		{
			SimUIHunterRankCell cell = SysGameObjectExtension.InstantiateAsChild(prefabCell_, scrollView_.scrollView.transform).GetComponent<SimUIHunterRankCell>();
			cells_.Add(cell);
			return cell;
		}

		public void Sort(){
			// Indexes run from Count down to 1. With 3 cells and _numLine 1 in vertical mode, the
			// first cell gets index 3 at y = -3.5 × _verticalSize, and the last gets index 1 at
			// -1.5 × _verticalSize.
			int index = cells_.Count;

			foreach (SimUIHunterRankCell cell in cells_) {
				cell.gameObject.SetActive(true);
				cell.transform.SetLocalPosition (getLocalPosition_ (index));
				index--;
			}

			scrollView_.ResetPosition (true);
		}

		public void ScrollAdjust(int num){
			UIPanel parentPanel = scrollView_.scrollView.GetComponent<UIPanel> ();

			// Clearing the anchor targets keeps anchoring from moving the panel back from the
			// position set below.
			parentPanel.topAnchor.target = null;
			parentPanel.bottomAnchor.target = null;
			parentPanel.leftAnchor.target = null;
			parentPanel.rightAnchor.target = null;

			Vector3 pos = scrollView_.scrollView.transform.localPosition;
			// The panel moves up by one row per num, and the clip offset moves by the opposite
			// amount. With _verticalSize 100 and num 2, y = 200 - (-80) = 280 and clipOffset.y =
			// -280.
			pos.Set(pos.x,
			        (_verticalSize * num) - SCROLL_POS,
			        pos.z);
			scrollView_.scrollView.transform.localPosition = pos;
			scrollView_.scrollView.GetComponent<UIPanel> ().clipOffset = new Vector2(parentPanel.clipOffset.x, ((_verticalSize * num) - SCROLL_POS) * -1);
		}

		private void ScrollSetUp(Vector3 pos){
			// Moves the panel to -pos.y and the clip offset to pos.y, which scrolls the point pos
			// into view.
			scrollView_.scrollView.transform.localPosition = new Vector3(scrollView_.scrollView.transform.localPosition.x, pos.y * -1, scrollView_.scrollView.transform.localPosition.z);
			UIPanel parentPanel = scrollView_.scrollView.GetComponent<UIPanel> ();
			scrollView_.scrollView.GetComponent<UIPanel> ().clipOffset = new Vector2(parentPanel.clipOffset.x, pos.y);
		}

		public void CreateArrow(int rank, int exp){
			GameObject prefab = SysResourceLoader.Load("Assets/Sim Assets/Interfaces/Prefabs/Compe/Top/CompeTopArrow.prefab", SysResourceLoadType.Async, false).prefab;
			currentArrow_ = SysGameObjectExtension.InstantiateAsChild(prefab,
			                                                                   scrollView_.scrollView.transform);
			AdjustArrow(rank, exp);
		}

		public void AdjustArrow(int rank, int exp){
			Vector3 pos = scrollView_.scrollView.transform.localPosition;
			// Places the arrow at half the cell width on row rank: with _verticalSize 100 and rank
			// 2, y = -(200 + 80) = -280. The row number is then turned into a table index, Length
			// - rank.
			pos.Set(_horizontalSize / 2,
			        ((_verticalSize * rank) - SCROLL_POS) * -1,
			        pos.z);
			currentArrow_.transform.localPosition = pos;
			SetupArrowPos (SimParamManager.jsonGameBaseData.hunterRank.Length - rank, exp);
		}

		private void SetupArrowPos(int rank, int exp){
			// An index past the table returns early, leaving the arrow at the row position without
			// scrolling.
			if (SimParamManager.jsonGameBaseData.hunterRank.Length <= rank){
				return;
			}
			// Progress is counted from the previous rank's rankUpPoint. With a previous rank of
			// 100, a current rank of 300 and exp 200, setPoint = 100 and rankPoint = 200, so the
			// arrow rises 100 × 160 / 200 = 80. Rank 0 counts from zero.
			int setPoint = exp;
			float rankPoint = SimParamManager.jsonGameBaseData.hunterRank[rank].rankUpPoint;
			if(rank != 0){
				setPoint = exp - SimParamManager.jsonGameBaseData.hunterRank [rank - 1].rankUpPoint;
				rankPoint = (SimParamManager.jsonGameBaseData.hunterRank [rank].rankUpPoint - SimParamManager.jsonGameBaseData.hunterRank [rank - 1].rankUpPoint);
			}

			Vector3 pos = currentArrow_.transform.localPosition;
			pos.Set(pos.x, pos.y + (setPoint * (160 / rankPoint)), pos.z);
			currentArrow_.transform.localPosition = pos;
			ScrollSetUp(pos);
		}

		/// <summary>
		/// The label goes on row Length - rank. SetupRankPos acts on the most recently added label,
		/// so call it right after this.
		/// </summary>
		public void CreateFriendRank(int rank, string name){
			GameObject prefab = SysResourceLoader.Load("Assets/Sim Assets/Interfaces/Prefabs/Compe/Top/CompeTopFriendName.prefab", SysResourceLoadType.Async, false).prefab;
			GameObject name_ = SysGameObjectExtension.InstantiateAsChild(prefab,
			                                              scrollView_.scrollView.transform);

			friendRanks_.Add (name_.GetComponent<SimUIComeTopFriendName> ());

			Vector3 pos = scrollView_.scrollView.transform.localPosition;
			pos.Set(0,
			        ((_verticalSize * (SimParamManager.jsonGameBaseData.hunterRank.Length - rank))  - SCROLL_POS) * -1,
			        pos.z);
			friendRanks_ [friendRanks_.Count - 1].transform.localPosition = pos;
			friendRanks_[friendRanks_.Count - 1].rankNameLabel.text = name;
		}

		public void SetupRankPos(int rank, int point){
			// Same progress math as SetupArrowPos, but it moves only the latest friend label and
			// does not scroll.
			if (SimParamManager.jsonGameBaseData.hunterRank.Length <= rank){
				return;
			}
			int setPoint = point;
			float rankPoint = SimParamManager.jsonGameBaseData.hunterRank[rank].rankUpPoint;
			if(rank != 0){
				setPoint = point - SimParamManager.jsonGameBaseData.hunterRank [rank - 1].rankUpPoint;
				rankPoint = (SimParamManager.jsonGameBaseData.hunterRank [rank].rankUpPoint - SimParamManager.jsonGameBaseData.hunterRank [rank - 1].rankUpPoint);
			}

			Vector3 pos = friendRanks_[friendRanks_.Count - 1].transform.localPosition;
			pos.Set(pos.x, pos.y + (setPoint * (160 / rankPoint)), pos.z);
			friendRanks_[friendRanks_.Count - 1].transform.localPosition = pos;
		}

		/// <summary>
		/// Each visible label hides every other label within 50 units vertically. Hidden labels are
		/// skipped as the outer label, so labels earlier in the list stay visible.
		/// </summary>
		public void FriendPositionHide() {
			foreach(SimUIComeTopFriendName nameA in friendRanks_){
				if(!nameA.gameObject.activeSelf){
					continue;
				}
				foreach(SimUIComeTopFriendName nameB in friendRanks_){
					if(nameA == nameB){
						continue;
					}
					if(nameA.transform.localPosition.y + 50f > nameB.transform.localPosition.y) {
						if(nameA.transform.localPosition.y - 50f < nameB.transform.localPosition.y) {
							nameB.gameObject.SetActive(false);
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears the cells through the scroll view and empties the tracked list.
		/// </summary>
		private void releaseIcons_(){
			if (scrollView_ != null)
				scrollView_.ClearCells(true);

			cells_.Clear();
		}

		private Vector3 getLocalPosition_(int index)
		{
			int line = index % _numLine;
			int column = index / _numLine;

			if (_scrollHorizontal)
			{
				return new Vector3((column + 0.5f) * _horizontalSize, (((_numLine - 1f) / 2f) - line) * _verticalSize, 0f);
			}
			else
			{
				return new Vector3((line - ((_numLine - 1f) / 2f)) * _horizontalSize, -(column + 0.5f) * _verticalSize, 0f);
			}
		}
	}
}
