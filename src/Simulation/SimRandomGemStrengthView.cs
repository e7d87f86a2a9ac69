/*
 * Loads the gem strength dialog prefab asynchronously and places it as a centered dialog panel,
 * exposing the dialog component to its owning window. cmdCreate is polled repeatedly and moves
 * through phase: phase 0 starts every load, and phase 1 returns early until all requests are done,
 * then instantiates the dialog and calls Done. cmdRelease and OnDestroy both go through release_,
 * which destroys the dialog object and clears the field, so a second call does nothing.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimRandomGemStrengthView : SimPanelView
	{
		/*******************************************************************
			const
		*******************************************************************/
		private enum ResourceType : int
		{
			SimMoncoreStrengthWindow,

			Num,
		}

		/// <summary>
		/// Indexed by ResourceType, so entries must stay in the same order as the enum members
		/// before Num.
		/// </summary>
		private string[] ResourceNames =
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimMoncoreStrengthWindow.prefab"
		};

		/*******************************************************************
			field
		*******************************************************************/
		private SysResourceRequest[] requests_;

		private SimUIMoncoreStrengthDialog strengthDialog_;
		/*******************************************************************
			property
		*******************************************************************/
        public SimUIMoncoreStrengthDialog strengthDialog{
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
					// Sized by Num, so adding an enum member and a matching path is enough to load
					// another asset here.
					requests_ = new SysResourceRequest[(int)ResourceType.Num];
					for(int i = 0; i < (int)ResourceType.Num; i++){
						requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
					}
					++phase;
					break;
				case 1:
					for(int i = 0; i < (int)ResourceType.Num; i++){
						// Returning leaves phase at 1, so the next poll checks every request
						// again.
						if(!requests_[i].isDone){
							return;
						}
					}
					strengthDialog_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.SimMoncoreStrengthWindow].prefab).GetComponent<SimUIMoncoreStrengthDialog>();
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
			// The null check makes release_ idempotent, since it runs from both cmdRelease and
			// OnDestroy.
			if (strengthDialog_ != null) 
			{
				Destroy(strengthDialog_.gameObject);
				strengthDialog_ = null;
			}
		}
	}
}
