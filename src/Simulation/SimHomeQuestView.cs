/*
 * Builds and runs the quest home panel. cmdCreate starts loading four prefabs, then instantiates
 * two backgrounds, the main quest UI and a hidden rank-up cut-in in the Dialog panel, and
 * subscribes to badge updates. Update plays a hunter look animation on a random timer, while
 * cmdShow refreshes the hunter and badges. release_, shared by cmdRelease and OnDestroy,
 * unsubscribes, destroys the instances and unloads the assets, nulling each field so a repeat call
 * does nothing.
 */
using UnityEngine;
using DRAROTEC;

//-------------------------------------------------
namespace Simulation
{
	public class SimHomeQuestView : SimPanelView
	{
		/// <summary>
		/// Member order must match ResourceNames; Num sizes requests_ and bounds the loops, so a
		/// new prefab needs a member before Num and a path at the same index.
		/// </summary>
		private enum ResourceType
		{
			BgHome01,
			BgHome02,
			MainHomeQuest,
			RankUp,

			Num,
		}

		//=================================================
		private SysResourceRequest[]		requests_;

		private SimUIMainHomeQuest			homeQuest_;

		private GameObject					goBgHome01_;
		private GameObject					goBgHome02_;
		private SimUIBgHome02				home02_;

		/// <summary>
		/// Seconds left until the next hunter animation; Update counts it down only while
		/// hunterAnimation_ is true.
		/// </summary>
		private float						hunterAnimationCounter_	= 0.0f;
		private bool						hunterAnimation_		= false;

		// ギルバン内戦harvest
		private SimUIGvGRankUp				rankUp_;

		private string[]					ResourceNames = new string[]
			{
					"Assets/Sim Assets/Interfaces/Prefabs/Home/Quest/SimBgHome01.prefab",
					"Assets/Sim Assets/Interfaces/Prefabs/Home/Quest/SimBgHome02.prefab",
					"Assets/Sim Assets/Interfaces/Prefabs/Home/Quest/SimMainHomeQuest.prefab",
					"Assets/Sim Assets/Interfaces/Prefabs/Home/Quest/SimGVGRankCutin.prefab",
			};

		//-------------------------------------------------
		public SimHomeQuestView()
		{
		}
		
		//-------------------------------------------------
		public SimUIMainHomeQuest homeQuest
		{
			get { return homeQuest_; }
		}

		//-------------------------------------------------
		public SimUIButton buttonHunter
		{
			// Valid only after case 1 of cmdCreate has set home02_.
			get { return home02_.buttonHunter; }
		}

		// ギルバン内戦harvest
		public SimUIGvGRankUp rankUp
		{
			get { return rankUp_; }
		}

		//-------------------------------------------------
		public override void cmdCreate()
		{
			switch( phase )
			{
				case 0:
				{	requests_ = new SysResourceRequest[ (int)ResourceType.Num ];
					// Every load is started in one step; they complete independently.
					for( int i = 0; i < (int)ResourceType.Num; i++ )
					{	requests_[i] = SysResourceLoader.Load( ResourceNames[i] );
					}
					// The next call enters case 1, which returns until every request reports
					// isDone.
					phase++;
				}	break;
				
				//-------------------------------------------------
				case 1:
				{	for( int i = 0; i < (int)ResourceType.Num; i++ )
					{	if( !requests_[i].isDone )	return;
					}
					
					// Background 01 and the main quest UI use CenterScale anchoring and background
					// 02 uses Bottom, all under this view's panelId.
					goBgHome01_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.CenterScale,	requests_[(int)ResourceType.BgHome01].prefab );
				
					goBgHome02_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Bottom,			requests_[(int)ResourceType.BgHome02].prefab );
					home02_		= goBgHome02_.GetComponent<SimUIBgHome02>();
					
					homeQuest_	= SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.CenterScale,	requests_[(int)ResourceType.MainHomeQuest].prefab ).GetComponent<SimUIMainHomeQuest>();
					homeQuest_.Setup();

					// ギルバン内戦harvest
					rankUp_	= SysUIPanelManager.Instantiate2d( SysUIPanelId.Dialog, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.RankUp].prefab ).GetComponent<SimUIGvGRankUp>();
					// The cut-in lives in the Dialog panel and starts inactive; other code reaches
					// it through rankUp.
					rankUp_.gameObject.SetActive( false );
					
					SimParamManager.onBadgeData += OnBadgeData;
					// Applies the current badge data at once as well as future changes; release_
					// removes the subscription.
					OnBadgeData( SimParamManager.jsonBadgeData );
					
					goto case 2;
				}
				
				//-------------------------------------------------
				case 2:
				{	phase = 2;
					// Returns on each call while the hunter is busy, so the idle timer starts only
					// after that.
					if( home02_.hunter.isBusy )	return;
					hunterAnimation_ = true;
					hunterAnimationCounter_ = getCounterFirst_();
					
					Done();
				}	break;
			}
		}
		
		//-------------------------------------------------
		public override void cmdShow()
		{
			switch( phase )
			{
				case 0:
				{	home02_.hunter.SetupHome( SimParamManager.jsonPlayerData.hunter );
					hunterAnimation_ = true;
					hunterAnimationCounter_ = getCounterFirst_();
					OnBadgeData( SimParamManager.jsonBadgeData );
					
					SelfCommand( base.cmdShow, args );
					phase++;
				}	break;
				
				//-------------------------------------------------
				case 1:	Done();	break;
			}
		}
		
		//-------------------------------------------------
		public override void cmdHide()
		{
			switch( phase )
			{
				case 0:
				{	SelfCommand( base.cmdHide, args );
					phase++;
				}	break;
				
				//-------------------------------------------------
				case 1:
				{	hunterAnimation_ = true;
					Done();
				}	break;
			}
		}
		
		//-------------------------------------------------
		public override void cmdRelease()
		{
			release_();
			Done();
		}
		
		//-------------------------------------------------
		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy();
		}
		
		//-------------------------------------------------
		protected void release_()
		{
			// The unsubscribe is keyed on homeQuest_, which is assigned just before the
			// subscription in cmdCreate and nulled below, so a second release_ skips it.
			if( homeQuest_ != null )
			{	SimParamManager.onBadgeData -= OnBadgeData;
			}
			
			if( homeQuest_ != null )
			{	Destroy( homeQuest_.gameObject );
				homeQuest_ = null;
			}
			if( goBgHome01_ != null )
			{	Destroy( goBgHome01_.gameObject );
				goBgHome01_ = null;
			}
			if( goBgHome02_ != null )
			{	Destroy( goBgHome02_.gameObject );
				goBgHome02_ = null;
			}
			// ギルバン内戦harvest
			if( rankUp_ != null )
			{	Destroy( rankUp_.gameObject );
				rankUp_ = null;
			}
			
			// Assets are unloaded only after the instances built from them have been destroyed.
			if( requests_ != null )
			{	for( int i = 0; i < (int)ResourceType.Num; i++ )
				{	requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
			hunterAnimation_ = false;
		}

		//-------------------------------------------------
		private void OnBadgeData( SimJsonBadgeData badgeData )
		{
			// Ignores null data; homeQuest_ must already exist, which holds only after cmdCreate
			// has instantiated it.
			if( badgeData == null )	return;
			homeQuest_.SetEventQuestBadge( badgeData.eventQuest, badgeData.isFrog );
		}
		
		//-------------------------------------------------
		public override void Update()
		{
			if( hunterAnimation_ )
			{	hunterAnimationCounter_ -= Time.deltaTime;
				if( hunterAnimationCounter_ < 0.0f )
				{	home02_.hunter.PlayAnimation( SimParamManager.jsonPlayerData.hunter, "home_look", "home_idle" );
					hunterAnimationCounter_ = getCounter_();
				}
			}
		}

		//-------------------------------------------------
		private float getCounterFirst_()
		{
			// Random.value lies in [0, 1], giving 3 to 6 seconds before the first look after
			// create or show.
			return 3.0f + Random.value * 3.0f;
		}
		
		//-------------------------------------------------
		private float getCounter_()
		{
			return 8.0f + Random.value * 6.0f;
		}
	}
}
