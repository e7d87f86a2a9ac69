/*
 * Loads the moncore number-select prefab and instantiates it as a centered 2D panel child,
 * exposing its SimUIMoncoreNumSelect through profileWindow. cmdCreate starts the load in phase 0
 * and instantiates the prefab in phase 1 once every request is done. cmdRelease and OnDestroy both
 * call release_, which destroys the instance and nulls the field, so repeated calls do nothing.
 */
using UnityEngine;
namespace Simulation {
	public class SimMoncoreProfileDialogView : SimPanelView {
		/// <summary>
		/// 読み込みリソースタイプ
		/// </summary>
		private enum ResourceType {
			Profile,

			Num,
		}

		private DRAROTEC.SysResourceRequest[] requests_;
		private SimUIMoncoreNumSelect profileWindow_;
		private string[] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Moncore/SimEquipMoncoreNumSelect.prefab",
		};


		public SimUIMoncoreNumSelect profileWindow {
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
						// Returning keeps phase at 1, so this wait repeats on the next call until
						// the load finishes.
						if (requests_[i].isDone == false) {
							return;
						}
					}
					//--
					// インスタンス化
					{
						profileWindow_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[0].prefab).GetComponent<SimUIMoncoreNumSelect>();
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
