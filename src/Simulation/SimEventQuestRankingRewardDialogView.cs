/*
 * Loads a reward-dialog prefab and a reward-cell prefab, shows the dialog on the dialog panel, and
 * fills its scroll view with one cell per entry of the point, time or guild reward list. The
 * owning window sets the three reward arrays before cmdCreate reaches its third phase, because
 * that phase reads the point list to build the first page. cmdTabChange rebuilds the cells from
 * the list that matches the tab number and swaps the detail text. release_ unloads the prefabs and
 * destroys the dialog, and it runs from both cmdRelease and OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Simulation
{
public class SimEventQuestRankingRewardDialogView : SimPanelView
{
  /// <summary>
  /// リソース.
  /// </summary>
  private enum ResourceType
  {
    /// <summary>
    /// The enum values double as indexes into ResourceNames and requests_, so their order must
    /// match the path array.
    /// </summary>
    SimPvPRewardWindow,
    SimGvgRewardCell,

    /// <summary>
    /// Num is the resource count, used as the array size and the loop bound.
    /// </summary>
    Num,
  }
  
  private DRAROTEC.SysResourceRequest[]			requests_;
  private GameObject						goRewardDialog_;
  private SimUIGvgBonusDialogWindow         rewardDialog_;
  private SimUIScrollView					scrollView_;
  private SimJsonGvGRewardData[]			pointRewardData_;
  private SimJsonGvGRewardData[]			timeRewardData_;
  private SimJsonGvGRewardData[]			guildRewardData_;
  
  /// <summary>
  /// Paths are indexed by ResourceType: index 0 is the dialog prefab and index 1 is the cell
  /// prefab. The array length must equal ResourceType.Num or the load loop in cmdCreate goes out of
  /// range.
  /// </summary>
  private string[]							ResourceNames	=
  {
    "Assets/Sim Assets/Interfaces/Prefabs/Quest/SimEventQuestRankingRewardTabWindow.prefab",
    "Assets/Sim Assets/Interfaces/Prefabs/Guild/RewardDialog/SimGvgRewardCell.prefab",
  };

  /// <summary>
  /// Holds only the cells of the page now shown; it is emptied before each rebuild, so button
  /// numbers restart at 0.
  /// </summary>
  private List<SimUIGvgRewardCell>			cellList_		= new List<SimUIGvgRewardCell>();
	
	/// <summary>
	/// 報酬ダイアログ.
	/// </summary>
	public SimUIGvgBonusDialogWindow rewardDialog
  {
    get { return rewardDialog_; }
  }
  
	/// <summary>
	/// ポイント報酬データ.
	/// </summary>
	public SimJsonGvGRewardData[] pointRewardData
  {
    get { return pointRewardData_; }
    set { pointRewardData_ = value; }
  }
  
	/// <summary>
	/// 時間報酬データ.
	/// </summary>
	public SimJsonGvGRewardData[] timeRewardData
  {
    get { return timeRewardData_; }
    set { timeRewardData_ = value; }
  }
  
	/// <summary>
	/// ギルド報酬データ.
	/// </summary>
	public SimJsonGvGRewardData[] guildRewardData
  {
    get { return guildRewardData_; }
    set { guildRewardData_ = value; }
  }
	
  public override void cmdCreate()
  {
    switch(phase)
    {
      // Each call runs one phase; phase 0 starts every load and moves on without waiting for them.
      case 0:
      {
        requests_							= new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
        for (var i = 0; i < (int)ResourceType.Num; i ++ )
        {
          requests_[i]                      = DRAROTEC.SysResourceLoader.Load(ResourceNames[i]);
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
            // Returning without advancing phase keeps the command in phase 1, so the next call
            // checks the loads again until all are done.
            return;
          }
        }
        
        // ダイアログ.
		goRewardDialog_					= DRAROTEC.SysUIPanelManager.Instantiate2d(DRAROTEC.SysUIPanelId.Dialog, DRAROTEC.SysUIAnchorType.CenterScale, requests_[(int)ResourceType.SimPvPRewardWindow].prefab);
        rewardDialog_					= goRewardDialog_.GetComponent<SimUIGvgBonusDialogWindow>();
        scrollView_						= rewardDialog_.scrollView;
        // Both the wrapper and the inner scroll view are moved to the Dialog layer; setting only
        // one would leave the other on its prefab layer.
        scrollView_.overrideBounds		= true;
        scrollView_.gameObject.layer	= LayerMask.NameToLayer("Dialog");
        scrollView_.scrollView.gameObject.layer		= LayerMask.NameToLayer("Dialog");
        
        phase++;
      }
      break;
      
      case 2:
      {
        // Builds the first page from pointRewardData_ to match tab 0, which is selected next; a
        // null array here throws in the foreach.
        cmdScrollView();
        rewardDialog_.ChangeTab(0);
        rewardDialog_.labelDetail.text	= DRAROTEC.SysTextData.GetText("quest_ranking_reward_dialog_detail");
        
        phase++;
      }
      break;
      
      case 3:
      {
        Done();
      }
      break;
    }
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
    // OnDestroy also releases, so a view destroyed without cmdRelease still unloads its prefabs;
    // the null checks in release_ make the request and cell-list steps run at most once.
    release_();
    base.OnDestroy();
  }
  
  /// <summary>
  /// 解放.
  /// </summary>
  protected void release_()
  {
    if(requests_ != null)
    {
	  for (var i = 0; i < (int)ResourceType.Num; i ++ )
      {
        requests_[i].UnloadAsset();
      }
      
      // Nulling requests_ marks the assets as released for any later call.
      requests_							= null;
    }
    
    if(goRewardDialog_ != null)
    {
      Destroy(goRewardDialog_);
      rewardDialog_						= null;
    }
    
	if(cellList_ != null)
    {
      cellList_.Clear();
      cellList_						= null;
    }
  }
  
  /// <summary>
  /// タブ変更.
  /// </summary>
  public void cmdTabChange()
  {
    switch(phase)
    {
      case 0:
      {
		// args[0] is the tab number: 0 is point, 1 is time and 2 is guild. Any other value still
		// switches the tab but leaves the cells and the detail text as they were.
		int		tabNo				= (int)args[0];
        rewardDialog_.ChangeTab(tabNo);
        switch(tabNo)
        {
          case 0:
          {
            setScrollView(pointRewardData_);
            rewardDialog_.labelDetail.text	= DRAROTEC.SysTextData.GetText("quest_ranking_reward_dialog_detail");
		  }
		  break;
          
          case 1:
          {
            setScrollView(timeRewardData_);
            rewardDialog_.labelDetail.text	= DRAROTEC.SysTextData.GetText("quest_time_ranking_reward_dialog_detail");
		  }
		  break;
          
          case 2:
          {
            setScrollView(guildRewardData_);
            rewardDialog_.labelDetail.text	= DRAROTEC.SysTextData.GetText("quest_guild_ranking_reward_dialog_detail");
		  }
		  break;
        }
        // Phase 1 ends the command on the next call.
        phase++;
      }
      break;
      
      case 1:
      {
        Done();
      }
      break;
    }
  }

  /// <summary>
  /// スクロールビュー.
  /// </summary>
  public void cmdScrollView()
  {
    scrollView_.ClearCells(true);
    cellList_.Clear();
    
    int					j			= 0;
    foreach(var rewardData in pointRewardData_)
    {
	  // Each cell is made as a child of the inner scroll view's transform and registered with the
	  // wrapper. Its button number is its index, so the third reward gets buttonNo 2.
	  cellList_.Add(DRAROTEC.SysGameObjectExtension.InstantiateAsChild(requests_[(int)ResourceType.SimGvgRewardCell].prefab, scrollView_.scrollView.transform).GetComponent<SimUIGvgRewardCell>());
	  cellList_[j].Setup(rewardData);
      cellList_[j].button.buttonNo	= j;
      SimUICell uiCell				= cellList_[j].GetComponent<SimUICell>();
      scrollView_.AddCell(uiCell);
      
	  j++;
	}
      
    // Reset and anchoring come after all cells are added, so they act on the full list.
    scrollView_.ResetPosition();
	scrollView_.SetAnchor(rewardDialog_.scrollRoot, SimUIScrollView.AnchorType.Normal);
  }
  
  /// <summary>
  /// スクロール位置リセット
  /// </summary>
  public void ResetScroll()
  {
    // Called by the window at the start of each input loop to put the list back at its start.
    scrollView_.ResetPosition();
    
    scrollView_.SetAnchor(rewardDialog_.scrollRoot, SimUIScrollView.AnchorType.Normal);
  }

  /// <summary>
  /// スクロールビューセットアップ.
  /// </summary>
  private void setScrollView(SimJsonGvGRewardData[] rewardData)
  {
    // Same build as cmdScrollView, but for whichever list the tab chose; the array must not be
    // null.
    scrollView_.ClearCells(true);
    cellList_.Clear();
    
    int					j			= 0;
    foreach(var data in rewardData)
    {
	  cellList_.Add(DRAROTEC.SysGameObjectExtension.InstantiateAsChild(requests_[(int)ResourceType.SimGvgRewardCell].prefab, scrollView_.scrollView.transform).GetComponent<SimUIGvgRewardCell>());
	  cellList_[j].Setup(data);
      cellList_[j].button.buttonNo	= j;
      SimUICell uiCell				= cellList_[j].GetComponent<SimUICell>();
      scrollView_.AddCell(uiCell);
      
	  j++;
	}
      
    scrollView_.ResetPosition();
	scrollView_.SetAnchor(rewardDialog_.scrollRoot, SimUIScrollView.AnchorType.Normal);
  }
}
}
