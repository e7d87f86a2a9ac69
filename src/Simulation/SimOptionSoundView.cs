namespace Simulation {
	using DRAROTEC;
	using UnityEngine;


	/// <summary>
	/// Panel holding the sound options prefab.
	/// </summary>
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
		/// Phase 0 loads the prefab, phase 1 reports completion.
		/// </summary>
		public override void cmdCreate()
		{
			switch(phase){
			
			case 0:
				SoundOptionParts = SysUIPanelManager.Instantiate2d(panelId,SysUIAnchorType.CenterScale,SysResourceLoader.Load("Assets/Sim Assets/Interfaces/Prefabs/Option/SimOptionSound.prefab", SysResourceLoadType.Async).prefab);
				// The component must be on the prefab's root object, not a child.
				optionSound_ = SoundOptionParts.GetComponent<SimOptionSound>();
				phase ++;
				break;

            
			case 1:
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

		/// <summary>
		/// Only the root object is destroyed; optionSound_ keeps pointing to it afterwards.
		/// </summary>
		protected void release_()
		{
			if (SoundOptionParts != null) {
				Object.Destroy(SoundOptionParts);
				SoundOptionParts = null;
			}
        }
    }

}
