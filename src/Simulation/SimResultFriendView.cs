/*
 * Loads three prefabs asynchronously, then builds the friend result panel over several cmdCreate
 * calls, with phase moving from 0 to 2. Phase 0 stores the quest result from args and starts the
 * loads. Phase 1 returns early until every request is done. Phase 2 creates the panel, one friend
 * cell per stranger up to the panel's slot count, and a hidden offer dialog. release_ is shared by
 * cmdRelease and OnDestroy, and its null checks make a second call do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	// フレンド結果パネル.
	public class SimResultFriendView : SimPanelView
	{
		/// <summary>
		/// These values index both requests_ and ResourceNames, so the two orders must match; Num
		/// sets the array length.
		/// </summary>
		private enum ResourceType
		{
			ResultFriend = 0,
			CellFriend,
			OfferDialog,
			
			Num
		}
		
		private SysResourceRequest[]	requests_ = null;
		private string[]				ResourceNames = new string[]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Result/SimResultFriend.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellFriend.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Friend/SimFriendOfferDialog.prefab"
		};
		
		private SimUIResultFriend resultFriend_ = null;
		public  SimUIResultFriend resultFriend	{get{return resultFriend_;}}
		
		private List<SimUICellFriend>	cellFriends_= new List<SimUICellFriend>();
		public  List<SimUICellFriend>	cellFriends	{get{return cellFriends_;}}
		
		private SimJsonQuestResultData questResult_ = null;
		private SimUIFriendOfferDialog offerDialog_ = null;
		
		public SimUIFriendOfferDialog offerDialog { get{return offerDialog_;} }
		
		public SimResultFriendView() {}

		// 生成.
		public override void cmdCreate()
		{
			// 各フェーズごとの処理.
			switch(phase)
			{
				case 0:
					questResult_ = (SimJsonQuestResultData)args[0];

					// リソース読み込み開始.
					requests_ = new SysResourceRequest[(int)ResourceType.Num];
					for (int i = 0; i < (int)ResourceType.Num; i++) requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);

					phase++;
				break;
				case 1:
					// リソースの読み込み待ち作成.
					for (int i = 0; i < (int)ResourceType.Num; i++) if (!requests_[i].isDone) return;

					phase++;
				break;
				case 2:
					// インスタンス生成.
					resultFriend_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.ResultFriend].prefab).GetComponent<SimUIResultFriend>();
					
					// セルフレンド.
					int num = Math.Min(questResult_.stranger.Length, resultFriend_.rootFriends.Length);
					// num caps cells at the slot count: with 5 strangers and 3 rootFriends, only
					// strangers 0 to 2 get cells.
					for (int i = 0; i < num; i++)
					{
						cellFriends_.Add(requests_[(int)ResourceType.CellFriend].prefab.InstantiateAsChild(resultFriend_.rootFriends[i]).GetComponent<SimUICellFriend>());
						cellFriends_[i].Setup(questResult_.stranger[i], i, i, SimUICellFriend.CellType.Request);
						cellFriends_[i].FriendButton(SimFriendOfferedButton.Confirm);
					}
					
					// オファーダイアログ.
					offerDialog_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.OfferDialog].prefab).GetComponent<SimUIFriendOfferDialog>();
					// The dialog is created inactive and stays hidden until something activates
					// it.
					offerDialog_.gameObject.SetActive(false);
					
					// 完了.
					Done();
				break;
			}
		}

		// 破棄.
		public override void cmdRelease()
		{
			// 破棄.
			release_();

			// 完了.
			Done();
		}

		protected override void OnDestroy()
		{
			// Runs here too, so the panel and dialog are destroyed even if cmdRelease never ran.
			release_();
			
			// スーパークラスの処理を呼ぶ.
			base.OnDestroy();
		}
		
		protected void release_()
		{
			// 破棄.
			if(resultFriend_ != null)
			{
				GameObject.Destroy(resultFriend_.gameObject);
				resultFriend_ = null;
			}
			
			// Cells are not destroyed one by one here; the list only drops its references.
			cellFriends_.Clear();

			// 破棄.
			if(offerDialog_ != null)
			{
				GameObject.Destroy(offerDialog_.gameObject);
				offerDialog_ = null;
			}
		}
	}
}
