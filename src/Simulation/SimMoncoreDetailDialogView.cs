/*
 * Loads the moncore detail prefab and instantiates it as a centered 2D panel child, exposing its
 * SimUIMoncoreProfile through profileWindow. cmdCreate runs over two phases. cmdRelease and
 * OnDestroy both go through release_, which destroys the instance and clears the reference, so a
 * second call does nothing.
 */
using UnityEngine;

namespace Simulation {
	public class SimMoncoreDetailDialogView : SimPanelView {
		/// <summary>
		/// 読み込みリソースタイプ
		/// </summary>
		private enum ResourceType {
			Profile,

			Num,
		}

		private DRAROTEC.SysResourceRequest[] requests_;
		private SimUIMoncoreProfile profileWindow_;
		private string[] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Moncore/SimEquipMoncoreDetail.prefab",
		};


		public SimUIMoncoreProfile profileWindow {
			get {
				return this.profileWindow_;
			}
		}

		/// <summary>
		/// リソースの作成処理
		/// </summary>
		public override void cmdCreate() {
			switch (phase) {
				case 0:
					//--
					// リソースのロード開始
					requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
					for (int i = 0; i < (int)ResourceType.Num; i++) {
						requests_[i] = DRAROTEC.SysResourceLoader.Load(ResourceNames[i]);
					}
					phase++;
					break;
				case 1:
					//--
					// すべてのリソースがロードされるのを待つ
					for (int i = 0; i < (int)ResourceType.Num; i++) {
						// Checked on each call in phase 1. Returning here leaves phase at 1, so
						// the check repeats until every request reports done.
						if (requests_[i].isDone == false) {
							return;
						}
					}
					//--
					// インスタンス化
					{
						// Index 0 is ResourceType.Profile, the only resource loaded.
						profileWindow_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[0].prefab).GetComponent<SimUIMoncoreProfile>();
					}
					//--
					// 終了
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
			if (profileWindow_ != null) {
				GameObject.Destroy(profileWindow_.gameObject);
				profileWindow_ = null;
			}
		}
	}
}
