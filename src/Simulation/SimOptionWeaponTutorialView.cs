/*
 * Panel view that asynchronously loads the weapon tutorial prefab, instantiates it into its panel,
 * and exposes the SimOptionWeaponTutorial component found in its children. release_ destroys the
 * instance and clears both references, and is used by cmdRelease and OnDestroy.
 */
namespace Simulation{
	using DRAROTEC;
	using UnityEngine;

    public class SimOptionWeaponTutorialView : SimPanelView {

		GameObject goOptionWeaponTutorial_;

		SimOptionWeaponTutorial weaponTutorial_;

		SysResourceRequest request_;
		public SimOptionWeaponTutorial weaponTutorial {
			get{
				return weaponTutorial_;
			}
		}

		public void Setup()
		{
			
		}

		public override void cmdCreate()
		{
			// Phase 0 starts loading the prefab, phase 1 waits for it; phase 2 reports completion.
			switch(phase){
			case 0:
				request_ = SysResourceLoader.Load("Assets/Sim Assets/Interfaces/Prefabs/Option/SimOptionWeaponTutorial.prefab", SysResourceLoadType.Async);
				// Continues straight into the phase 1 check in the same step the load starts.
				goto case 1;
			case 1:
				phase = 1;
				// Returns with phase 1 kept, so later steps recheck until the load is done.
				if (!request_.isDone) {
					return;
				}
				goOptionWeaponTutorial_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, request_.prefab);
				// Searched among children, so the component may sit below the prefab root.
				weaponTutorial_ = goOptionWeaponTutorial_.GetComponentInChildren<SimOptionWeaponTutorial>();
				phase ++;
				break;

			case 2:
				Done();
				break;
			}
		}

		public override void cmdShow()
		{
			SelfCommand(base.cmdShow, args);
			Done();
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
			if (goOptionWeaponTutorial_ != null) {
				Object.Destroy(goOptionWeaponTutorial_);
				goOptionWeaponTutorial_ = null;
			}
			// Cleared unconditionally, because the component lived on the destroyed instance.
			weaponTutorial_ = null;
		}
	}
}
