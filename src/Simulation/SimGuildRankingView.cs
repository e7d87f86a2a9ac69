/*
 * Loads the single ranking-list prefab. Once it has loaded, the view instantiates the prefab
 * centered with scaling and fills it from the event info in args[0] and the ranking list in
 * args[1]. The window reuses the exposed ranking component to re-run Setup on page changes and to
 * hook its page buttons. release_ destroys the instance and unloads the request from either
 * cmdRelease or OnDestroy, nulling fields so a second call does nothing.
 */
using UnityEngine;

namespace Simulation
{
	public class SimGuildRankingView : SimPanelView
	{
		private enum ResourceType
		{
			Ranking = 0,
			Num,
		}
		string[]						ResourceNames = new string[(int)ResourceType.Num] {
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/Ranking/SimRankingList.prefab",
		};
		DRAROTEC.SysResourceRequest[]		requests_ = null;
		SimUIGuildRanking				ranking_ = null;

		public SimUIGuildRanking ranking { get { return ranking_; } }

		public override void cmdCreate()
		{
			var eventInfo = (SimJsonRankingEventInfo)args[0];
			var rankingList = (SimJsonRankingList)args[1];
			switch ( phase ) {
			case 0:
				requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
				for ( int i=0; i<(int)ResourceType.Num; ++i ) {
					requests_[i] = DRAROTEC.SysResourceLoader.Load( ResourceNames[i] );
				}
				phase++;
				break;
			case 1:
				for ( int i=0; i<(int)ResourceType.Num; ++i ) {
					// Returns without advancing until the prefab load finishes; the next call
					// checks again.
					if ( !requests_[i].isDone ) {
						return;
					}
				}

				ranking_ = DRAROTEC.SysUIPanelManager.Instantiate2d( panelId, DRAROTEC.SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Ranking].prefab ).GetComponent<SimUIGuildRanking>();
				ranking_.Setup( eventInfo, rankingList );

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
			if ( ranking_ != null ) {
				Destroy( ranking_.gameObject );
				ranking_ = null;
			}
			if ( requests_ != null ) {
				for ( int i=0; i<(int)ResourceType.Num; ++i ) {
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
		}
	}
}
