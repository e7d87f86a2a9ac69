/*
 * Loads the gear strength dialog prefab asynchronously and instantiates it as a centered dialog
 * panel, exposing its dialog component through strengthDialog. cmdCreate is called repeatedly:
 * phase 0 issues all loads, and phase 1 waits until each request is done, then creates the dialog
 * and calls Done. Both cmdRelease and OnDestroy call release_, which destroys the dialog object
 * once and clears the reference.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimRandomStrengthView : SimPanelView
	{
		/*******************************************************************
			const
		*******************************************************************/
		private enum ResourceType : int
		{
			SimGearStrengthWindow,

			Num,
		}

		/// <summary>
		/// Paths are read by ResourceType index, so their order must match the enum members before
		/// Num.
		/// </summary>
		private string[] ResourceNames =
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimGearStrengthWindow.prefab"
		};

		/*******************************************************************
			field
		*******************************************************************/
		private SysResourceRequest[] requests_;

		private SimUIStrengthDialog strengthDialog_;
		/*******************************************************************
			property
		*******************************************************************/
        public SimUIStrengthDialog strengthDialog{
			get{
				return strengthDialog_;
			}
		}

		/*******************************************************************
			method
		*******************************************************************/
		public override void cmdCreate()
		{
			switch(phase)
			{
				case 0:
					requests_ = new SysResourceRequest[(int)ResourceType.Num];
					for(int i = 0; i < (int)ResourceType.Num; i++){
						requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
					}
					++phase;
					break;
				case 1:
					for(int i = 0; i < (int)ResourceType.Num; i++){
						// An unfinished request makes the method return without changing phase, so
						// the wait repeats on the next call.
						if(!requests_[i].isDone){
							return;
						}
					}
					strengthDialog_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.SimGearStrengthWindow].prefab).GetComponent<SimUIStrengthDialog>();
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
			// Clearing the field after Destroy lets cmdRelease and OnDestroy both call this
			// without destroying twice.
			if (strengthDialog_ != null) 
			{
				Destroy(strengthDialog_.gameObject);
				strengthDialog_ = null;
			}
		}
	}
}
