/*
 * Panel view for the profile screen. It loads a front and a back prefab asynchronously,
 * instantiates both into its panel, and finds the profile front component and the hunter model
 * among their children. Setup relies on those references, so it is meant to run after cmdCreate
 * has completed. release_ destroys the instantiated objects and is called from both cmdRelease and
 * OnDestroy; each field is nulled after destruction, so a second call finds nothing left to
 * destroy.
 */
namespace Simulation {
    using DRAROTEC;
    using UnityEngine;

    public class SimOptionProfileView : SimPanelView {
        GameObject goProfileOptionParts_;

        GameObject goProfileOptionPartsBack_;

        GameObject goHunterModel_;

		public SimOptionProfileFront profileFront_;

		SimUIHunterModel hunterModel_;

		SysResourceRequest[] requests_;

		/// <summary>
		/// Convenience overload that takes the profile record out of the request's jsonResult.
		/// </summary>
		public void Setup(SimSeqHttpRequestProfile playerData, SimJsonHunterData hunterData)
        {
			Setup(playerData.jsonResult, hunterData);
		}

		public void Setup(SimJsonProfile profile, SimJsonHunterData hunterData)
		{
			profileFront_.Setup(profile);
			// The model's culling layer is set to the layer name for index 0 before the model is
			// set up with the hunter data.
			hunterModel_.layerName = SimHunterUtil.GetCullingLayerName(0);
			hunterModel_.Setup(hunterData, null, false, null);
        }
        
		public override void cmdCreate() {
			// Phase 0 starts loading, phase 1 waits for both loads; phase 2 reports completion on the next step.
			switch(phase){
				case 0:
					requests_ = new SysResourceRequest[] {
						SysResourceLoader.Load("Assets/Sim Assets/Interfaces/Prefabs/Option/SimOptionProfileFront.prefab", SysResourceLoadType.Async),
						SysResourceLoader.Load("Assets/Sim Assets/Interfaces/Prefabs/Option/SimOptionProfileBack.prefab", SysResourceLoadType.Async),
					};
					// Falls into phase 1 so readiness is checked in the same step that starts the
					// loads.
					goto case 1;
				case 1:
					phase = 1;
					// Returns with phase left at 1, so later steps re-enter here until both loads
					// report done.
					if (!requests_[0].isDone || !requests_[1].isDone) {
						return;
					}
					// Instantiates the front prefab, then looks up its profile component among its
					// children.
					goProfileOptionParts_ = SysUIPanelManager.Instantiate2d(panelId,SysUIAnchorType.CenterScale,requests_[0].prefab);
					profileFront_ = goProfileOptionParts_.GetComponentInChildren<SimOptionProfileFront>();
					goProfileOptionPartsBack_ = SysUIPanelManager.Instantiate2d(panelId,SysUIAnchorType.CenterScale,requests_[1].prefab);
					hunterModel_ = goProfileOptionPartsBack_.GetComponentInChildren<SimUIHunterModel>();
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

			if (goProfileOptionParts_ != null) {
				Object.Destroy(goProfileOptionParts_);
				goProfileOptionParts_ = null;
			}
			if (goProfileOptionPartsBack_ != null) {
				Object.Destroy(goProfileOptionPartsBack_);
				goProfileOptionPartsBack_ = null;
			}
			if (goHunterModel_ != null) {
                Object.Destroy(goHunterModel_);
				goHunterModel_ = null;
			}

			// These components sit inside the instantiated prefabs; their own game objects are
			// destroyed too, and the references are cleared.
			if (profileFront_ != null) {
				Object.Destroy(profileFront_.gameObject);
				profileFront_ = null;
			}

			if (hunterModel_ != null) {
				Object.Destroy(hunterModel_.gameObject);
				hunterModel_ = null;
			}
        }
    }
}
