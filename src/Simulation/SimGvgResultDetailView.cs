/*
 * Loads the result-log window prefab and builds the dialog that shows one GvG record's detail log,
 * through a phased cmdCreate that the owning window steps through. Phase 0 starts the asynchronous
 * load. Phase 1 polls it and, once it is done, instantiates the prefab and passes recordLogData to
 * the dialog's Setup, so recordLogData must be assigned before phase 1 finishes. release_ runs
 * from both cmdRelease and OnDestroy; it unloads the requests, destroys the dialog and nulls
 * requests_, so a second call skips the unload.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimGvgResultDetailView : SimPanelView
	{
		private enum ResourceType
		{
			SimGVGResultLogWindow,
			Num
		}

		/// <summary>
		/// Indexed by ResourceType, so the entries must stay in the same order and count as the
		/// enum members before Num.
		/// </summary>
		private string[] ResourceNames = new string[]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/ResultLog/SimGVGResultLogWindow.prefab",
		};

		private SysResourceRequest[] requests_;
		private GameObject goResultLog_;
		private SimUIGvgResultLogDialog resultLog_;
		public SimUIGvgResultLogDialog resultLog {get{return resultLog_;}}
		private SimJsonGvGRecordLogData recordLogData_;
		public SimJsonGvGRecordLogData recordLogData { get { return recordLogData_; } set { recordLogData_ = value; } }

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
						// Returning without advancing phase makes the next call poll again, until
						// every request reports isDone.
						if (!requests_[i].isDone)
						{
							return;
						}
					}
					goResultLog_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale,
					                                               requests_[(int)ResourceType.SimGVGResultLogWindow].prefab);
					
					resultLog_ = goResultLog_.GetComponent<SimUIGvgResultLogDialog>();
					resultLog_.Setup( recordLogData_ );
				}
				phase++;
				break;

				case 2:
				{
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
		}
	}
}
