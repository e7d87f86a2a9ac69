/*
 * Loads the quest detail panel and the sub-menu button prefabs asynchronously, places both on this
 * view's panel, and fills the detail with a rival hunter's data. cmdCreate expects args[0] to be a
 * SimJsonPvPBattleHunterData and args[1] to be the quest id. Phase 1 waits for both loads and
 * instantiates the objects, and phase 2 calls Setup with the monster limit passed to the
 * constructor. release_ unloads the requests and destroys the created objects, and both cmdRelease
 * and OnDestroy call it.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimPvpQuestDetailView : SimPanelView{
		// リソースのタイプ
		private enum ResourceType
		{
			Detail		=	0,
			MenuSub		=	1,

			Num
		}

		/// <summary>
		/// The paths are indexed by ResourceType, so their order must match the enum.
		/// </summary>
		private string[]			ResourceNames =
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Pvp/SimPVPQuestDetail.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Pvp/Formation/SimMenuSubFormation.prefab",

		};

		private  SysResourceRequest[]				requests_;			// リクエスト

		private GameObject							goDetail_;
		private SimUIPvpQuestDetail					pvpQuestDetail_;
		private SimJsonPvPBattleHunterData			pvpHunterData_;
		private int									questId_;
		private SimUIButton							buttonMenuSub_;
		private int									monsterLimit_;
		/// <summary>
		/// The default of 0 makes Setup hide the monster limit label.
		/// </summary>
		public SimPvpQuestDetailView(int monsterLimit = 0){
			monsterLimit_ = monsterLimit;
		}

		public SimUIPvpQuestDetail pvpQuestDetail{ get { return pvpQuestDetail_; } }
		public SimUIButton buttonMenuSub{ get { return buttonMenuSub_; } }

		public override void cmdCreate(){
			switch( phase ){
			case 0:
				pvpHunterData_	= (SimJsonPvPBattleHunterData)args[0];
				questId_		= (int)args[1];

				requests_	=	new SysResourceRequest[(int)ResourceType.Num];
				for( int i=0; i<(int)ResourceType.Num; i++ ){
					requests_[i]	=	SysResourceLoader.Load( ResourceNames[i], SysResourceLoadType.Async, false );
				}

				phase++;
				break;

			case 1:
				for( int i=0; i<(int)ResourceType.Num; i++ ){
					// Returns without advancing phase while any load is pending, so this check
					// runs again on the next call.
					if( requests_[i].isDone == false ){
						return;
					}
				}

				goDetail_	= SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Detail].prefab );
				pvpQuestDetail_	= goDetail_.GetComponent<SimUIPvpQuestDetail>();

				// The detail panel is centred and scaled, while the sub-menu button is anchored to
				// the top right of the same panel.
				buttonMenuSub_	=	SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.MenuSub].prefab ).GetComponent<SimUIButton>();

				phase++;
				break;

			case 2:
				pvpQuestDetail_.Setup( pvpHunterData_, questId_, monsterLimit_ );

				Done();
				break;
			}
		}

		public override void cmdRelease(){
			release_();

			Done();
		}

		protected override void OnDestroy(){
			release_();

			base.OnDestroy();
		}

		protected void release_(){
			// Each reference is set to null after it is released, so the second call from
			// OnDestroy skips anything already handled.
			if( requests_ != null ){
				for( int i=0; i<(int)ResourceType.Num; i++ ){
					requests_[i].UnloadAsset();
				}
				requests_	=	null;
			}

			if( goDetail_ != null ){
				GameObject.Destroy( goDetail_ );
				goDetail_	= null;
			}
			if( pvpQuestDetail_ != null ){
				GameObject.Destroy( pvpQuestDetail_.gameObject );
				pvpQuestDetail_	= null;
			}

			if( buttonMenuSub_ != null ){
				GameObject.Destroy( buttonMenuSub_.gameObject );
				buttonMenuSub_	= null;
			}
		}
	}
}
