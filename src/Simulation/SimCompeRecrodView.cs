/*
 * Builds a two-tab record screen, with competition results and tournament results, from the battle
 * history in SimParamManager.jsonCompeTop, which must be loaded before cmdCreate runs. cmdCreate
 * advances by phase on repeated calls. It starts asynchronous prefab loads and waits for all of
 * them. In one pass it then creates the tab bar, page, two scroll views and up to NUM_CELLS cells
 * per list; later passes anchor both views and hide the second. The window reads compeTab,
 * rScrollView and tScrollView to switch tabs, and release_ tears everything down from cmdRelease
 * or OnDestroy.
 */
namespace Simulation
{

	public class SimCompeRecrodView : SimPanelView
	{

		/// <summary>
		/// Indexes ResourceNames and requests_; Num gives the array sizes.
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
		/// Unlike the ranking view, the two cell types here come from different prefabs, one per
		/// history list.
		/// </summary>
		private string[] ResourceNames = new string[]{
			"Assets/Sim Assets/Interfaces/Prefabs/Compe/Record/SimCompeRecordTab2.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Compe/Record/SimCompePage.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Compe/Record/CompeRecordCell.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Compe/Record/CompeRecordTournamentCell.prefab",
		};

		private DRAROTEC.SysResourceRequest[] requests_;

		private SimUICompeTab2 compeTab_;
		private SimUICompePage compePage_;

		private UnityEngine.GameObject goScrollView_;
		private SimUIScrollView rScrollView_;
		private SimUIScrollView tScrollView_;

		/// <summary>
		/// Typed cell lists: battle rows go in rCells_ and ranking rows in tCells_.
		/// </summary>
		private System.Collections.Generic.List<SimUICompeCellRecord> rCells_ = new System.Collections.Generic.List<SimUICompeCellRecord>();
		private System.Collections.Generic.List<SimUITournamentCellRecord> tCells_ = new System.Collections.Generic.List<SimUITournamentCellRecord>();

		/// <summary>
		/// At most six cells per view: a 3-entry history gives Min(6, 3) = 3 cells, and a 20-entry
		/// one gives 6.
		/// </summary>
		private int NUM_CELLS = 6;

		public SimUICompeTab2 compeTab
		{
			get {
				return compeTab_;
			}
		}

		public SimUIScrollView rScrollView
		{
			get {
				return rScrollView_;
			}
		}

		public SimUIScrollView tScrollView
		{
			get {
				return tScrollView_;
			}
		}

		public override void cmdCreate()
		{
			switch (phase) {
				case 0:
					requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
					for (int index = 0; index < (int)ResourceType.Num; ++index) {
						requests_ [index] = DRAROTEC.SysResourceLoader.Load (ResourceNames [index], DRAROTEC.SysResourceLoadType.Async, false);
					}
					phase++;
					break;
				case 1:
					for (int index = 0; index < (int)ResourceType.Num; ++index) {
						// Phase stays at 1 until every asynchronous load has finished.
						if (requests_ [index].isDone == false) {
							return;
						}
					}
					compeTab_ = DRAROTEC.SysUIPanelManager.Instantiate2d (panelId, DRAROTEC.SysUIAnchorType.Top, requests_ [(int)ResourceType.Tab].prefab ).GetComponent<SimUICompeTab2> () ;
					// The first tab starts selected, consistent with hiding tScrollView_ in phase
					// 3.
					compeTab_.Setup(0, true);
					compeTab_.SetupTitle(new string[]{
						DRAROTEC.SysTextData.GetText("compe_compe_results"),
						DRAROTEC.SysTextData.GetText("compe_tournament_results"),
					});
					{
						int num = 0;
						// The window's OnPressTab switches on these button numbers, 0 and 1 in tab
						// order.
						foreach (SimUIEquipTabIcon equipTabIcon in compeTab_.tabButton) {
							equipTabIcon.button.buttonNo = num;
							++num;
						}
					}
					compePage_ = DRAROTEC.SysUIPanelManager.Instantiate2d (panelId, DRAROTEC.SysUIAnchorType.Bottom, requests_ [(int)ResourceType.Page].prefab ).GetComponent<SimUICompePage> ();
					goScrollView_ = DRAROTEC.SysUIPanelManager.Instantiate2d (panelId, DRAROTEC.SysUIAnchorType.Center, requests_ [(int)ResourceType.ScrollView].prefab);
					rScrollView_ = goScrollView_.GetComponent<SimUIScrollView> ();
					tScrollView_ = DRAROTEC.SysUIPanelManager.Instantiate2d (panelId, DRAROTEC.SysUIAnchorType.Center, requests_ [(int)ResourceType.ScrollView].prefab ).GetComponent<SimUIScrollView> ();
					// WrapCell gets the full length of each history list, even when fewer cells
					// are built below.
					rScrollView_.WrapCell (true, SimParamManager.jsonCompeTop.battleHistory.battleHistory.Length);
					tScrollView_.WrapCell (true, SimParamManager.jsonCompeTop.battleHistory.rankingHistory.Length);

					var count = System.Math.Min(this.NUM_CELLS, SimParamManager.jsonCompeTop.battleHistory.battleHistory.Length);
					for (int index = 0; index < count; ++index) {
						SimUICompeCellRecord cell = DRAROTEC.SysUIPanelManager.Instantiate2d (this.panelId, DRAROTEC.SysUIAnchorType.CenterScale, this.requests_ [(int)ResourceType.Cell].prefab ).GetComponent<SimUICompeCellRecord> ();
						rScrollView_.AddCell (cell);
						rCells_.Add (cell);
						// The cell receives the whole array plus its index; cell number and list
						// index are equal at build time.
						rCells_ [index].Setup (SimParamManager.jsonCompeTop.battleHistory.battleHistory, index, index);
					}

					count = System.Math.Min(this.NUM_CELLS, SimParamManager.jsonCompeTop.battleHistory.rankingHistory.Length);
					for (int index = 0; index < count; ++index) {
						SimUITournamentCellRecord cell = DRAROTEC.SysUIPanelManager.Instantiate2d (this.panelId, DRAROTEC.SysUIAnchorType.CenterScale, this.requests_ [(int)ResourceType.TournamentCell].prefab ).GetComponent<SimUITournamentCellRecord> ();
						tScrollView_.AddCell (cell);
						tCells_.Add (cell);
						tCells_ [index].Setup (SimParamManager.jsonCompeTop.battleHistory.rankingHistory, index, index);
					}
					phase++;
					break;
				case 2:
					// Anchoring happens one pass after the views are filled and one pass before
					// their positions are reset.
					rScrollView_.SetAnchor (DRAROTEC.SysUIPanelManager.GetPanel (panelId).transform, SimUIScrollView.AnchorType.CompeRecord);
					tScrollView_.SetAnchor (DRAROTEC.SysUIPanelManager.GetPanel (panelId).transform, SimUIScrollView.AnchorType.CompeRecord);
					phase++;
					break;
				case 3:
					rScrollView_.ResetPosition (true);
					tScrollView_.ResetPosition (true);
					this.tScrollView_.gameObject.SetActive (false);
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
		/// Each block checks for null and clears its field afterwards, so running this from
		/// OnDestroy after cmdRelease repeats only the list clears.
		/// </summary>
		protected void release_()
		{
			rCells_.Clear();
			tCells_.Clear();
			if (goScrollView_ != null) {
				UnityEngine.Object.Destroy(goScrollView_);
				goScrollView_ = null;
				// rScrollView_ is a component of goScrollView_ and is dropped together with it.
				rScrollView_ = null;
			}
			if (tScrollView_ != null) {
				UnityEngine.Object.Destroy(tScrollView_.gameObject);
				tScrollView_ = null;
			}

			// Assets are unloaded only once, because requests_ is set to null after the loop.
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
