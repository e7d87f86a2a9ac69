/*
 * Builds the event quest ranking screen: once their five prefabs load, a scroll view, a ranking
 * header, a round tab and a reward button are placed on the view's panel. cmdSetup takes a ranking
 * list, a round and a range. It fills the header and tab, and creates up to ten cells from either
 * the guild list or the player list. When there are no rows and no first-place entry, it shows an
 * empty message chosen by round instead. release_ removes the message, destroys every instantiated
 * object and unloads the prefabs; both cmdRelease and OnDestroy call it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Simulation
{
public class SimEventQuestRankingView : SimPanelView
{
  /// <summary>
  /// リソース種別.
  /// </summary>
  private enum ResourceType
  {
    /// <summary>
    /// The values index ResourceNames and requests_, so their order must match the path array; Num
    /// is the count.
    /// </summary>
    ScrollView,
    Ranking,
    Cell,
    Tab,
    ButtonReward,
    Num,
  }
  
  private SimJsonRankingList2				jsonRanking_;
  private List<SimUIEventQuestRankingCell>	cells_			= new List<SimUIEventQuestRankingCell>();
  private DRAROTEC.SysResourceRequest[]			requests_;
  private GameObject						goScrollView_;
  private SimUIScrollView					scrollView_;
  private SimUIEventQuestRanking				ranking_;
  private SimUIButton						buttonReward_;
  private UILabel                           buttonRewardLabel_;
  private SimUIPvpRankingTab				tab_;
  private SimPvpRankingRound				round_;
  private SimPvpRankingRange				range_;
  /// <summary>
  /// Non-null only while an empty message is attached to the scroll view.
  /// </summary>
  private SimUIEmptyMessage					emptyMessage_		= null;
  
  private string[]							ResourceNames	=
  {
    "Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
    "Assets/Sim Assets/Interfaces/Prefabs/EventQuest/SimEventQuestRanking.prefab",
    "Assets/Sim Assets/Interfaces/Prefabs/EventQuest/SimEventQuestRankingCell.prefab",
    "Assets/Sim Assets/Interfaces/Prefabs/Pvp/Ranking/SimRankingTab2.prefab",
    "Assets/Sim Assets/Interfaces/Prefabs/Pvp/Ranking/SimMenuSubReward.prefab",
  };
	
	/// <summary>
	/// ランキング.
	/// </summary>
	public SimUIEventQuestRanking ranking
  {
    get { return ranking_; }
  }
  
	/// <summary>
	/// セル.
	/// </summary>
	public List<SimUIEventQuestRankingCell> cells
  {
    get { return cells_; }
  }
  
	/// <summary>
	/// トップ.
	/// </summary>
	public SimUIEventQuestRankingCell first
  {
    // Read from the ranking header, not from cells_.
    get { return ranking_.first; }
  }
  
	/// <summary>
	/// スクロールビュー.
	/// </summary>
	public UIScrollView scrollView
  {
    // Returns the inner UIScrollView held by the wrapper, not the wrapper itself.
    get { return scrollView_.scrollView; }
  }
  
	/// <summary>
	/// 報酬ボタン.
	/// </summary>
	public SimUIButton buttonReward
  {
    get { return buttonReward_; }
  }
  
	/// <summary>
	/// タブ.
	/// </summary>
	public SimUIPvpRankingTab tab
  {
    get { return tab_; }
  }
  
	/// <summary>
	/// 報酬ボタンテキスト.
	/// </summary>
	public UILabel buttonRewardLabel
  {
    get { return buttonRewardLabel_; }
  }

  //------------------------------------------------------------.
  //	ライフサイクル.
  //------------------------------------------------------------.
  /// <summary>
  /// 作成.
  /// </summary>
  public override void cmdCreate()
  {
    switch(phase)
    {
      case 0:
      {
        requests_				= new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
        for (var i = 0; i < (int)ResourceType.Num; i ++ )
        {
          requests_[i]			= DRAROTEC.SysResourceLoader.Load(ResourceNames[i]);
        }
        
        phase++;
      }
      break;
      
      case 1:
      {
        for (var i = 0; i < (int)ResourceType.Num; i ++ )
        {
          if(!requests_[i].isDone)
          {
            // An early return keeps phase 1, so the next call checks the loads again until every
            // one is done.
            return;
          }
        }
        // All four objects go onto this view's own panel with different anchors: the list is
        // centered, the reward button sits top right, and the header and tab sit at the top.
        goScrollView_				= DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center,		requests_[(int)ResourceType.ScrollView].prefab);
        scrollView_					= goScrollView_.GetComponent<SimUIScrollView>();
        buttonReward_				= DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.TopRight, requests_[(int)ResourceType.ButtonReward].prefab).GetComponent<SimUIButton>();
        ranking_					= DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Top, requests_[(int)ResourceType.Ranking].prefab).GetComponent<SimUIEventQuestRanking>();
        tab_						= DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Top, requests_[(int)ResourceType.Tab].prefab).GetComponent<SimUIPvpRankingTab>();
		
        // cmdCreate ends in phase 1; there is no later phase.
        Done();
      }
      break;
    }
  }
  
  /// <summary>
  /// セットアップ.
  /// </summary>
  public void cmdSetup()
  {
    switch(phase)
    {
      case 0:
      {
        // args[0] is the ranking list, and args[1] and args[2] are the round and the range, passed
        // as int and cast to their enums.
        jsonRanking_				= (SimJsonRankingList2)args[0];
		round_				        = (SimPvpRankingRound)(int)args[1];
        range_				        = (SimPvpRankingRange)(int)args[2];
        // The guild range uses the guild list and SetupGuild; every other range uses the player
        // list.
        if(range_ == SimPvpRankingRange.Guild)
        {
            ranking_.SetupGuild(jsonRanking_, range_);
        }
        else
        {
            ranking_.Setup(jsonRanking_, range_);
        }
        tab_.Setup(round_);
        
        scrollView_.ClearCells(true);
        // cells_ is emptied together with the scroll view, so it holds only the cells of this
        // setup.
        cells_.Clear();
        
		int	topCount				= 0;
		if(range_ == SimPvpRankingRange.Guild)
        {
            // At most ten cells are made, while WrapCell gets the full length: with 25 entries, 10
            // cells are created and WrapCell receives 25.
            topCount					= Math.Min(10, jsonRanking_.guildRanking.Length);
            scrollView_.WrapCell(true, jsonRanking_.guildRanking.Length);
            for(int i = 0; i < topCount; i ++ )
            {
                var cell				= DRAROTEC.SysGameObjectExtension.InstantiateAsChild(requests_[(int)ResourceType.Cell].prefab, goScrollView_.transform).GetComponent<SimUIEventQuestRankingCell>();
                scrollView_.AddCell(cell.GetComponent<SimUICell>());

                cell.Setup(jsonRanking_.guildRanking, i, range_);
                cells_.Add(cell);
            }
        }
        else
        {
            topCount					= Math.Min(10, jsonRanking_.ranking.Length);
            scrollView_.WrapCell(true, jsonRanking_.ranking.Length);
            for(int i = 0; i < topCount; i ++ )
            {
                var cell				= DRAROTEC.SysGameObjectExtension.InstantiateAsChild(requests_[(int)ResourceType.Cell].prefab, goScrollView_.transform).GetComponent<SimUIEventQuestRankingCell>();
                scrollView_.AddCell(cell.GetComponent<SimUICell>());

                cell.Setup(jsonRanking_.ranking, i, range_);
                cells_.Add(cell);
            }
        }

		// The screen counts as empty only when there are no rows and the first-place entry's
		// userId is 0. A list with no rows but with a first place still takes the normal branch.
		if(range_ == SimPvpRankingRange.Guild && topCount == 0 && jsonRanking_.firstGuildLeader.userId == 0)
        {
            SetEmptyMessage();
        }
		else
		if(range_ != SimPvpRankingRange.Guild && topCount == 0 && jsonRanking_.first.userId == 0)
        {
            SetEmptyMessage();
        }
        else
        {
            // A message left from an earlier empty setup is removed before the list is anchored
            // for rankings.
            if(emptyMessage_ != null)
            {
                SimUIEmptyMessage.RemoveMessage(scrollView_, emptyMessage_);
                emptyMessage_		= null;
            }
            scrollView_.SetAnchor(DRAROTEC.SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.PvPRanking);
        }

        // The position is reset in both the empty and the filled case.
        scrollView_.ResetPosition();
        
        Done();
      }
      break;
    }
  }

  /// <summary>
  /// エンプティメッセージ設定.
  /// </summary>
  private void SetEmptyMessage()
  {
    // Any existing message is removed first, so a repeated empty setup never stacks two messages.
    if(emptyMessage_ != null)
    {
        SimUIEmptyMessage.RemoveMessage(scrollView_, emptyMessage_);
        emptyMessage_				= null;
    }
    
    if(emptyMessage_ == null)
    {
        // The Last round shows the contest ranking message; every other round shows the PvP
        // ranking message.
        if(round_ == SimPvpRankingRound.Last)
        {
            emptyMessage_			= SimUIEmptyMessage.AddMessage(scrollView_, SimEmptyMessageType.contest_ranking);
        }
        else
        {
            emptyMessage_			= SimUIEmptyMessage.AddMessage(scrollView_, SimEmptyMessageType.pvp_ranking);
        }
    }
    // The empty case anchors with WithTab, while the filled case uses PvPRanking.
    scrollView_.SetAnchor(DRAROTEC.SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.WithTab);
  }

  /// <summary>
  /// 表示.
  /// </summary>
  public override void cmdShow()
  {
    // Forwards the whole args array, not args[0], to the base show.
    SelfCommand(base.cmdShow, args);
    Done();
  }

  /// <summary>
  /// 破棄.
  /// </summary>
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
  
  /// <summary>
  /// 解放.
  /// </summary>
  protected void release_()
  {
    if(goScrollView_ != null)
    {
      if(emptyMessage_ != null)
      {
          // The message is removed while scrollView_ is still set, because RemoveMessage needs it;
          // a few lines later it becomes null.
          SimUIEmptyMessage.RemoveMessage(scrollView_, emptyMessage_);
          emptyMessage_				= null;
      }
        
      Destroy(goScrollView_);
      goScrollView_					= null;
      scrollView_					= null;
    }
    
    if(buttonReward_ != null)
    {
      Destroy(buttonReward_.gameObject);
      buttonReward_					= null;
    }
    
    if(ranking_ != null)
    {
      Destroy(ranking_.gameObject);
      ranking_						= null;
    }
    
    if(tab_ != null)
    {
      Destroy(tab_.gameObject);
      tab_							= null;
    }
    
    // Prefabs are unloaded last, after every object made from them has been destroyed.
    if(requests_ != null)
    {
	  for (var i = 0; i < (int)ResourceType.Num; i ++ )
      {
        requests_[i].UnloadAsset();
      }
      
      requests_						= null;
    }
  }
}
}
