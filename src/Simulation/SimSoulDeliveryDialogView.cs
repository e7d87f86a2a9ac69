/*
 * Loads the soul delivery window prefab asynchronously and instantiates it as a centered dialog
 * panel, exposing the resulting component to the owning window. cmdCreate is phased: phase 0
 * issues one async request per ResourceType entry, and phase 1 returns until every request is
 * done, then instantiates and calls Done. cmdRelease and OnDestroy share release_, which destroys
 * the instantiated object and clears the reference, so a second call does nothing.
 */
using UnityEngine;

using DRAROTEC;

namespace Simulation
{
	public class SimSoulDeliveryDialogView : SimPanelView
	{
		private enum ResourceType
		{
			DeliveryWindow = 0,
			Num
		}
		
		private DRAROTEC.SysResourceRequest[] requests_;
		private SimUISoulDeliveryWindow deliveryWindow_;

		/// <summary>
		/// Indexed by ResourceType, so the order must match the enum and there must be at least Num
		/// entries.
		/// </summary>
		private string[] ResourceNames =
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Soul/SimSoulDeliveryWindow.prefab"
		};

		public SimUISoulDeliveryWindow deliveryWindow
		{
			get { return deliveryWindow_; }
		}
		
		public override void cmdCreate()
		{
			switch (phase){
				//リソースのリクエスト
			case 0:
				requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
				for (int i = 0; i < (int)ResourceType.Num; i++){
					requests_[i] = DRAROTEC.SysResourceLoader.Load(ResourceNames[i], DRAROTEC.SysResourceLoadType.Async, false);
				}
				phase++;
				break;
				//リソースのロード待ち
			case 1:
				for (int i = 0; i < (int)ResourceType.Num; i++){
					// Returning leaves phase at 1, so the next call polls the requests again.
					if (requests_[i].isDone == false){
						return;
					}
				}
				//GameObjectの生成
				deliveryWindow_ = DRAROTEC.SysUIPanelManager.Instantiate2d(
					DRAROTEC.SysUIPanelId.Dialog,
					DRAROTEC.SysUIAnchorType.Center,
					requests_[(int)ResourceType.DeliveryWindow].prefab
				).GetComponent<SimUISoulDeliveryWindow>();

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
			if (deliveryWindow_ != null){
                UnityEngine.GameObject.Destroy(deliveryWindow_.gameObject);
				deliveryWindow_ = null;
			}
		}
	}
}
