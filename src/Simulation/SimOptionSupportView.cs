/*
 * Loads the option-support dialog prefab asynchronously, instantiates it as a centered 2D panel
 * and fills it with the current account id. cmdCreate is called repeatedly and advances through
 * phases: phase 0 starts one async load per ResourceType entry, and phase 1 returns early until
 * every request is done, then instantiates the dialog and signals completion. The dialog instance
 * is destroyed by release_, which both cmdRelease and OnDestroy call.
 */
using UnityEngine;

namespace Simulation {
	/// <summary>
	/// オプションのサポートビュー.
	/// </summary>
	public class SimOptionSupportView : SimPanelView {
		/// <summary>
		/// Values index both requests_ and ResourceNames, and Num is the array length, so a new
		/// resource needs an entry before Num and a path at the same index in ResourceNames.
		/// </summary>
		private enum ResourceType {
			Dialog = 0,
			Num,
		}

		private DRAROTEC.SysResourceRequest[] requests_ = null;

		private SimUIOptionSupport dialog_ = null;
		private string[] ResourceNames = new string[]{
			"Assets/Sim Assets/Interfaces/Prefabs/Option/SimOptionInquiry.prefab",
		};

		public SimOptionSupportView() {

		}

		//==============================================
		// Properties.
		//==============================================

		/// <summary>
		/// ダイアログを取得.
		/// </summary>
		public SimUIOptionSupport dialog {
			get { return this.dialog_; }
		}

		//==============================================
		// SimViewBase Overrided functions.
		//==============================================

		/// <summary>
		/// 生成.
		/// </summary>
		public override void cmdCreate() {
			switch(phase) {
				case 0:
					requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
					for(int i = 0; i < (int)ResourceType.Num; ++i) {
						requests_[i] = DRAROTEC.SysResourceLoader.Load(ResourceNames[i], DRAROTEC.SysResourceLoadType.Async, false);
					}

					++phase;
					break;

				case 1:
					for(int i = 0; i < (int)ResourceType.Num; ++i) {
						// Returning here leaves phase at 1, so the next call polls again and
						// nothing is instantiated until every load has finished.
						if(requests_[i].isDone == false) {
							return;
						}
					}

					dialog_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Dialog].prefab).GetComponent<SimUIOptionSupport>();
					dialog_.Setup(DRAROTEC.SysAccount.accountId);

					// 終了.
					Done(null);
					break;
			}
		}
		
		/// <summary>
		/// 解放.
		/// </summary>
		public override void cmdRelease() {
			release_();

			// 終了.
			Done(null);
		}

		//==============================================
		// Monobehaviour Overried functions.
		//==============================================

		/// <summary>
		/// 廃棄時の処理.
		/// </summary>
		protected override void OnDestroy() {
			release_();

			base.OnDestroy();
		}

		//==============================================
		// Other functions.
		//==============================================

		/// <summary>
		/// 解放.
		/// </summary>
		protected void release_() {
			// The null check and reset mean a second call, such as OnDestroy after cmdRelease,
			// does nothing.
			if(dialog_ != null) {
				GameObject.Destroy(dialog_.gameObject);
				dialog_ = null;
			}
		}
	}
}
