/*
 * Panel view that asynchronously loads the sound option prefab, instantiates it into its panel,
 * and exposes the SimOptionSound component on the new object. The window reaches that component
 * through optionSound, so it is available only after cmdCreate has finished.
 */
namespace Simulation {
	using DRAROTEC;
	using UnityEngine;


	public class SimOptionSoundView : SimPanelView {

		SysResourceRequest[] requests_;

		GameObject SoundOptionParts;

		SimOptionSound optionSound_;
		public SimOptionSound optionSound{
			get{
				return optionSound_;
			}
		}

		/// <summary>
		/// Phase 0 starts loading the prefab, phase 1 waits for it, phase 2 reports completion.
		/// </summary>
		public override void cmdCreate()
		{
			switch(phase){
			
			case 0:
				requests_ = new SysResourceRequest[] { SysResourceLoader.Load("Assets/Sim Assets/Interfaces/Prefabs/Option/SimOptionSound.prefab", SysResourceLoadType.Async) };
				// Falls into phase 1 so the load is checked in the same step it starts.
				goto case 1;

			case 1:
				phase = 1;
				// Stays in phase 1 until the request reports done.
				if (!requests_[0].isDone) {
					return;
				}
				SoundOptionParts = SysUIPanelManager.Instantiate2d(panelId,SysUIAnchorType.CenterScale,requests_[0].prefab);
				// Uses GetComponent on the root object, so the component must sit on the prefab's
				// root rather than a child.
				optionSound_ = SoundOptionParts.GetComponent<SimOptionSound>();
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
			if (SoundOptionParts != null) {
				Object.Destroy(SoundOptionParts);
				SoundOptionParts = null;
			}
        }
    }

}
