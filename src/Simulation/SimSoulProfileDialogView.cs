/*
 * Loads the soul detail prefab asynchronously and instantiates it as a centered 2D panel on this
 * view's panelId, exposing the SimUISoulProfile component. It uses the same two-phase cmdCreate as
 * the delivery view: request in phase 0, poll and instantiate in phase 1. release_ is shared by
 * cmdRelease and OnDestroy and clears the reference, so destroying twice is avoided.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSoulProfileDialogView : SimPanelView
	{
		private enum ResourceType
		{
			Profile = 0,
			Num
		}

		private DRAROTEC.SysResourceRequest[] requests_;
		private SimUISoulProfile   profileWindow_;
		/// <summary>
		/// The array is sized by Num, so the initializer must hold exactly Num paths or the code
		/// will not compile.
		/// </summary>
		private string[] ResourceNames = new string[(int)ResourceType.Num]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Soul/SimEquipSoulDetail.prefab"
		};
		
		public SimUISoulProfile profileWindow
		{
			get { return profileWindow_; }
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
					if (requests_[i].isDone == false){
						return;
					}
				}
				//GameObjectの生成
				profileWindow_ = DRAROTEC.SysUIPanelManager.Instantiate2d(
					panelId,
					DRAROTEC.SysUIAnchorType.Center,
					requests_[(int)ResourceType.Profile].prefab
				).GetComponent<SimUISoulProfile>();
				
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
			if (profileWindow_ != null){
                UnityEngine.GameObject.Destroy(profileWindow_.gameObject);
				profileWindow_ = null;
			}
		}
	}
}
