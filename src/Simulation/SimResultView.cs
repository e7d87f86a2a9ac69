/*
 * Loads the result-screen root, background and support cut-in prefabs asynchronously, instantiates
 * them on the main 2D panel and exposes the instances plus four icon and effect lists to callers.
 * cmdCreate is a phased routine that returns early while loads are pending, so it must be called
 * again until it reaches Done. cmdRelease and OnDestroy share one teardown.
 */
using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class SimResultView : SimPanelView
	{
		/// <summary>
		/// Each value indexes both requests_ and ResourceNames, so their orders must match; Num is
		/// the count, three.
		/// </summary>
		private enum ResourceType
		{
			ResultRoot = 0,
			ResultBg,
			CutIn,
			Num
		}
		
		public	SimResultView()
		{
		}

		public SimUIResultRoot resultRoot
		{
			get{ return resultRoot_; }
		}

		public SimUITextureLoader texLoader
		{
			get{ return texLoader_; }
		}

		public List<SimUICommonIcon> bonusIcons
		{
			get { return bonusIcons_; }
		}

		public List<SimUICommonIcon> rewardIcons
		{
			get { return rewardIcons_; }
		}

		public List<SimUIContinuationEff> bonusEffect
		{
			get{ return bonusEffect_; }
		}

		public List<SimUIContinuationEff> rewardEffect
		{
			get{ return rewardEffect_; }
		}

		public SimUISupportCutIn supportCutIn
		{
			get{ return supportCutIn_; }
		}

		/// <summary>
		/// Each call runs one step: phase 0 starts every load, phase 1 waits, phase 2 builds the
		/// objects and reports Done.
		/// </summary>
		public override void cmdCreate()
		{
			switch( phase )
			{
			case 0:
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for( int i=0 ; i<(int)ResourceType.Num ; ++i ) {
					requests_[i] = SysResourceLoader.Load( ResourceNames[i], SysResourceLoadType.Async, false );
				}
				phase++;
				break;
				
			case 1:
				foreach( var r in requests_ )
				{
					// Returning without advancing phase makes the next call check every request
					// again.
					if( ! r.isDone ) return;
				}
				phase++;
				break;
				
			case 2:
				resultRoot_ = SysUIPanelManager.Instantiate2d( SysUIPanelId.Main, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.ResultRoot].prefab ).GetComponent<SimUIResultRoot>();
				goResultBg_ = SysUIPanelManager.Instantiate2d( SysUIPanelId.Main, SysUIAnchorType.Center, requests_[(int)ResourceType.ResultBg].prefab );
				// The texture loader belongs to the background object, so release_ has no separate
				// destroy for it.
				texLoader_ = goResultBg_.GetComponent<SimUITextureLoader>();
				supportCutIn_ = SysUIPanelManager.Instantiate2d( SysUIPanelId.Main, SysUIAnchorType.Center, requests_[(int)ResourceType.CutIn].prefab ).GetComponent<SimUISupportCutIn>();
				// The cut-in is built hidden.
				supportCutIn_.gameObject.SetActive( false );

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
		/// Nulling each reference after destroying it lets a second call, such as OnDestroy after
		/// cmdRelease, skip objects already gone. The lists are only emptied; their elements are
		/// not destroyed here.
		/// </summary>
		protected void release_()
		{
			if( resultRoot_ != null )
			{
				GameObject.Destroy( resultRoot_.gameObject );
				resultRoot_ = null;
			}

			if( goResultBg_ != null )
			{
				GameObject.Destroy( goResultBg_ );
				goResultBg_ = null;
			}

			if( supportCutIn_ != null )
			{
				GameObject.Destroy( supportCutIn_.gameObject );
				supportCutIn_ = null;
			}

			bonusIcons.Clear();
			rewardIcons_.Clear();
			bonusEffect_.Clear();
			rewardEffect_.Clear();
		}
		
		private SysResourceRequest[] requests_;
		private SimUIResultRoot  		resultRoot_;
		private GameObject  				goResultBg_;
		private SimUITextureLoader		texLoader_;
		private SimUISupportCutIn		supportCutIn_;
		
		private List<SimUICommonIcon>			bonusIcons_ = new List<SimUICommonIcon>();
		private List<SimUICommonIcon>			rewardIcons_ = new List<SimUICommonIcon>();
		private List<SimUIContinuationEff>	bonusEffect_ = new List<SimUIContinuationEff>();
		private List<SimUIContinuationEff>	rewardEffect_ = new List<SimUIContinuationEff>();
		
		/// <summary>
		/// Order must follow ResourceType.
		/// </summary>
		private string[] ResourceNames = new string[]{
			"Assets/Sim Assets/Interfaces/Prefabs/Result/SimResultRoot.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Result/SimBgResult.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Result/SimSupportCutIn.prefab"
		};
	}
}
