/*
 * Builds the guild lodge member list panel. cmdCreate loads four prefabs asynchronously and waits
 * for all of them. It then instantiates the scroll view and the request button, and runs
 * cmdCreateCell to fill the list from the lodge's member array. cmdCreateCell can be run again
 * later with another cell type to rebuild the same list, and it clears the earlier cells first.
 * The title prefab is only instantiated when friendTitle is first read, so that read must come
 * after the load phase. release_ is shared by cmdRelease and OnDestroy, and it destroys the
 * instantiated objects and unloads the loaded assets.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimGuildLodgeView : SimPanelView {

		/// <summary>
		/// Each value indexes both ResourceNames and requests_, so this order must match the order
		/// of the paths, and Num is the length of both arrays.
		/// </summary>
		enum ResourceType {
			ScrollView = 0,
			Cell,
			Title,
			Request,
			Num,
		}

		private SysResourceRequest[] requests_;

		private GameObject goScrollView_;
		private GameObject goFriendTitle_;

		private SimUIScrollView scrollView_;
		private SimUIFriendTitle friendTitle_;

		private SimJsonGuildLodgeData jsonData_;

		private SimUIButton buttonFriend_;

		private SimJsonPlayerData[] playerDatas_;

        private SimUIEmptyMessage emptyMessage_;

        private List<SimUICellFriend> cellFriends_ = new List<SimUICellFriend>();
		/// <summary>
		/// Holds only the cells actually instantiated, at most NUM_CELLS, in the order they were
		/// added to the scroll view; the window uses a cell's position here as its button number.
		/// </summary>
		public List<SimUICellFriend> cellFriends {
			get { return cellFriends_; }
		}

		public SimUIButton buttonFriend{
			get {
				return buttonFriend_;
			}
		}

		public SimUIFriendTitle friendTitle
		{
			get {
				// Created from the already loaded title prefab, so this needs requests_ filled and
				// finished, which cmdCreate guarantees only after its phase 1.
				if (friendTitle_ == null) {
					goFriendTitle_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopLeft, requests_[(int)ResourceType.Title].prefab);
					friendTitle_ = goFriendTitle_.GetComponent<SimUIFriendTitle>();
				}
				return friendTitle_;
			}
		}

		private string[] ResourceNames = new string[(int)ResourceType.Num]{
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellFriend.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/SimGuildTitle.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/SimMenuSubFriendRequest.prefab"
		};

		public override void cmdCreate ()
		{
			switch (phase) {
			case 0:
				// args[0] is cast to the lodge data, so the caller must pass that object as the
				// first argument.
				jsonData_ = (SimJsonGuildLodgeData)args [0];
				requests_ = new SysResourceRequest[(int)ResourceType.Num];

				for (int i = 0; i < (int)ResourceType.Num; ++i) {
					requests_ [i] = SysResourceLoader.Load (
						ResourceNames [i],
						SysResourceLoadType.Async,
						false
					);
				}
				++phase;
				break;

			case 1:
				// Stays in this phase, returning early on each call, until every request reports
				// isDone.
				for (int i = 0; i < (int)ResourceType.Num; ++i) {
					if (requests_ [i].isDone == false) {
						return;
					}
				}

				goScrollView_ = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab);
				scrollView_ = goScrollView_.GetComponent<SimUIScrollView> ();

				playerDatas_ = jsonData_.member;

				// The first fill uses GuildLodge cells; the window can later rebuild the same list
				// as Request cells through cmdCreateCell.
				SelfCommand (cmdCreateCell, SimUICellFriend.CellType.GuildLodge);

                GameObject restButton = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_ [(int)ResourceType.Request].prefab);
                buttonFriend_ = restButton.GetComponent<SimUIButton>();

				++phase;
				break;

			case 2:
				scrollView_.SetAnchor (SysUIPanelManager.GetPanel (panelId).transform, SimUIScrollView.AnchorType.Normal);
				++phase;
				break;

			case 3:
				scrollView_.ResetPosition (true);
				Done (null);
				break;
			}
		}

        /// <summary>
        /// Upper bound on instantiated cells, while WrapCell is told the full member count: with 12
        /// members the view wraps over 12 entries using 5 cells, and with 3 members only 3 cells
        /// are made.
        /// </summary>
        private int NUM_CELLS = 5;

		public void cmdCreateCell()
		{
			switch (phase) {
			case 0:
				// Clears both the scroll view and the local list so a rebuild never keeps cells
				// from an earlier call.
				scrollView_.ClearCells (true);
				cellFriends_.Clear ();

				SimUICellFriend.CellType type = (SimUICellFriend.CellType)args [0];

				scrollView_.WrapCell (true, playerDatas_.Length);
				int num = System.Math.Min(NUM_CELLS, playerDatas_.Length);
				for (int i = 0; i < num; ++i) {
					SimUICellFriend cell = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.Cell].prefab).GetComponent<SimUICellFriend> ();
					scrollView_.AddCell (cell);
					cellFriends_.Add (cell);

					// Each cell starts at member index i; the window reads the cell's listIndex
					// rather than its position to find the member it shows.
					cell.Setup (playerDatas_, i, i, type);

					//申請リストの場合
					if (type == SimUICellFriend.CellType.Request) {
						cell.FriendButton (SimFriendOfferedButton.Request);
					}
				}

                // An empty member list gets a single empty message, created only once; a later
                // rebuild that has members removes it again.
                if (num == 0)
                {
                    if(emptyMessage_ == null)
                    {
                        emptyMessage_ = SimUIEmptyMessage.AddMessage(scrollView_, SimEmptyMessageType.friend_list);
                    }
                }
                else if (emptyMessage_ != null)
                {
                    SimUIEmptyMessage.RemoveMessage(scrollView_, emptyMessage_);
                    emptyMessage_ = null;
                }

				scrollView_.SetAnchor (SysUIPanelManager.GetPanel (panelId).transform, SimUIScrollView.AnchorType.Normal);
				scrollView_.ResetPosition (true);
				Done (null);
				break;
			}
		}

		public override void cmdRelease ()
		{
			release_ ();
			Done (null);
		}	

		protected override void OnDestroy ()
		{
			release_ ();
			base.OnDestroy ();
		}

		protected void release_(){
			//Cellはscrollvierを削除されたときにcellのDestroyもしてくれる
			cellFriends_.Clear();

			if (goScrollView_ != null) {
				GameObject.Destroy (goScrollView_);
				goScrollView_ = null;
				scrollView_ = null;
			}

			if (goFriendTitle_ != null) {
				GameObject.Destroy (goFriendTitle_);
				goFriendTitle_ = null;
				friendTitle_ = null;
			}

			// Unloads each asset once and nulls the array, so a second call to release_ skips this
			// block.
			if (requests_ != null) {
				for (int i = 0; i < (int)ResourceType.Num; ++i) {
					requests_ [i].UnloadAsset ();
				}
				requests_ = null;
			}

			if (buttonFriend_ != null) {
				GameObject.Destroy (buttonFriend_.gameObject);
				buttonFriend_ = null;
			}

            if(emptyMessage_ != null)
            {
                SimUIEmptyMessage.RemoveMessage(scrollView_, emptyMessage_);
                emptyMessage_ = null;
            }
		}
	}
}
