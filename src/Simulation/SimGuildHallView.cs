/*
 * Builds the guild hall menu: a scroll view holding one text cell for each menu entry the player's
 * guild position may use. cmdCreate loads two prefabs asynchronously and walks the five
 * SimGuildHallCellType values, asking createCell_ whether each is allowed. Each created cell's
 * button is numbered with its type value so the window can cast it back. The cell built for type
 * value 3 is kept apart, and its badge follows SimParamManager's join-request flag through
 * OnBadgeData.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

namespace Simulation { 
public class SimGuildHallView : SimPanelView
{
	//========================================================================
	//	const variables.
	//========================================================================
	//========================================================================
	//	Functions.
	//========================================================================
	private enum ResourceType : int {
		ScrollView,
		Cell,
		Num,
	};

	/// <summary>
	/// The order must match ResourceType, since the same index picks a name here and a request in
	/// requests_.
	/// </summary>
	string[]	ResourceNames = new string[] {
		"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellText.prefab"
	};

	public SimGuildHallView() {
	}

	//========================================================================
	//	variables.
	//========================================================================
	private DRAROTEC.SysResourceRequest[]	requests_;

	private UnityEngine.GameObject		goScrollView_;
	private SimUIScrollView				scrollView_;
	private List<SimUICellText>			cells_	= new List<SimUICellText>();
	private SimUICellText				cellOffer_;

	// properties.
	//========================================================================
	public List<SimUICellText> cells { 
		get {
			return cells_;
		}
	}		
	
	public SimUICellText GetCell(SimGuildHallCellType type) {
		return cells_[(int)type];
	}

	public SimUIScrollView scrollView { 
		get {
			return scrollView_;
		}
	}		

	// cmdCreate.
	//========================================================================
	// for ready.
	public override void cmdCreate() {
		// The position is read again on every phase call, though only phase 1 uses it.
		int guildPosition = (int) args[0];
		switch (phase) {
		case 0:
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
				// Returning leaves phase at 1 so the check repeats on the next call.
				if(!requests_[i].isDone) {
					return;
				}
			}

			goScrollView_	= DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab);
			scrollView_		= goScrollView_.GetComponent<SimUIScrollView>();
			scrollView_.autoCentering	= true;

            for (int cellType = 0; cellType < 5; ++cellType) {
                if (!createCell_(guildPosition, (SimGuildHallCellType)cellType))
                    continue;

                var cell            = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.Cell].prefab).GetComponent<SimUICellText>();
                // The text key is "guild_hall_" plus the lowercased enum name, so renaming an enum
                // member changes which text is looked up.
                cell.labelText.text = DRAROTEC.SysTextData.GetText("guild_hall_" + ((SimGuildHallCellType)cellType).ToString().ToLower());
                // buttonNo holds the enum value, not the list position, so skipped types leave
                // gaps in the numbering.
                cell.button.buttonNo = cellType;

                // adding cell.
                scrollView_.AddCell(cell);
                cells_.Add(cell);
                if (cellType == 3)
                {
                    cellOffer_ = cell;
                }
            }

            // Subscribed after the cells exist so the immediate call can set the badge on the kept
            // cell.
            SimParamManager.onBadgeData += OnBadgeData;
            OnBadgeData(SimParamManager.jsonBadgeData);
            ++phase;
			break;

		case 2:
			scrollView_.SetAnchor(DRAROTEC.SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.Normal);
			++phase;
			break;

		case 3:
			scrollView_.ResetPosition(true);

			Done();
			break;
		}
	}

	/// <summary>
	/// Returns false for the types hidden at the given position: a leader hides Secede, a sub
	/// leader hides Config, and a member or tactist hides Config, Member and Scout. Any other
	/// position value shows all five, and for a member only two of the five cells are built.
	/// </summary>
	bool createCell_(int guildPosition, SimGuildHallCellType cellType) {
		switch(guildPosition) {
		case GuildPositionDef.LEADER:
			if(cellType == SimGuildHallCellType.Secede) {
				return false;
			}
			break;

		case GuildPositionDef.SUB_LEADER:
			if(cellType == SimGuildHallCellType.Config) {
				return false;
			}
			break;

		case GuildPositionDef.MEMBER:
		case GuildPositionDef.TACTIST:
			if(cellType == SimGuildHallCellType.Config) {
				return false;
			}
			if(cellType == SimGuildHallCellType.Member) {
				return false;
			}
			if(cellType == SimGuildHallCellType.Scout) {
				return false;
			}
			break;
		}

		return true;
	}


	public override void cmdShow () {
        SelfCommand(base.cmdShow, args);
		Done();
	}
		
	//========================================================================
	// release.
	public override void cmdRelease() {
		release_();
		Done();
	}

	protected override void OnDestroy() {
		// release_ nulls what it frees, so running it again after cmdRelease skips both steps.
		SimParamManager.onBadgeData -= OnBadgeData;

		// release.
		release_();
		base.OnDestroy();
	}


	// Release not relative current state cache.
	protected void release_() {
		// destroy.
		if(goScrollView_ != null) {
			Destroy(goScrollView_);
			goScrollView_	= null;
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

        if (cellOffer_ != null)
        {
            cellOffer_.batchNotice = badgeData.guildJoinRequest;
        }
    }
}

} // namespace
