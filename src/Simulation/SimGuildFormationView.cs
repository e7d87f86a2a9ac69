/*
 * Owns the formation screen's UI: it loads its prefabs asynchronously, builds the role summary
 * panel and a scroll view with one cell per formation entry, and creates the two role-change
 * dialogs on demand. cmdCreate is a phased command that must finish loading before cmdUpdateCell,
 * ShowDialog1 or ShowDialog2 use the loaded prefabs. cmdUpdateCell can run again to rebuild every
 * cell after the formation changes. release_ tears everything down from either cmdRelease or
 * OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class SimGuildFormationView : SimPanelView
	{
		/// <summary>
		/// Each value indexes both requests_ and ResourceNames, so the enum order must match the
		/// order of the paths; Num is the count.
		/// </summary>
		enum ResourceType
		{
			ScrollView,
			Cell,
			Role,
			Dialog1,
			Dialog2,
			
			Num
		}
		
		
		public SimUIGuildMonsterRole[] roles {
			get { return roles_.roles; }
		}
		
		public List<SimUIGuildMonsterCell> cells {
			get { return cells_; }
		}
		
		/// <summary>
		/// Each call instantiates a new dialog from the loaded prefab on the dialog panel; the
		/// caller destroys its game object when done.
		/// </summary>
		public SimUIGuildMonsterRoleChangeDialog01 ShowDialog1 ()
		{
			var dialog = SysUIPanelManager.Instantiate2d (SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_ [(int)ResourceType.Dialog1].prefab).GetComponent<SimUIGuildMonsterRoleChangeDialog01> ();
			
			return dialog;
		}
		
		public SimUIGuildMonsterRoleChangeDialog02 ShowDialog2 ()
		{
			var dialog = SysUIPanelManager.Instantiate2d (SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_ [(int)ResourceType.Dialog2].prefab).GetComponent<SimUIGuildMonsterRoleChangeDialog02> ();
			
			return dialog;
		}
		
		public override void cmdCreate ()
		{
			// args holds the formation array first and the infos array second, and both are read
			// again on every phase call.
			SimJsonGvGFormationData[] formation = (SimJsonGvGFormationData[])args [0];
			SimGuildFormationInfo[] infos = (SimGuildFormationInfo[])args [1];
			
			switch (phase) {
			case 0:
				// Phase 0 starts an asynchronous load for every resource; phase 1 returns early on
				// each call until all of them report done.
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for (int i=0; i<(int)ResourceType.Num; i++) {
					requests_ [i] = SysResourceLoader.Load (ResourceNames [i], SysResourceLoadType.Async);
				}
				phase++;
				
				break;
			case 1:
				for (int i=0; i<(int)ResourceType.Num; i++) {
					if (!requests_ [i].isDone)
						return;
				}
				
				roles_ = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.Top, requests_ [(int)ResourceType.Role].prefab).GetComponent<SimUIGuildMonsterRoles> ();
				
				goScrollView_ = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.Center, requests_ [(int)ResourceType.ScrollView].prefab);
				var svpn = goScrollView_.GetComponent<SimUIScrollView> ();
				
				scrollView_ = svpn;
				scrollView_.SetAnchor (SysUIPanelManager.GetPanel (panelId).transform, SimUIScrollView.AnchorType.GuildFormation);
				scrollView_.cellPadding = 5.0f;
				
				// Cells are built by a separate command with the same arguments, so the same code
				// serves the first build and later refreshes.
				SelfCommand (cmdUpdateCell, formation, infos);
				
				phase++;
				break;
			case 2:
				Done ();
				
				break;
			}
		}
		
		public override void cmdRelease ()
		{
			release_ ();
			Done ();
		}
		
		protected override void OnDestroy ()
		{
			release_ ();
			base.OnDestroy ();
		}
		
		/// <summary>
		/// Each part is null-checked and then nulled, so calling this from both cmdRelease and
		/// OnDestroy releases each thing once.
		/// </summary>
		protected void release_ ()
		{
			if (goScrollView_ != null) {
				UnityEngine.Object.Destroy (goScrollView_);
				goScrollView_ = null;
				scrollView_ = null;
			}
			
			cells_ = null;
			
			if (roles_ != null) {
				UnityEngine.Object.Destroy (roles_.gameObject);
				roles_ = null;
			}
			
			// Assets are unloaded only after the instances built from them have been destroyed
			// above.
			if (requests_ != null) {
				for (int i=0; i<(int)ResourceType.Num; i++) {
					requests_ [i].UnloadAsset ();
				}
				requests_ = null;
			}
		}
		
		public void cmdUpdateCell ()
		{
			SimJsonGvGFormationData[] formation = (SimJsonGvGFormationData[])args [0];
			SimGuildFormationInfo[] infos = (SimGuildFormationInfo[])args [1];
			 
			// Roles and cells are rebuilt from scratch in formation order, so cell k matches
			// formation[k]; the window relies on this to map a button number back to its formation
			// entry.
			roles_.Setup (infos);
			
			cells_.Clear ();
			scrollView_.ClearCells (true);
			
			foreach (var d in formation) {
				SimUIGuildMonsterCell tmp = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.Center, requests_ [(int)ResourceType.Cell].prefab).GetComponent<SimUIGuildMonsterCell> ();
				scrollView_.AddCell (tmp);
				cells_.Add (tmp);
				
				tmp.Setup (d, infos);
			}
			scrollView_.ResetPosition (true);
			
			Done ();
		}
		
		private SysResourceRequest[] requests_;
		private GameObject goScrollView_;
		private SimUIScrollView scrollView_;
		private SimUIGuildMonsterRoles roles_;
		private string[] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/Formation/SimGuildMonsterCell.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/Formation/SimGuildMonsterRole.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/Formation/SimMonsterRoleChangeWindow01.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/Formation/SimMonsterRoleChangeWindow02.prefab"	
		};
		private List<SimUIGuildMonsterCell> cells_ = new List<SimUIGuildMonsterCell> ();
	}
}
