/*
 * Builds and tears down the friend request list panel: a tab strip, a scroll view of friend cells,
 * a title with friend counts and a refusal button. cmdCreate loads five prefabs asynchronously and
 * polls until every one is ready. It then instantiates the pieces on this panel and runs
 * cmdCreateCell as a sub-command to fill the scroll view. cmdCreateCell can be rerun with a new
 * list to rebuild the cells. release_ destroys the parts and unloads the prefabs, and runs from
 * both cmdRelease and OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimFriendOfferedListView : SimPanelView
	{
		/// <summary>
		/// Names the slots of ResourceNames and requests_; Num equals the count of five that the
		/// load and unload loops use as a literal.
		/// </summary>
		private enum ResourceType
		{
			Tab = 0,
			ScrollView,
			Cell,
			Title,
			Refusal,
			Num
		};
        
		/// <summary>
		/// One load handle per entry of ResourceNames, created in cmdCreate phase 0 and unloaded
		/// and nulled in release_.
		/// </summary>
		private DRAROTEC.SysResourceRequest[] requests_ 	 = null;
        private GameObject		 		 goScrollView_  = null;
        private GameObject				 goFriendTitle_ = null;
        
        private SimUIScrollView			  scrollView_	= null;
        private SimJsonPlayerData[]		  playerDatas_	= null;
        private SimUICellFriend.CellType  cellType_		= SimUICellFriend.CellType.Request;
        private SimUIFriendTitle		  friendTitle_	= null;
        private SimUICompeTab2			  friendTab_	= null;
        /// <summary>
        /// Which tab's list the cells show; it picks each cell's button and the empty message text.
        /// </summary>
        private SimFriendOfferedListType  listType_		= SimFriendOfferedListType.Decide;
        private SimUIEmptyMessage		  emptyMessage_ = null;
        /// <summary>
        /// Copied onto every cell in cmdCreateCell; it falls back to false when the optional
        /// argument is absent.
        /// </summary>
        private bool					  showMessage_  = false;
        private SimUIButton 			  buttonRefusal_ = null;

        public  SimUICompeTab2			  friendTab 	 { get { return friendTab_; } }
        public  SimUIScrollView			  scrollView 	 { get { return scrollView_; } }
        /// <summary>
        /// Cells in creation order; the window numbers their buttons by position in this list.
        /// </summary>
        public  List<SimUICellFriend>	  cellFriends 	 { get { return cellFriends_; } }
        public  SimUIFriendTitle		  frendTitle 	 { get { return friendTitle_; } }
        public  SimUIButton				  buttonRefusal  { get { return buttonRefusal_; } }
        
		private List<SimUICellFriend> cellFriends_ = new List<SimUICellFriend>();
		
		/// <summary>
		/// Order must match ResourceType: cmdCreate reads requests_[0], [1], [3] and [4] for the
		/// tab, scroll view, title and refusal button, and cmdCreateCell reads [2] for each cell.
		/// </summary>
		private string[] ResourceNames = {
			"Assets/Sim Assets/Interfaces/Prefabs/Friend/SimFriendApplicationTab2.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellFriend.prefab",
		    "Assets/Sim Assets/Interfaces/Prefabs/Friend/SimFriendTitle.prefab",
		    "Assets/Sim Assets/Interfaces/Prefabs/Friend/SimMenuSubRefusal.prefab"
		};
		
		/// <summary>
		/// Upper bound on cell objects per rebuild; with 12 players, min(5, 12) gives 5 cells while
		/// the scroll view is still told the full count of 12.
		/// </summary>
		private int				NUM_CELLS = 5;
			
        public override void cmdCreate()
        {
            // Phased command: each call runs one phase step and returns, so phase 1 is entered
            // again on every call until the loads finish.
            switch (phase)
            {
            case 0:
                // Arguments are the player list, the cell type as an int and an optional flag for
                // the cells' message display.
                this.playerDatas_ = (SimJsonPlayerData[])this.args[0];
                this.cellType_ = (SimUICellFriend.CellType)((int)this.args[1]);
                this.showMessage_ = ((this.args.Length >= 3) ? ((bool)this.args[2]) : false);
                this.requests_ = new SysResourceRequest[5];
                for (int j = 0; j < 5; j++)
                {
                    this.requests_[j] = SysResourceLoader.Load(this.ResourceNames[j], SysResourceLoadType.Async, false);
                }
                this.phase++;
                break;
            case 1:
			    for (int j = 0; j < 5; j++)
                {
                    // Returning without advancing the phase repeats this check on the next call,
                    // so nothing is built until all five prefabs are ready.
                    if (!this.requests_[j].isDone)
                    {
                        return;
                    }
                }
                this.friendTab_ = SysUIPanelManager.Instantiate2d(this.panelId, SysUIAnchorType.Top, this.requests_[0].prefab).GetComponent<SimUICompeTab2>();
                // Tab 0 starts selected, and each tab button is numbered by its position so a
                // press reports that index.
                this.friendTab_.Setup(0, true);
                int tabNo = 0;
                foreach (SimUIEquipTabIcon icon in this.friendTab_.tabButton)
                {
                    icon.button.buttonNo = tabNo++;
                }
                this.goScrollView_ = SysUIPanelManager.Instantiate2d(this.panelId, SysUIAnchorType.Center, this.requests_[1].prefab); 
			    this.scrollView_   = this.goScrollView_.GetComponent<SimUIScrollView>();  
			    // The first fill always uses the Decide list type.
			    this.SelfCommand(new Action(this.cmdCreateCell),SimFriendOfferedListType.Decide, this.playerDatas_, this.cellType_, this.showMessage_);
                this.goFriendTitle_ = SysUIPanelManager.Instantiate2d(this.panelId, SysUIAnchorType.TopLeft, this.requests_[3].prefab); 
			    this.friendTitle_   = this.goFriendTitle_.GetComponent<SimUIFriendTitle>();
                this.buttonRefusal_ = SysUIPanelManager.Instantiate2d(this.panelId, SysUIAnchorType.TopRight, this.requests_[4].prefab).GetComponent<SimUIButton>();
                phase ++;
                break;
            case 2:
                this.Done(null);
                break;
            }
        }
        
        /// <summary>
        /// Rebuilds all cells from scratch: old cells and any empty message are removed first, so
        /// it can be called repeatedly with a changed list. Arguments are list type, player list,
        /// cell type and an optional message flag.
        /// </summary>
        public void cmdCreateCell()
        {
			switch(phase){
			case 0:
				{
                    this.listType_      = (SimFriendOfferedListType)((int)this.args[0]);
                    this.playerDatas_   = (SimJsonPlayerData[])this.args[1];
                    this.cellType_      = (SimUICellFriend.CellType)((int)this.args[2]);
                    this.showMessage_   = (this.args.Length >= 4) ? (bool)this.args[3] : false;
					this.scrollView_.ClearCells(true);
					this.cellFriends_.Clear();
                    if (this.emptyMessage_ != null)
                    {
                        SimUIEmptyMessage.RemoveMessage(this.scrollView_, this.emptyMessage_);
                        this.emptyMessage_ = null;
                    }
					// WrapCell gets the full list length, while only the first NUM_CELLS entries
					// get cell objects below.
					this.scrollView_.WrapCell(true, this.playerDatas_.Length);
					int num = Math.Min(this.NUM_CELLS, this.playerDatas_.Length);
					for (int i = 0; i < num; i++)
					{
						SimUICellFriend item = SysUIPanelManager.Instantiate2d(this.panelId, SysUIAnchorType.Center, this.requests_[2].prefab).GetComponent<SimUICellFriend>();
						this.scrollView_.AddCell(item);
						this.cellFriends_.Add(item);
                        item.showMessage = this.showMessage_;
						// Each cell receives the whole list plus index i, so it reads its own
						// entry from the array.
						item.Setup(this.playerDatas_, i, i, this.cellType_);
                        // Cancel lists get a request-cancel button; every other list type gets a
                        // confirm button.
                        if (this.listType_ == SimFriendOfferedListType.Cancel)
                            item.FriendButton(SimFriendOfferedButton.RequestCancel);
                        else
                            item.FriendButton(SimFriendOfferedButton.Confirm);
					}

                    // An empty list shows the message for its list type and turns off the refusal
                    // button.
                    if (num == 0)
                    {
                        if (this.emptyMessage_ == null)
                        {
                            SimEmptyMessageType emptyMessageType = (this.listType_ == SimFriendOfferedListType.Cancel) ? SimEmptyMessageType.friend_request : SimEmptyMessageType.friend_require;
                            emptyMessage_ = SimUIEmptyMessage.AddMessage(this.scrollView_, emptyMessageType);
                        }
                        buttonRefusal_.isEnable = false;
                    }
					this.phase++;
					break;
				}

			case 1:
				// Anchoring with room for the tab strip and the position reset each take one
				// further call, after the cells from phase 0 exist.
				this.scrollView_.SetAnchor(SysUIPanelManager.GetPanel(this.panelId).transform,SimUIScrollView.AnchorType.WithTab);
				this.phase++;
				break;

			case 2:
				this.scrollView_.ResetPosition(true);
                this.Done(null);
				break;
			}
		}
        
        public override void cmdRelease()
        {
			this.release_();
            this.Done(null);
        }
        
        protected override void OnDestroy()
        {
            this.release_();
            base.OnDestroy();
        }
        
        /// <summary>
        /// Each part is null-checked and nulled after it is destroyed, so a second call, such as
        /// OnDestroy after cmdRelease, finds nothing left to do. The empty message is removed
        /// before the scroll view is destroyed because RemoveMessage is passed scrollView_, which
        /// is nulled along with it.
        /// </summary>
        protected void release_()
        {
			this.cellFriends_.Clear();
            if (this.emptyMessage_ != null)
            {
                SimUIEmptyMessage.RemoveMessage(this.scrollView_, this.emptyMessage_);
                this.emptyMessage_ = null;
            }
            if (this.friendTab_ != null)
            {
                UnityEngine.Object.Destroy(friendTab_.gameObject);
                friendTab_ = null;
            }
            if (this.goScrollView_ != null)
            {
                UnityEngine.Object.Destroy(this.goScrollView_);
                this.goScrollView_ = null;
                this.scrollView_ = null;
            }
            if (this.requests_ != null)
            {
                for (int j = 0; j < 5; j++)
                {
                    this.requests_[j].UnloadAsset();
                }
                this.requests_ = null;
            }
            if (this.goFriendTitle_ != null)
            {
                UnityEngine.Object.Destroy(goFriendTitle_);
                goFriendTitle_ = null;
            }
            if (this.buttonRefusal_ != null)
            {
                UnityEngine.Object.Destroy(this.buttonRefusal_.gameObject);
                this.buttonRefusal_ = null;
            }
        }
	}
}
