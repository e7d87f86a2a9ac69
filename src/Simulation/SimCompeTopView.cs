/*
 * Builds the competition top screen over repeated cmdCreate calls, using the current phase. Phase
 * 0 starts async loads of three prefabs, and phase 1 waits until every load has finished. Phase 1
 * then creates the hunter rank panel, the reward list and the top-right button, and jumps to phase
 * 2 or 3. Phase 2 fills the list with hunter-rank reward rows, phase 3 with event point reward
 * rows; both sort the list, set isEvent and call Done. cmdRelease and OnDestroy both run release_,
 * which destroys the three instances.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimCompeTopView : SimPanelView
	{		
		enum ResourceType {
			HunterRank,
			ScrollView,
			Button,
			Num,
		}

		/// <summary>
		/// Entries are indexed by ResourceType, so this order must match the enum, and the entry
		/// count must equal Num (3).
		/// </summary>
		private readonly string[] ResourceNames = {													// リソースパステーブル
			"Assets/Sim Assets/Interfaces/Prefabs/Compe/Top/SimCompeHunterRank.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Compe/Top/SimHunterRankList.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Compe/SimUIKOsButton.prefab",
		};
		
		private SysResourceRequest[]	requests_ = null;
		private SimUICompeHunterRank	hunterRank_ = null;
		private SimUICompeRewardList  	rewardList_ = null;
		private SimUIButton 			buttonKOs_ = null;
		private bool isEvent_ = false;

		public SimUICompeHunterRank hunterRank {
			get { return hunterRank_; }
		}

		public SimUICompeRewardList rewardList	{
			get { return rewardList_; }
		}

		public SimUIButton buttonKOs {
			get { return buttonKOs_; }
		}

		public bool isEvent {
			get { return isEvent_; }
		}


		public override void cmdCreate()
		{
			switch (phase) {
			case 0:
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for (int i=0; i<(int)ResourceType.Num; i++) {
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
				}
				phase++;
				break;
			case 1:
				for (int i=0; i<(int)ResourceType.Num; i++) {
					// Returning without advancing phase makes the next call check every request
					// again.
					if (!requests_[i].isDone)
						return;
				}
				// プレハブのインスタンス
				hunterRank_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.HunterRank].prefab).GetComponent<SimUICompeHunterRank>();
				hunterRank_.Setup(SimParamManager.jsonCompeTop);

				rewardList_	= SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.ScrollView].prefab).GetComponent<SimUICompeRewardList>();
				rewardList_.Initialize(SysUIPanelManager.GetPanel(panelId), panelId);
				// Anchors the scroll view to the rank panel's ruler root, so it needs hunterRank_
				// to be created first.
				rewardList_.simScrollView.SetAnchor(hunterRank_.rulerRoot, SimUIScrollView.AnchorType.CompeRank);
				rewardList_.simScrollView.scrollView.verticalScrollBar.gameObject.SetActive(false);

				buttonKOs_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.Button].prefab).GetComponent<SimUIButton>();

				// イベント確認
				if(SimParamManager.jsonCompeTop.eventInfo.limit != string.Empty){
					// Together with the phase++ below, a non-empty event limit moves phase from 1
					// to 3 (event rewards), and an empty one moves it to 2.
					phase++;
				}
				phase++;
				break;
			case 2:
				// ハンターRank用報酬件数分生成
				for(int i = 0; i < SimParamManager.jsonGameBaseData.hunterRank.Length; i++){
					SimUIHunterRankCell cell = rewardList_.AddCell();
					// Passing true for the first rank makes the cell hide its reward icon and
					// count.
					if(i == 0){
						cell.Setup(SimParamManager.jsonGameBaseData.hunterRank[i], true);
					}else{
						cell.Setup(SimParamManager.jsonGameBaseData.hunterRank[i]);
					}
				}
				// Sort places the first added cell lowest, so the first rank ends up at the bottom
				// of the list.
				rewardList_.Sort();
				isEvent_ = false;
				Done();
				break;
			case 3:
				// イベント用報酬リスト生成
				for(int i = 0; i < SimParamManager.jsonCompeTop.eventInfo.totalPointReward.Length; i++){
					SimUIHunterRankCell cell = rewardList_.AddCell();
					cell.Setup(SimParamManager.jsonCompeTop.eventInfo.totalPointReward[i]);
				}
				rewardList_.Sort();
				isEvent_ = true;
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
			if (hunterRank_ != null) {
				GameObject.Destroy(hunterRank_.gameObject);
				hunterRank_ = null;
			}

			if (rewardList_ != null) {
				// Empties the list before the destroy, so it keeps no references to cells that are
				// being destroyed.
				rewardList_.cells.Clear();
				GameObject.Destroy(rewardList_.gameObject);
				rewardList_ = null;
			}

			if (buttonKOs_ != null) {
				GameObject.Destroy(buttonKOs_.gameObject);
				buttonKOs_ = null;
			}
		}
	}
}
