/*
 * Loads one window prefab asynchronously, places it as a centered dialog and hands it the deck
 * data given to the constructor, then removes it again on release or destruction. cmdCreate runs
 * over successive calls: phase 0 starts the loads, and phase 1 polls until every request is done
 * before it instantiates the dialog.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// NPC召喚画面のダイアログ
	/// </summary>
	public class SimDeckNpcActionDialogView : SimPanelView
	{
		private enum ResourceType
		{
			SimDeckNpcActionWindow,
			
			Num,
		};
		
		/// <summary>
		/// Indexed by ResourceType, so the order of entries must match that enum; Num sizes the
		/// request array.
		/// </summary>
		private string[] ResourceNames = new string[]{
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Other/SimDeckNpcActionWindow.prefab",
		};
		
		private SysResourceRequest[] requests_;
		
		private SimJsonDeckData deckData_;
		
		private SimUIDeckNpcActionDialog dialog_;
		
		public SimUIDeckNpcActionDialog dialog
		{
			get{ return dialog_; }
		}
		
		public SimDeckNpcActionDialogView( SimJsonDeckData deckData )
		{
			this.deckData_ = deckData;
			
		}
		

		public override void cmdCreate()
		{
			switch( phase ){
			case 0:
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for( int i = 0 ; i < (int)ResourceType.Num ; ++i ){
					requests_[ i ] = SysResourceLoader.Load( ResourceNames[ i ] , SysResourceLoadType.Async );
				}
				phase++;
				break;
			case 1:
				for( int i = 0 ; i < (int)ResourceType.Num ; ++i ){
					// Returning here keeps phase at 1, so the next cmdCreate call polls again.
					if( requests_[ i ].isDone == false ){
						return;
					}
				}
				
				dialog_ = SysUIPanelManager.Instantiate2d( SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[ (int)ResourceType.SimDeckNpcActionWindow ].prefab ).GetComponent<SimUIDeckNpcActionDialog>();
				dialog_.Setup( this.deckData_ );
				
				Done( null );
				break;
			}
		}
		
		public override void cmdRelease()
		{
			release_();
			
			Done( null );
		}
		
		
		protected override void OnDestroy()
		{
			release_();
			
			base.OnDestroy();
		}
		
		/// <summary>
		/// Shared by cmdRelease and OnDestroy; nulling dialog_ makes a second call do nothing.
		/// </summary>
		protected void release_()
		{
			if( dialog_ != null ){
				MonoBehaviour.Destroy( dialog_.gameObject );
				dialog_ = null;
			}
		}

	}
}
