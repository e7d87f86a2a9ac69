/*
 * Builds the region quest list panel over several frames, with cmdCreate polled while phase rises.
 * Phase 0 starts asynchronous loads for a scroll view prefab, a quest cell prefab and an info
 * button prefab. Phase 1 waits until every request reports done, then instantiates the prefabs and
 * fills at most five cells. Phase 2 resets the scroll position and calls Done. The owning window
 * reads the cells and the info button to attach its handlers after creation. release_ destroys the
 * instances and unloads the requests; cmdRelease and OnDestroy both call it, and its null checks
 * make a second call harmless.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;


namespace Simulation
{
	public class SimRegionQuestView : SimPanelView
	{
		#region members
		/// <summary>
		/// These values index both requests_ and ResourceNames, and Num is the count, so the paths
		/// must stay in the same order as the entries above Num.
		/// </summary>
		private enum ResourceType
		{
			ScrollView,
			HasLock,
			ButtonInfo,
			Num,
		};

		private SimJsonRegionQuestList	jsonData_;
		private GameObject				goScrollView_;
		private SimUIScrollView			scrollView_;
		private SimUIButton				buttonInfo_;
		private SysResourceRequest[]	requests_;
		private SimUIEventQuestKey		key_;

		private List<SimUIEventQuestCell> cells_ = new List<SimUIEventQuestCell>();

		/// <summary>
		/// This is the most cells ever instantiated, while WrapCell receives the full quest count;
		/// for example, 12 quests still create only 5 cells.
		/// </summary>
		private int NUM_CELLS = 5;

		public List<SimUIEventQuestCell> cells { get { return cells_; } }

		public SimUIButton	buttonInfo { get { return buttonInfo_; } }
		#endregion


		#region methods
		private string[] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/EventQuest/SimEventQuestEvent.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/EventQuest/SimMenuSubEventInfo.prefab",
		};

		public override void cmdCreate()
		{
			switch(phase) {
			case 0:
				// args[0] must be a SimJsonRegionQuestList, or this cast throws.
				jsonData_ = (SimJsonRegionQuestList)args[0];

				requests_ = new SysResourceRequest[(int)ResourceType.Num];

				for(int i  = 0; i < (int)ResourceType.Num; i++) {
					requests_[i] = SysResourceLoader.Load(
						ResourceNames[i],
						SysResourceLoadType.Async
					);
				}

				phase++;

				break;

			case 1:
				for(int i = 0; i < (int)ResourceType.Num; i++) {
					// Returning without advancing phase makes the next poll repeat this case until
					// all three loads have finished.
					if(!requests_[i].isDone) {
						return;
					}
				}

				//スクロールビュー
				goScrollView_ = SysUIPanelManager.Instantiate2d(
					panelId,
					SysUIAnchorType.Center,
					requests_[(int)ResourceType.ScrollView].prefab
				);
				scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();
				scrollView_.SetAnchor(
					SysUIPanelManager.GetPanel(panelId).transform,
					SimUIScrollView.AnchorType.Normal
				);

				//各種ボタン
				buttonInfo_ = SysUIPanelManager.Instantiate2d(
					panelId,
					SysUIAnchorType.TopRight,
					requests_[(int)ResourceType.ButtonInfo].prefab
				).GetComponent<SimUIButton>();
				// The button is shown only when a URL exists, because the window's info handler
				// opens that URL.
				buttonInfo_.isDisplay = (!jsonData_.url.IsNullOrEmpty());

				//リスト表示
				var num = Math.Min(NUM_CELLS, jsonData_.questData.Length);

				// The full length is passed rather than num, so the list can span every entry; an
				// empty questData gives num 0 and no cells.
				scrollView_.WrapCell(true, jsonData_.questData.Length);

				for(int i = 0; i < num; i++) {
					//錠無し。が、錠無しと錠ありの差がないので錠無しだけ読んでる
					var prefab = requests_[(int)ResourceType.HasLock].prefab;
					var cell = SysUIPanelManager.Instantiate2d(
						panelId,
						SysUIAnchorType.Center,
						prefab
					).GetComponent<SimUICell>();

					scrollView_.AddCell(cell);

					var cell2 = cell.GetComponent<SimUIEventQuestCell>();
					// Cell i first shows quest i; the same array is kept for later WrapSetup
					// calls.
					cell2.Setup(jsonData_.questData, i, i);

					cells_.Add(cell2);
				}

				phase++;
				break;

			case 2:
				// This runs one poll after the cells were added, so the reset sees all of them.
				scrollView_.ResetPosition(true);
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
			if(goScrollView_ != null) {
				GameObject.Destroy(goScrollView_);
				goScrollView_ = null;
			}
			cells_.Clear();

			if(buttonInfo_ != null) {
				GameObject.Destroy(buttonInfo_.gameObject);
				buttonInfo_ = null;
			}

			// Assets are unloaded only after the instances built from them have been destroyed
			// above.
			if(requests_ != null) {
				for(int i = 0; i < (int)ResourceType.Num; i++) {
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
		}
		#endregion
	}
}
