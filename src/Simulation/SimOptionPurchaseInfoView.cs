/*
 * Panel view that instantiates the purchase-info prefab and passes the user's paid and free gear
 * counts to its component. Setup uses optionInfo_, so it depends on cmdCreate having run first.
 */
namespace Simulation
{
	using DRAROTEC;
	using UnityEngine;

    public class SimOptionPurchaseInfoView : SimPanelView {

		GameObject goOptionPurchaseInfo_;
		SimOptionPurchaseInfo optionInfo_;

        public void Setup(SimJsonUserParam userParam)
		{
            optionInfo_.setPaidGear(userParam.rainbowGearPaid);
            optionInfo_.setFreeGear(userParam.rainbowGearFree);
		}

		public override void cmdCreate()
		{
			switch(phase){
			// Phases 0 and 1 share one branch: the prefab is loaded, instantiated and its
			// component found in the first step, and Done is reported on the next step.
			case 0:
			case 1:
				phase = 1;
				goOptionPurchaseInfo_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, SysResourceLoader.Load("Assets/Sim Assets/Interfaces/Prefabs/Option/SimOptionPurchaseInfo.prefab", SysResourceLoadType.Async).prefab);
				optionInfo_ = goOptionPurchaseInfo_.GetComponentInChildren<SimOptionPurchaseInfo>();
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
			if (goOptionPurchaseInfo_ != null) {
				Object.Destroy(goOptionPurchaseInfo_);
				goOptionPurchaseInfo_ = null;
			}
				// Cleared regardless of the check above, because the component belongs to the
				// destroyed instance.
				optionInfo_ = null;
		}
	}
}
