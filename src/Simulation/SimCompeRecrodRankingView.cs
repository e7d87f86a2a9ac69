/*
 * Builds a two-tab ranking screen, with a friend ranking and an overall ranking, from either a
 * total or a daily rank list that the owner assigns through the setter properties before cmdCreate
 * runs. cmdCreate is called again on each pass and steps through phase. It starts asynchronous
 * prefab loads and waits until every load is done. It then instantiates the tab bar, page and two
 * scroll views, fills each view with up to NUM_CELLS cells, anchors them, and hides the second
 * view so the first tab shows. release_ unloads the assets and destroys what was built; it runs on
 * cmdRelease and on OnDestroy.
 */
namespace Simulation
{

	public class SimCompeRecrodRankingView : SimPanelView
	{
		/// <summary>
		/// Indexes ResourceNames and requests_. Num is the count, so any new entry needs a path at
		/// the matching position.
		/// </summary>
		private enum ResourceType
		{
			Tab = 0,
			Page,
			ScrollView,
			Cell,
			TournamentCell,
			Num,
		}

		/// <summary>
		/// The Cell and TournamentCell entries point to the same rank cell prefab, so both scroll
		/// views use one cell layout.
		/// </summary>
		private string[] ResourceNames = new string[]{
			"Assets/Sim Assets/Interfaces/Prefabs/Compe/Record/SimCompeRecordTab2.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Compe/Record/SimCompePage.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Compe/Ranking/SimCompeRankCell.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Compe/Ranking/SimCompeRankCell.prefab",
		};

		/// <summary>
		/// One request per ResourceType, created in phase 0 and set back to null once release_ has
		/// unloaded them.
		/// </summary>
		private DRAROTEC.SysResourceRequest[] requests_;

		private SimUICompeTab2 compeTab_;
		private SimUICompePage compePage_;

		/// <summary>
		/// Holds the first scroll view's GameObject so release_ can destroy it; the second scroll
		/// view is destroyed through its component.
		/// </summary>
		private UnityEngine.GameObject goScrollView_;
		/// <summary>
		/// Scroll view for the first tab, exposed as rScrollView.
		/// </summary>
		private SimUIScrollView fScrollView_;
		/// <summary>
		/// Scroll view for the second tab, exposed as tScrollView; it is hidden at the end of
		/// cmdCreate.
		/// </summary>
		private SimUIScrollView aScrollView_;

		private SimJsonCompeTotalRankList compeTotalRankList_;
		private SimJsonCompeDailyRankList compeDailyRankList_;

		/// <summary>
		/// Only up to NUM_CELLS cells are built per view, while WrapCell receives the full list
		/// length; each cell's WrapSetup reads from the array passed to its Setup.
		/// </summary>
		private System.Collections.Generic.List<SimUICellCompeRank> fCells_ = new System.Collections.Generic.List<SimUICellCompeRank>();
		private System.Collections.Generic.List<SimUICellCompeRank> aCells_ = new System.Collections.Generic.List<SimUICellCompeRank>();

		/// <summary>
		/// Upper bound on instantiated cells per scroll view: a 10-entry list gives Min(4, 10) = 4
		/// cells.
		/// </summary>
		private int NUM_CELLS = 4;

		public SimUICompeTab2 compeTab
		{
			get {
				return compeTab_;
			}
		}

		public SimUIScrollView rScrollView
		{
			get {
				return fScrollView_;
			}
		}

		public SimUIScrollView tScrollView
		{
			get {
				return aScrollView_;
			}
		}

		/// <summary>
		/// Set by the window before cmdCreate; phase 1 uses which of the two lists is non-null to
		/// choose the fill step.
		/// </summary>
		public SimJsonCompeTotalRankList compeTotalRankList
		{
			get {
				return compeTotalRankList_;
			}
			set { compeTotalRankList_ = value; }
		}

		public SimJsonCompeDailyRankList compeDailyRankList
		{
			get {
				return compeDailyRankList_;
			}
			set { compeDailyRankList_ = value; }
		}

		public override void cmdCreate ()
		{
			int count = 0;
			switch (phase) {
			case 0:
				// Phase 0 starts one asynchronous load per ResourceType.
				requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
				for (int index = 0; index < (int)ResourceType.Num; ++index) {
					requests_ [index] = DRAROTEC.SysResourceLoader.Load (ResourceNames [index], DRAROTEC.SysResourceLoadType.Async, false);
				}
				phase++;
				break;
			case 1:
				// Returns without advancing until every request reports isDone; the next call to
				// cmdCreate repeats this check.
				for (int index = 0; index < (int)ResourceType.Num; ++index) {
					if (requests_ [index].isDone == false) {
						return;
					}
				}
				compeTab_ = DRAROTEC.SysUIPanelManager.Instantiate2d (panelId, DRAROTEC.SysUIAnchorType.Top, requests_ [(int)ResourceType.Tab].prefab ).GetComponent<SimUICompeTab2> () ;
				// Tab 0 starts selected, matching the final step that hides the second scroll
				// view.
				compeTab_.Setup(0, true);
				compeTab_.SetupTitle(new string[]{
					DRAROTEC.SysTextData.GetText("compe_friend_ranking"),
					DRAROTEC.SysTextData.GetText("compe_all_rqanking"),
				});
				{
					int num = 0;
					// Numbers the tab buttons from 0 in order, so the window's OnPressTab receives
					// 0 for the first tab and 1 for the second.
					foreach (SimUIEquipTabIcon equipTabIcon in compeTab_.tabButton) {
						equipTabIcon.button.buttonNo = num;
						++num;
					}
				}
				compePage_ = DRAROTEC.SysUIPanelManager.Instantiate2d (panelId, DRAROTEC.SysUIAnchorType.Bottom, requests_ [(int)ResourceType.Page].prefab ).GetComponent<SimUICompePage> ();
				goScrollView_ = DRAROTEC.SysUIPanelManager.Instantiate2d (panelId, DRAROTEC.SysUIAnchorType.Center, requests_ [(int)ResourceType.ScrollView].prefab);
				fScrollView_ = goScrollView_.GetComponent<SimUIScrollView> ();

				// The same scroll view prefab is instantiated a second time for the other tab.
				aScrollView_ = DRAROTEC.SysUIPanelManager.Instantiate2d (panelId, DRAROTEC.SysUIAnchorType.Center, requests_ [(int)ResourceType.ScrollView].prefab ).GetComponent<SimUIScrollView> () ;
				// A present total list leads to phase 2; otherwise phase 3 fills from the daily
				// list.
				if (compeTotalRankList_ != null) {
					phase++;
				} else {
					phase += 2;
				}
				// When both lists are set, this overrides the choice above and goes straight to
				// phase 4, so no cells are added.
				if (compeTotalRankList_ != null && compeDailyRankList_ != null) {
					phase = 4;
				}
				break;
			case 2:
				// Phase 2 feeds friendRankList into the first scroll view and totalRankList into
				// the second.
				fScrollView_.WrapCell (true, compeTotalRankList_.friendRankList.Length);
				aScrollView_.WrapCell (true, compeTotalRankList_.totalRankList.Length);

				// An empty list gives count 0 and no cells.
				count = System.Math.Min(this.NUM_CELLS, compeTotalRankList_.friendRankList.Length);
				for (int index = 0; index < count; ++index) {
					SimUICellCompeRank cell = DRAROTEC.SysUIPanelManager.Instantiate2d (this.panelId, DRAROTEC.SysUIAnchorType.CenterScale, this.requests_ [(int)ResourceType.Cell].prefab ).GetComponent<SimUICellCompeRank> ();
					fScrollView_.AddCell (cell);
					fCells_.Add (cell);
					// Passing the whole array lets the cell keep it for later WrapSetup calls;
					// cell number and list index both equal the loop index at build time.
					fCells_ [index].Setup (compeTotalRankList_.friendRankList, index, index);
				}

				count = System.Math.Min(this.NUM_CELLS, compeTotalRankList_.totalRankList.Length);
				for (int index = 0; index < count; ++index) {
					SimUICellCompeRank cell = DRAROTEC.SysUIPanelManager.Instantiate2d (this.panelId, DRAROTEC.SysUIAnchorType.CenterScale, this.requests_ [(int)ResourceType.TournamentCell].prefab ).GetComponent<SimUICellCompeRank> ();
					aScrollView_.AddCell (cell);
					aCells_.Add (cell);
					aCells_ [index].Setup (compeTotalRankList_.totalRankList, index, index);
				}
				phase = 4;
				break;
			case 3:
				// Phase 3 repeats phase 2 with the daily list.
				fScrollView_.WrapCell (true, compeDailyRankList_.friendRankList.Length);
				aScrollView_.WrapCell (true, compeDailyRankList_.totalRankList.Length);

				count = System.Math.Min(this.NUM_CELLS, compeDailyRankList_.friendRankList.Length);
				for (int index = 0; index < count; ++index) {
					SimUICellCompeRank cell = DRAROTEC.SysUIPanelManager.Instantiate2d (this.panelId, DRAROTEC.SysUIAnchorType.CenterScale, this.requests_ [(int)ResourceType.Cell].prefab ).GetComponent<SimUICellCompeRank> ();
					fScrollView_.AddCell (cell);
					fCells_.Add (cell);
					fCells_ [index].Setup (compeDailyRankList_.friendRankList, index, index);
				}

				count = System.Math.Min(this.NUM_CELLS, compeDailyRankList_.totalRankList.Length);
				for (int index = 0; index < count; ++index) {
					SimUICellCompeRank cell = DRAROTEC.SysUIPanelManager.Instantiate2d (this.panelId, DRAROTEC.SysUIAnchorType.CenterScale, this.requests_ [(int)ResourceType.TournamentCell].prefab ).GetComponent<SimUICellCompeRank> ();
					aScrollView_.AddCell (cell);
					aCells_.Add (cell);
					aCells_ [index].Setup (compeDailyRankList_.totalRankList, index, index);
				}
				phase = 4;
				break;
			case 4:
				// Phase 4 anchors both views to the panel's transform, one pass before their
				// positions are reset.
				fScrollView_.SetAnchor (DRAROTEC.SysUIPanelManager.GetPanel (panelId).transform, SimUIScrollView.AnchorType.CompeRecord);
				aScrollView_.SetAnchor (DRAROTEC.SysUIPanelManager.GetPanel (panelId).transform, SimUIScrollView.AnchorType.CompeRecord);
				phase++;
				break;
			case 5:
				fScrollView_.ResetPosition (true);
				aScrollView_.ResetPosition (true);
				// Only the first tab's view stays visible; the window's OnPressTab toggles the two
				// views afterwards.
				this.aScrollView_.gameObject.SetActive (false);
				Done ();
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

		/// <summary>
		/// Each block checks for null and clears its field, so a call from OnDestroy after
		/// cmdRelease repeats only the list clears.
		/// </summary>
		protected void release_()
		{
			// Only the lists are cleared here; this method does not destroy the cell objects
			// themselves.
			fCells_.Clear();
			aCells_.Clear();
			if (goScrollView_ != null) {
				UnityEngine.Object.Destroy(goScrollView_);
				goScrollView_ = null;
				// fScrollView_ is a component of goScrollView_, so it is dropped together with
				// that object.
				fScrollView_ = null;
			}
			if (aScrollView_ != null) {
				UnityEngine.Object.Destroy(aScrollView_.gameObject);
				aScrollView_ = null;
			}

			if (requests_ != null) {
				for (int resIndex = 0; resIndex < (int)ResourceType.Num; ++resIndex) {
					requests_[resIndex].UnloadAsset();
				}
				requests_ = null;
			}

			if (compeTab_ != null) {
				UnityEngine.Object.Destroy(compeTab_.gameObject);
				compeTab_ = null;
			}

			if (compePage_ != null) {
				UnityEngine.Object.Destroy(compePage_.gameObject);
				compePage_ = null;
			}
		}
	}
}
