/*
 * Loads the item-get window prefab asynchronously, instantiates it on the dialog panel, and opens
 * and closes it with an animation through phased commands. cmdCreate must finish first, because
 * cmdShow and cmdHide use the window it stores. release_ destroys that window and is reached from
 * both cmdRelease and OnDestroy. Each command method is entered again with a higher phase, and it
 * returns early while it waits on loading or animation.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimItemGetDialogView : SimPanelView
	{
		private enum ResourceType
		{
			ItemGetWindow,
			/// <summary>
			/// Num stays last so its value counts the resources; it sizes requests_ and both loops,
			/// so each entry needs a path at the same index in ResourceNames.
			/// </summary>
			Num
		}

		/// <summary>
		/// Count signs passed as the dialog's item count; the numbers are not known from the code.
		/// </summary>
		public enum Sign
		{
			OrbStreng,
		}

		private DRAROTEC.SysResourceRequest[]	requests_ = null;

		private SimUIItemGetWindow	  itemGetWindow_ = null;

		private string[] ResourceNames = 
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Delivery/SimItemGetWindow.prefab",
		};

		public SimItemGetDialogView() : base()
		{
		}

		/// <summary>
		/// Gets the UIのデータ.
		/// </summary>
		public SimUIItemGetWindow itemGetWindow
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
					// A request that is still loading ends this run without Done, so phase 1 runs
					// again until every load is done.
					if ( !requests_[i].isDone ) {
						return;
					}
				}
				
				// サイズを合わせるために親を指定しないで生成.
				GameObject objItemGetWindow = SysUIPanelManager.Instantiate2d( SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.ItemGetWindow].prefab );
				itemGetWindow_ = objItemGetWindow.GetComponent<SimUIItemGetWindow>();
				
				Done();
				break;
			}

		}

		public override void cmdShow ()
		{
			switch ( phase ) {
			case 0:
				// Any routine other than Show is handed to the base panel behaviour, and this
				// command ends at once.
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
			// The field is nulled after the window is destroyed, so a second call, such as
			// OnDestroy after cmdRelease, does nothing.
			if ( null != itemGetWindow_ ) {
				itemGetWindow_.releaseData_();
				GameObject.Destroy( itemGetWindow_.gameObject );
				itemGetWindow_ = null;
			}
		}
		#endregion
	}
}
