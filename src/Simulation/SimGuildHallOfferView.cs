/*
 * Builds and maintains the guild offer screen's visuals. These are a tab strip, two "all" buttons
 * and a scroll view of player cells drawn from a player-data array. cmdCreate loads four prefabs
 * asynchronously across phases, creates the tab, the buttons (only for the Request cell type) and
 * the scroll view, then runs cmdCreateCell to fill the list. cmdCreateCell can run again later
 * with another list type and data array, and it clears the previous cells and empty message first.
 * A badge handler registered on SimParamManager keeps the tab's offer badge in step with the
 * join-request flag until release or destruction unsubscribes it.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

namespace Simulation { 
public class SimGuildHallOfferView : SimPanelView
{
	//========================================================================
	//	const variables.
	//========================================================================
	//========================================================================
	//	Functions.
	//========================================================================
	private enum ResourceType : int {
		/// <summary>
		/// Each value indexes both ResourceNames and requests_, so the two orders must match; Num
		/// sizes the request array.
		/// </summary>
		Tab,
		All,
		ScrollView,
		CellFriend,
		Num,
	};

	string[]	ResourceNames = new string[] {
		"Assets/Sim Assets/Interfaces/Prefabs/Guild/SimGuildScoutTab2.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Guild/Information/SimGuildAll.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellFriend.prefab"
	};

	public SimGuildHallOfferView() {
	}

	//========================================================================
	//	variables.
	//========================================================================
	private DRAROTEC.SysResourceRequest[]	requests_;

	private UnityEngine.GameObject		goScrollView_;
	private SimUIScrollView				scrollView_;
	private List<SimUICellFriend>		cellFriends_	= new List<SimUICellFriend>();

	private SimJsonPlayerData[]		playerDatas_;

	/// <summary>
	/// cmdCreateCell creates at most this many cells even when more player records exist, while
	/// still passing the full record count to WrapCell.
	/// </summary>
	private int						NUM_CELLS		= 5;
	private SimUICellFriend.CellType	cellType_;

	private SimUIGuildTab2				guildTab_;

	private SimGuildHallOfferListType	listType_;

	private SimUIEmptyMessage		emptyMessage_;

	private SimUIGuildInfoButton	buttonAllReject_;
	private SimUIGuildInfoButton	buttonAllCancel_;

	// properties.
	//========================================================================
	public SimUIGuildTab2 friendTab { 
		get {
			return guildTab_;
		}
	}		

	public SimUIScrollView scrollView { 
		get {
			return scrollView_;
		}
	}		

	public List<SimUICellFriend> cellFriends { 
		get {
			return cellFriends_;
		}
	}		

	public SimUICellFriend.CellType cellType { 
		get {
			return cellType_;
		}
	}		

	public SimUIGuildInfoButton buttonAllReject { 
		get {
			return buttonAllReject_;
		}
	}		

	public SimUIGuildInfoButton buttonAllCancel { 
		get {
			return buttonAllCancel_;
		}
	}		

	// cmdCreate.
	//========================================================================
	// for ready.
	public override void cmdCreate() {
		switch (phase) {
		case 0:
			// args[0] is the player array and args[1] the cell type passed as an int, in the order
			// the window's WaitCommand sends them.
			playerDatas_	= (SimJsonPlayerData[]) args[0];
			cellType_		= (SimUICellFriend.CellType) (int) args[1];

			// start to load starage or database or network.
			requests_	= new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
			for (int i = 0; i < (int)ResourceType.Num; ++i) {
				requests_[i]	= DRAROTEC.SysResourceLoader.Load(ResourceNames[i], DRAROTEC.SysResourceLoadType.Async);
			}

			++phase;
			break;

		case 1:
			// waiting for a load of a resource.
			for (int i = 0; i < (int)ResourceType.Num; ++i) {
				// Returning leaves phase at 1, so the check repeats on the next call until all
				// four loads have finished.
				if(!requests_[i].isDone) {
					return;
				}
			}

			// create a guild hall tab.
			guildTab_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Top, requests_[0].prefab).GetComponent<SimUIGuildTab2>();
			// Starts with tab 0 selected, which the window treats as the scout list.
			guildTab_.Setup(0, true);

			// set butotn no.
			int tabNo = 0;
			// Tab buttons are numbered 0, 1, ... in order, and the window's tab handler casts that
			// number straight to SimGuildHallOfferListType.
			foreach(var button in guildTab_.tabButton) {
				button.button.buttonNo = tabNo;
				++tabNo;
			}

			// The all buttons exist only for the Request cell type; with GuildLodge both fields
			// stay null, which is why later code null-checks them.
			if(cellType_ == SimUICellFriend.CellType.Request) {
				// create a button.
				buttonAllCancel_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.TopRight, requests_[1].prefab).GetComponent<SimUIGuildInfoButton>();
				buttonAllCancel_.nameLabel.text = DRAROTEC.SysTextData.GetText("guild_all_cancel");
				// Cancel is shown and reject hidden because the first list built is the scout
				// list; the window swaps them when the tab changes.
				buttonAllCancel_.allButton.isDisplay = true;

				// create a button.
				buttonAllReject_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.TopRight, requests_[1].prefab).GetComponent<SimUIGuildInfoButton>();
				buttonAllReject_.nameLabel.text = DRAROTEC.SysTextData.GetText("guild_all_reject");
				buttonAllReject_.allButton.isDisplay = false;
			}

			// create a scroll view cells.
			goScrollView_	= DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[2].prefab);
			scrollView_		= goScrollView_.GetComponent<SimUIScrollView>();

			// create a cell.
			SelfCommand(cmdCreateCell, SimGuildHallOfferListType.Scout, playerDatas_, cellType_);

			// Subscribed only after guildTab_ exists, since OnBadgeData writes to it; the direct
			// call applies the current badge state at once.
			SimParamManager.onBadgeData += OnBadgeData;
			OnBadgeData(SimParamManager.jsonBadgeData);

			++phase;
			break;

		case 2:
			Done();
			break;
		}
	}

	public void cmdCreateCell() {
		switch (phase) {
		case 0:
			// initialize.
			listType_		= (SimGuildHallOfferListType) (int) args[0];
			playerDatas_	= (SimJsonPlayerData[]) args[1];
			cellType_		= (SimUICellFriend.CellType) (int) args[2];

			// clear.
			scrollView_.ClearCells();
			cellFriends_.Clear();

			// remove.
			if(emptyMessage_ != null) {
				SimUIEmptyMessage.RemoveMessage(scrollView_, emptyMessage_);
				emptyMessage_ = null;
			}

			// wrap.
			scrollView_.WrapCell(true, playerDatas_.Length);
			// For example, 12 records create 5 cells, 3 records create 3, and 0 records create
			// none and fall into the empty-message branch below.
			int count = Math.Min(NUM_CELLS, playerDatas_.Length);

			for (int i = 0; i < count; ++i) {
				// create a cell.
				var cell = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.CellFriend].prefab).GetComponent<SimUICellFriend>();
				scrollView_.AddCell(cell);
				cellFriends_.Add(cell);

				// setup.
				cell.Setup(playerDatas_, i, i, cellType_);

				if(cellType_ == SimUICellFriend.CellType.Request) {
					// create a button.
					cell.FriendButton(SimFriendOfferedButton.Request);
				}
			}

			// With no records an empty message is added, with scout wording when the list type is
			// 0 and apply wording otherwise. The all button for the current list is then disabled,
			// and either button may be null for the GuildLodge cell type.
			if(count == 0) {
				if(emptyMessage_ == null) {
					SimEmptyMessageType type = ((int)listType_ == 0) ? SimEmptyMessageType.guild_scout : SimEmptyMessageType.guild_apply;
					emptyMessage_ = SimUIEmptyMessage.AddMessage(scrollView_, type);
				}

				if(listType_ == SimGuildHallOfferListType.Scout) {
					if(buttonAllCancel_ != null) {
						buttonAllCancel_.allButton.isEnable = false;
					}
				} else {
					if(buttonAllReject_ != null) {
						buttonAllReject_.allButton.isEnable = false;
					}
				}
			}

			++phase;
			break;

		case 1:
			scrollView_.SetAnchor(DRAROTEC.SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.WithTabS);
			++phase;
			break;

		case 2:
			scrollView_.ResetPosition(true);

			Done();
			break;
		}
	}

	public override void cmdShow () {
        // The badge is refreshed before the base show so the tab reflects the current flag when it
        // appears.
        OnBadgeData(SimParamManager.jsonBadgeData);
        SelfCommand(base.cmdShow, args);
		Done();
	}
		
	//========================================================================
	// release.
	public override void cmdRelease() {
		// Unsubscribing first means the OnBadgeData call below cannot reach this view's handler,
		// whose tab release_ destroys right after.
		SimParamManager.onBadgeData -= OnBadgeData;

        SimParamManager.jsonBadgeData.guildJoinRequest = false;
        SimParamManager.OnBadgeData();

        release_();
		Done();
	}

	protected override void OnDestroy() {
		SimParamManager.onBadgeData -= OnBadgeData;

		// release.
		release_();
		base.OnDestroy();
	}


	// Release not relative current state cache.
	protected void release_() {
		// release_ runs from both cmdRelease and OnDestroy; each step nulls what it frees, so a
		// second call skips it.
		cellFriends_.Clear();

		// remove.
		if(emptyMessage_ != null) {
			SimUIEmptyMessage.RemoveMessage(scrollView_, emptyMessage_);
			emptyMessage_ = null;
		}

		// destroy.
		if(guildTab_ != null) {
			UnityEngine.Object.Destroy(guildTab_.gameObject);
			guildTab_ = null;
		}

		if(goScrollView_ != null) {
			Destroy(goScrollView_);
			goScrollView_	= null;
			scrollView_		= null;
		}

		if (requests_ != null) {
			for (int i = 0; i < (int)ResourceType.Num; ++i) {
				requests_[i].UnloadAsset();
			}
			requests_	= null;
		}
	}

    private void OnBadgeData(SimJsonBadgeData badgeData)
    {
        if (badgeData == null)
            return;

        guildTab_.isGoBadgeOffer = badgeData.guildJoinRequest;
    }
}

} // namespace
