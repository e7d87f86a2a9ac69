/*
 * Shows the tower quest friend dialog as a sequence. cmdEntry loads its prefab asynchronously,
 * instantiates it centered on the dialog panel and hands it the quest data given to the
 * constructor. It then waits until the dialog reports isDone before finishing. release_ destroys
 * the dialog and unloads the loaded assets when the sequence is destroyed.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimTowerQuestFriendDialog : SysSequenceBase
	{
		enum ResourceType {
			Dialog = 0,
			Num
		}
		
		private SysResourceRequest[] requests_ = null;
		
		private SimUITowerQuestFriendDialog dialog_ = null;
		
		private SimJsonTowerQuestData jsonData_ = null;
		
		private string[] ResourceNames = new string [] {
			"Assets/Sim Assets/Interfaces/Prefabs/Tower/SimQuestTowerFriend.prefab",
		};

		private SysUIPanelId panelId_ = SysUIPanelId.Dialog;
		
		public SimTowerQuestFriendDialog(SimJsonTowerQuestData jsonData ) : base()
		{
			jsonData_ = jsonData;
		}
		
		
		protected override void cmdEntry() {
			switch (this.phase) {
			case 0:
			{
				// One request per ResourceType entry before Num, indexed by the enum, so
				// ResourceNames must keep the same order.
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				
				for ( int i = 0 ; i < (int)ResourceType.Num ; ++i )
				{
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
				}
				
				this.phase++;
			}
				break;
				
			case 1:
			{
				for ( int i = 0 ; i < (int)ResourceType.Num ; ++i )
				{
					// Returns while any load is pending, staying in phase 1 for the next call.
					if ( !requests_[i].isDone ) return;
				}
				
				GameObject go = null;
				
				// プレハブの取得
				go = SysUIPanelManager.Instantiate2d(panelId_, SysUIAnchorType.Center , requests_[(int)ResourceType.Dialog].prefab);
				dialog_ = go.GetComponent<SimUITowerQuestFriendDialog>();
				dialog_.Setup(jsonData_);

				this.phase ++;
			}
				break;
			case 2:
				if ( !dialog_.isDone ) break;
				this.Done();
				break;
			}
		}

		protected override void OnDestroy() {
			this.release_();
			base.OnDestroy();
		}
		
		protected void release_() {
			if(dialog_!=null)
			{
				Object.Destroy(dialog_.gameObject);
				dialog_=null;
			}
			
			if ( requests_ != null )
			{
				for ( int i = 0 ; i < (int)ResourceType.Num ; ++i )
				{
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
		}
	}
}
