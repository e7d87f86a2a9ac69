/*
 * Loads the contest quest-detail prefab, instantiates it in this view's panel and fills it from
 * the SimJsonContestTop passed as args[0]. cmdCreate finishes in two phases, and the second
 * repeats until the load is done. release_ destroys the instance and unloads the prefab, whether
 * the view is released or destroyed.
 */
using UnityEngine;

using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// コンテストのクエスト詳細のView
	/// </summary>
	public class SimContestQuestDetailView : SimPanelView {

		private enum ResourceType {
			Detail,
			Num,
		}
		private string[] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Contest/SimQuestDetailContest.prefab",
		};

		private SysResourceRequest[] requests_ = null;

		private SimUIContestQuestDetail questDetail_ = null;
		private SimJsonContestTop jsonData_;
		public SimUIContestQuestDetail questDetail { get { return questDetail_; } }

		public override void cmdCreate() {
			switch (phase) {
			case    0:
				jsonData_ = (SimJsonContestTop)args[0];
				requests_ = new SysResourceRequest [ (int)ResourceType.Num ];
				for (int i = 0 ; i < (int)ResourceType.Num ; ++i) {
					requests_[i] = SysResourceLoader.Load(ResourceNames[i]);
				}
				++phase;
				break;
			case    1:
				for( int i = 0; i < ( int )ResourceType.Num; ++i ){
					if( !requests_[ i ].isDone ){
						return;
					}
				}
				// Setup runs right after instantiation, so questDetail and its button already
				// exist when the window's cmdInput subscribes to buttonSolo.
				GameObject questObject = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale,
					requests_[(int)ResourceType.Detail].prefab);
				questDetail_ = questObject.GetComponent<SimUIContestQuestDetail>();
				questDetail_.Setup(jsonData_);
				Done();
				break;
			}
		}

		public override void cmdRelease() {
			release_();
			Done();
		}

		protected override void OnDestroy() {
			release_();
			base.OnDestroy();
		}

		protected void release_() {
			if( questDetail_ != null ){
				Destroy( questDetail_.gameObject );
				questDetail_ = null;
			}
			if( requests_ != null ){
				for( int i = 0; i< (int)ResourceType.Num; ++i ){
					requests_[ i ].UnloadAsset();
				}
				requests_ = null;
			}
		}
	}
}
