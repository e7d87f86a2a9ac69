/*
 * Loads the URL invite prefab asynchronously, instantiates it into this panel once it is loaded,
 * and sets it up from the create reply passed as args[0]. The button properties forward to that
 * instance, so they can only be used after cmdCreate has finished. release_ destroys the instance
 * and unloads the asset requests on both explicit release and destruction.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// シミュレーション用パネルビュー：URLマルチルーム.
	/// </summary>
	public class SimURLMultiRoomCreateView : SimPanelView {
		/// <summary>
		/// Num counts the entries and sizes the request array and every loop; each value indexes
		/// ResourceNames, so the two must be kept in step.
		/// </summary>
		private enum ResourceType {
			MultiCreate = 0,
			Num
		};

		string[] ResourceNames = {
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestUrlInvite.prefab"
		};

		SysResourceRequest[] requests_;
		SimUIURLMultiCreate multiCreate_;

		/// <summary>
		/// ライン招待.
		/// </summary>
		public SimUIButton buttonLine{ get{ return multiCreate_.buttonLine; } }
		/// <summary>
		/// コピー.
		/// </summary>
		public SimUIButton buttonCopy{ get{ return multiCreate_.buttonCopy; } }

		/// <summary>
		/// ヘルプ.
		/// </summary>
		public SimUIButton buttonHelp{ get{ return multiCreate_.buttonHelp; } }

		public override void cmdCreate(){
			switch ( phase ) {
			case 0:
			{
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for (int i = 0; i < (int)ResourceType.Num; ++i) {
					requests_ [i] = SysResourceLoader.Load (ResourceNames [i], SysResourceLoadType.Async, false);
				}
				++phase;
				break;
			}
			case 1:
			{
				for (int i = 0; i < (int)ResourceType.Num; ++i) {
					// Returning without advancing leaves phase at 1, so loading is polled again
					// until every request is done.
					if (!requests_ [i].isDone) {
						return;
					}
				}

				multiCreate_ = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.CenterScale, requests_ [(int)ResourceType.MultiCreate].prefab).GetComponent<SimUIURLMultiCreate> ();
				multiCreate_.Setup((SimJsonURLMultiCreate)args[0]);
				Done(null);
				break;
			}
			}
		}

		/// <summary>
		/// コマンド：解放.
		/// </summary>
		public override void cmdRelease(){
			release_();
			Done(null);
		}

		/// <summary>
		/// 破棄.
		/// </summary>
		protected override void OnDestroy(){
			release_();
			base.OnDestroy ();
		}
		
		/// <summary>
		/// 解放.
		/// </summary>
		protected void release_(){
			// Each part is nulled after release, so a second call from OnDestroy after cmdRelease
			// does nothing.
			if (multiCreate_ != null) {
				Destroy( multiCreate_.gameObject );
				multiCreate_ = null;
			}

			if( requests_ != null ){
				for( int i = 0; i < (int)ResourceType.Num; ++i ){
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
		}
	}
}
