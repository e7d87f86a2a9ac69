/*
 * Loads the multi-item get window prefab asynchronously, instantiates it on the dialog panel, and
 * opens and closes it with an animation through phased commands. It follows the same flow as the
 * single-item view but holds a SimUIMultiItemGetWindow. cmdCreate must finish first, as cmdShow
 * and cmdHide use the window it stores. release_ destroys that window from either cmdRelease or
 * OnDestroy.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimMultiItemGetDialogView : SimPanelView
	{
		private enum ResourceType
		{
			ItemGetWindow,
			/// <summary>
			/// Num is last and counts the resources; it sizes requests_ and both loops, so each
			/// entry needs a ResourceNames path at the same index.
			/// </summary>
			Num
		}
		
		private DRAROTEC.SysResourceRequest[]	requests_ = null;
		
		private SimUIMultiItemGetWindow	  itemGetWindow_ = null;
		
		private string[] ResourceNames = 
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Delivery/SimMultiItemGetWindow.prefab",
		};
		
		public SimMultiItemGetDialogView() : base(){}
		
		/// <summary>
		/// Gets the UIのデータ.
		/// </summary>
		public SimUIMultiItemGetWindow itemGetWindow
		{
			get { return itemGetWindow_; }
		}
		
		#region implemented abstract members of SysCommandExecuter
		
		public override void cmdCreate ()
		{
			switch ( phase ) {
			case 0:
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				
				for ( int i = 0; i < (int)ResourceType.Num; ++i ) {
					requests_[i] = SysResourceLoader.Load( ResourceNames[i], SysResourceLoadType.Async, false );
				}
				
				phase++;
				break;
			case 1:
				for ( int i = 0; i < (int)ResourceType.Num; ++i ) {	
					// A load still in progress returns without Done, so this phase repeats until
					// all requests are done.
					if ( !requests_[i].isDone ) {
						return;
					}
				}
				
				// サイズを合わせるために親を指定しないで生成.
				GameObject objItemGetWindow = SysUIPanelManager.Instantiate2d( SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.ItemGetWindow].prefab );
				itemGetWindow_ = objItemGetWindow.GetComponent<SimUIMultiItemGetWindow>();
				
				Done();
				break;
			}
			
		}
		
		public override void cmdShow ()
		{
			switch ( phase ) {
			case 0:
				// Routines other than Show are passed to the base cmdShow and this command
				// finishes right away; Show waits in phase 1 until the window animation stops.
				if ( (int)args[0] != (int)DRAROTEC.SysUIPanelShowRoutine.Show ) {
					SelfCommand( base.cmdShow, args);
					Done();
					return;
				}
				
				ShowPanel();
				itemGetWindow_.gameObject.SetActive( true );
				
				itemGetWindow_.anime.PlayForward( "common_window_01" );
				
				phase++;
				break;
			case 1:
				if ( itemGetWindow_.anime.IsAnimating( "common_window_01" ) ) {
					return;
				}				
				Done();
				break;
			}
		}
		
		public override void cmdHide ()
		{
			
			switch ( phase ) {
			case 0:
				if ( (int)args[0] != (int)DRAROTEC.SysUIPanelShowRoutine.Hide ) {
					SelfCommand( base.cmdHide, args );
					Done();
					return;
				}
				itemGetWindow_.anime.PlayReverse( "common_window_01" );
				phase++;
				break;
			case 1:
				if ( itemGetWindow_.anime.IsAnimating( "common_window_01" ) ) {
					return;
				}
				
				Done();
				break;
			}
			
		}
		
		public override void cmdRelease ()
		{
			release_();
			
			Done();
		}
		
		protected override void OnDestroy ()
		{
			release_();
			
			base.OnDestroy();	
		}
		
		protected void release_()
		{
			// The field is nulled after the window is destroyed, so whichever of cmdRelease and
			// OnDestroy runs second does nothing.
			if ( null != itemGetWindow_ ) {
				itemGetWindow_.releaseData_();
				GameObject.Destroy( itemGetWindow_.gameObject );
				itemGetWindow_ = null;
			}
		}
		#endregion
	}
}
