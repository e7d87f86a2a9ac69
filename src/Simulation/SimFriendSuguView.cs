/*
 * Loads three friend UI prefabs asynchronously and instantiates a quick-friend tap dialog, a
 * loading overlay and a title bar. cmdCreate starts every load in phase 0 and waits in phase 1
 * until all are done before instantiating anything. release_ destroys the instances and unloads
 * the assets, and it runs from both cmdRelease and OnDestroy.
 */
using DRAROTEC;
using UnityEngine;
namespace Simulation 
{
	public class SimFriendSuguView : SimPanelView 
	{
		/// <summary>
		/// Member names double as prefab file names: SimFriendLoading loads
		/// .../Friend/SimFriendLoading.prefab, so renaming a member changes the path that is
		/// loaded. Num sizes the request array.
		/// </summary>
		private enum ResourceType
		{
			SimFriendSuguTap = 0,
			SimFriendLoading,
			SimFriendTitle,

			Num
		}
		private DRAROTEC.SysResourceRequest[]	requests_;

		private SimUIFriendSuguTap	dialog_;
		private SimUIFriendLoading	loading_;
		private SimUIFriendTitle	title_;


		public SimUIFriendSuguTap	dialog	{ get{ return dialog_; } }
		public SimUIFriendLoading	loading	{ get{ return loading_; } }
		public SimUIFriendTitle		title	{ get{ return title_; } }

		/// <summary>
		/// Valid only after cmdCreate has created loading_.
		/// </summary>
		public bool					showLoading	{ set { loading_.gameObject.SetActive(value); } }

		public override void cmdCreate()
		{
			switch( phase )
			{
			case 0:
				requests_	= new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
				for( int i = 0; i < (int)ResourceType.Num; ++i )
				{
					requests_[i]	= DRAROTEC.SysResourceLoader.Load( "Assets/Sim Assets/Interfaces/Prefabs/Friend/" + ((ResourceType)i).ToString() + ".prefab", SysResourceLoadType.Async, false );
				}
				phase++;
				break;
			case 1:
				for( int i = 0; i < (int)ResourceType.Num; ++i )
				{
					if( !requests_[i].isDone ){ return; }
				}
				dialog_	= DRAROTEC.SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.SimFriendSuguTap].prefab ).GetComponent<SimUIFriendSuguTap>();
				// The loading overlay and the title go to the Dialog panel and the tap dialog to
				// this view's own panel; both overlays start hidden.
				loading_	= DRAROTEC.SysUIPanelManager.Instantiate2d( SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.SimFriendLoading].prefab ).GetComponent<SimUIFriendLoading>();
				loading_.gameObject.SetActive( false );
				title_	= DRAROTEC.SysUIPanelManager.Instantiate2d( SysUIPanelId.Dialog, SysUIAnchorType.TopLeft, requests_[(int)ResourceType.SimFriendTitle].prefab ).GetComponent<SimUIFriendTitle>();
				title_.gameObject.SetActive( false );
				title_.transform.SetLocalPosition( -60f, 0f, 0f );
				Done();
				break;
			default: break;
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
			// Each field is set to null after it is destroyed, so a second call from OnDestroy
			// after cmdRelease does nothing.
			if( dialog_ != null )
			{
				GameObject.Destroy( dialog_.gameObject );
				dialog_		= null;
			}
			if( loading_ != null )
			{
				GameObject.Destroy( loading_.gameObject );
				loading_	= null;
			}
			if( title_ != null )
			{
				GameObject.Destroy( title_.gameObject );
				title_	= null;
			}
			if( requests_ != null )
			{
				for( int i = 0; i < (int)ResourceType.Num; ++i )
				{
					requests_[i].UnloadAsset();
				}
				requests_	= null;
			}
		}
	}
}
