/*
 * Builds the GvG result history list: a scroll view, a summary header fed from
 * SimParamManager.jsonGvgRecord, and one cell for each record in that data. cmdCreate loads three
 * prefabs in phase 0. Once every load finishes it instantiates the scroll view and the header,
 * then fills the cells in phase 2 through cmdScrollView, so jsonGvgRecord must be set before phase
 * 1. The owning window reads cellList to hook the cell buttons, and each cell's buttonNo equals
 * the index of its record.
 */
using UnityEngine;
using DRAROTEC;
using System.Collections.Generic;

namespace Simulation
{
	public class SimGvgResultLogView : SimPanelView
	{
		private enum ResourceType
		{
			ScrollView,
			SimGVGResultLog,
			SimGVGResultLogCell,
			Num
		}

		/// <summary>
		/// Order must match ResourceType: scroll view, then header, then cell.
		/// </summary>
		private string[] ResourceNames = new string[]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/ResultLog/SimGVGResultLog.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/ResultLog/SimGVGResultLogCell.prefab",
		};

        private SysResourceRequest[] requests_;
		private List<SimUIGvgResultLogCell> cellList_ = new List<SimUIGvgResultLogCell>();
		public List<SimUIGvgResultLogCell> cellList { get{return cellList_;}}

        private GameObject goResultLog_;
        private SimUIGvgResultLog resultLog_;
        public SimUIGvgResultLog resultLog { get { return resultLog_; } }

		private GameObject goScrollView_;
		private SimUIScrollView scrollView_;

		private SimJsonGvGRecord jsonGvgRecord_;

		public override void cmdCreate()
		{
			switch(phase)
			{
				case 0:
				{
					requests_ = new SysResourceRequest[(int)ResourceType.Num];
					for (int i = 0; i < (int)ResourceType.Num; ++i)
					{
						requests_[i] = SysResourceLoader.Load(ResourceNames[i]);
					}
				}
				phase++;
				break;

				case 1:
				{
					for (int i = 0; i < (int)ResourceType.Num; ++i)
					{
						if (!requests_[i].isDone)
						{
							return;
						}
					}

					goScrollView_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center,
					                                                requests_[(int)ResourceType.ScrollView].prefab);
					scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();
					scrollView_.overrideBounds = true;

					goResultLog_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top,
					                                               requests_[(int)ResourceType.SimGVGResultLog].prefab);

					resultLog_ = goResultLog_.GetComponent<SimUIGvgResultLog>();
					resultLog_.Setup( SimParamManager.jsonGvgRecord );
				}
				phase++;
				break;

				case 2:
				{
					cmdScrollView();
					phase++;
				}
				break;

				case 3:
				{
					// 終了
					Done();
				}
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
			if (requests_ != null)
			{
				for(int i = 0; i < (int)ResourceType.Num; i++)
				{
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
			
			if (goResultLog_ != null)
			{
				Destroy(goResultLog_);
				resultLog_ = null;
			}

			// After release cellList_ is null, so cmdScrollView must not be called on this view
			// again.
			if(cellList_ != null)
			{
				cellList_.Clear();
				cellList_ = null;
			}

			if(goScrollView_ != null)
			{
				Destroy(goScrollView_);
				scrollView_ = null;
				goScrollView_ = null;
			}
		}


		public void cmdScrollView()
		{
			// Clears the existing cells first, so a repeat call rebuilds the list instead of
			// appending to it.
			scrollView_.ClearCells();
			cellList_.Clear();

			int n = 0;
			foreach(SimJsonGvGRecordData p in SimParamManager.jsonGvgRecord.record)
			{
				cellList_.Add(requests_[(int)ResourceType.SimGVGResultLogCell].prefab.InstantiateAsChild(scrollView_.scrollView.transform).GetComponent<SimUIGvgResultLogCell>());
				cellList_[n].Setup(p);
				// n is the record's position, so a press that reports buttonNo n maps back to
				// jsonGvgRecord.record[n]; the third record's cell, for example, gets 2.
				cellList_[n].button.buttonNo = n;
				SimUICell cell = cellList_[n].GetComponent<SimUICell>();
				
				scrollView_.AddCell(cell);

				n++;
			}

			// Position reset and anchoring run once, after all the cells have been added.
			scrollView_.ResetPosition();
			scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.GvgResultLog);
		}
	}
}
