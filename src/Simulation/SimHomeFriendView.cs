/*
 * Builds and owns the home friend ranking carousel and its surrounding panels. cmdCreate starts
 * async loads for all prefabs and, once every load is done, creates the ranking buttons,
 * backgrounds and a hidden profile panel, then calls UpdateRanking. UpdateRanking rebuilds the
 * looping carousel with five character cells and can be called again with new data. centerChara
 * finds the cell nearest the scroll position, cmdScrollRanking tweens the scroll view to a chosen
 * rank, and release_ destroys every created object and unloads the requests on release and on
 * destroy.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
  public class SimHomeFriendView : SimPanelView
  {
    /// <summary>
    /// MaxCellNum is the cell count in every rebuild; MinCellNum is the smallest loop length.
    /// </summary>
    private const int MaxCellNum = 5;
    private const int MinCellNum = 3;
    private UITweener tweener_;
    private SysResourceRequest[] requests_;
    private SimUIHomeRanking homeRanking_;
    private SimUICharaProfileEasy profileEasy_;
    private SimUIRankingButtons rankingButtons_;

    /// <summary>
    /// Both come from the create args; selfRankingIndex_ sets the starting rank of the first cell
    /// and is the reference point for cmdScrollRanking.
    /// </summary>
    private SimJsonPlayerData[] playerDatas_;
    private int selfRankingIndex_;

    private GameObject goBgHome03_;
    private GameObject goBgHome04_;

    /// <summary>
    /// Shared with SimHomeFriendProfileWindow through charas, which reads and moves these cells.
    /// </summary>
    private List<SimUIHomeCharaCenter> charas_ = new List<SimUIHomeCharaCenter>();

    #region Property

    public SimUICharaProfileEasy   profileEasy {
      get {
        return profileEasy_;
      }
    }

    public SimUIHomeRanking   homeRanking {
      get {
        return homeRanking_;
      }
    }

    public SimUIRankingButtons rankingButtons
    {
      get
      {
        return rankingButtons_;
      }
    }

    public List<SimUIHomeCharaCenter> charas {
      get {
        return charas_;
      }
    }

    #endregion
    #region Local property

    public int rankingLength { get; set; }
    public int cellNum { get; set; }

    /// <summary>
    /// Picks the cell whose x plus the scroll view x is closest to zero, keeping the first on ties
    /// and returning null with no cells. Example: scroll at -400 and cells at 200, 400, 600 give
    /// diffs 200, 0, 200, so the cell at 400 wins.
    /// </summary>
    public SimUIHomeCharaCenter centerChara {
      get {
        SimUIHomeCharaCenter chara = null;
        var minDiff = 0f;
        var center= homeRanking.scrollView.transform.localPosition.x;
        foreach (var c in charas) {
          var diff = Mathf.Abs(c.transform.localPosition.x + center);
          if (chara == null || diff < minDiff) {
            chara = c;
            minDiff = diff;
          }
        }

        return chara;
      }
    }

    #endregion

    /// <summary>
    /// Order must match ResourceNames; Num is the count and the size of requests_.
    /// </summary>
    enum ResourceType
    {
      SimCharaProfileEasy,
      SimHomeCharaCenter,
      SimHomeRanking,
      SimMainRanking,
      BgHome03,
      BgHome04,
      Num,
    }

    private string[] ResourceNames = new string[] {
      "Assets/Sim Assets/Interfaces/Prefabs/Home/Friend/SimCharaProfileEasy.prefab",
      "Assets/Sim Assets/Interfaces/Prefabs/Home/Friend/SimHomeCharaCenter.prefab",
      "Assets/Sim Assets/Interfaces/Prefabs/Home/Friend/SimHomeRanking.prefab",
      "Assets/Sim Assets/Interfaces/Prefabs/Home/Friend/SimMainRanking.prefab",
      "Assets/Sim Assets/Interfaces/Prefabs/Home/Quest/SimBgHome03.prefab",
      "Assets/Sim Assets/Interfaces/Prefabs/Home/Quest/SimBgHome04.prefab",
    };

    #region SimViewBase

    public override void cmdCreate()
    {
      switch (phase) {
        case 0: {
          // args[0] is the player's own ranking index and args[1] the player data array.
          selfRankingIndex_ = (int) args[0];
          playerDatas_ = (SimJsonPlayerData[]) args[1];
          requests_= new SysResourceRequest[(int) ResourceType.Num];
          for (int i = 0; i < (int) ResourceType.Num; i++) {
            requests_[i]= SysResourceLoader.Load( ResourceNames[i], SysResourceLoadType.Async, false );
          }
          phase++;
          break;
        }
        case 1: {
          // Returns each frame until every request is done, so no prefab is used before it has
          // loaded.
          for (int i = 0; i < (int) ResourceType.Num; i++) {
            if (!requests_[i].isDone) {
              return;
            }
          }
          rankingButtons_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Top, requests_[(int) ResourceType.SimMainRanking].prefab).GetComponent<SimUIRankingButtons>();
          rankingButtons_.buttonMemberType = SimParamManager.showGuildMemberOnHome ? RankingMemberButtonType.Guild : RankingMemberButtonType.Friend;
          // The member button is only enabled when the local guildStatus is 2.
          rankingButtons_.buttonMember.isEnable = (SimParamManager.jsonPlayerData.guildStatus == 2);

          goBgHome03_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.CenterScale, requests_[(int) ResourceType.BgHome03].prefab);
          goBgHome04_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Bottom, requests_[(int) ResourceType.BgHome04].prefab);
          profileEasy_   = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Top, requests_[(int) ResourceType.SimCharaProfileEasy].prefab).GetComponent<SimUICharaProfileEasy>();
          // Hidden until the profile window turns it on.
          profileEasy_.gameObject.SetActive(false);

          UpdateRanking(selfRankingIndex_, playerDatas_);

          Done();
          break;
        }
      }
    }
    
    public void UpdateRanking(int selfRankingIndex, SimJsonPlayerData[] playerDatas)
    {
      // The cells are children of the old ranking's wrap content, so destroying it removes them
      // before the list is cleared.
      if (homeRanking_ != null) {
        Destroy(homeRanking_.gameObject);
        homeRanking_ = default(SimUIHomeRanking);
      }
      charas_.Clear();

      // Needs rankingButtons_, so this only works after cmdCreate has created it.
      rankingButtons_.buttonMemberType = SimParamManager.showGuildMemberOnHome ? RankingMemberButtonType.Guild : RankingMemberButtonType.Friend;
      
      homeRanking_  = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Top, requests_[(int) ResourceType.SimHomeRanking].prefab).GetComponent<SimUIHomeRanking>();
      var parent = homeRanking_.wrapContent.transform;

      rankingLength = playerDatas.Length;
      // Loop length is entries plus one, at least 3. Example: 4 players give 5 and 1 player gives
      // 3; cell i shows (i + self) % loop, so with self 3 and loop 5 the cells show 3, 4, 0, 1, 2.
      var wrapNum = rankingLength + 1;
      wrapNum = Math.Max(MinCellNum, wrapNum);
      cellNum = MaxCellNum;
      for (var i = 0; i < cellNum; i++) {
        var chara = requests_[(int) ResourceType.SimHomeCharaCenter].prefab.InstantiateAsChild(parent).GetComponent<SimUIHomeCharaCenter>();
        chara.Setup(playerDatas, (i + selfRankingIndex) % wrapNum, i);
        chara.transform.parent= parent;
        charas_.Add(chara);
      }

      // Loop length and cell count are set before sorting so the wrap content orders cells with
      // the new values.
      homeRanking_.wrapContent.loopLength = wrapNum;
      homeRanking_.wrapContent.cellNum = cellNum;
      homeRanking_.wrapContent.SortBasedOnScrollMovement();
    }

    public override void cmdShow()
    {
      SelfCommand(base.cmdShow, args);
      Done();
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

    #endregion

    #region Local

    /// <summary>
    /// Each field is checked and cleared after destruction, so a second run on release then destroy
    /// finds nothing left to free.
    /// </summary>
    protected void release_()
    {
      if (rankingButtons_ != null) {
        Destroy(rankingButtons_.gameObject);
        rankingButtons_ = default(SimUIRankingButtons);
      }
      if (homeRanking_ != null) {
        Destroy(homeRanking_.gameObject);
        homeRanking_ = default(SimUIHomeRanking);
      }
      if (profileEasy_ != null) {
        Destroy(profileEasy_.gameObject);
        profileEasy_ = default(SimUICharaProfileEasy);
      }
      if (goBgHome03_ != null) {
        Destroy(goBgHome03_);
        goBgHome03_ = null;
      }
      if (goBgHome04_ != null) {
        Destroy(goBgHome04_);
        goBgHome04_ = null;
      }
      if (requests_ != null) {
        for (int i = 0; i < (int) ResourceType.Num; i++) {
          requests_[i].UnloadAsset();
        }
        requests_ = null;
      }
      foreach (var chara in charas_) {
        Destroy(chara.gameObject);
      }
      charas_.Clear();
    }

    public void cmdScrollRanking()
    {
      // args[0] is the target ranking index; it is read again in every phase.
      var selRankingIdx = (int) args[0];

      switch (phase) {
        case 0: {
          homeRanking.centerOnChild.enabled = false;
          // Each rank occupies 200 units, so one full loop is loopLength times 200.
          var loopWidth = (int) (homeRanking_.wrapContent.loopLength * 200f);
          var scroll = homeRanking.scrollView.transform.localPosition.x;

          // Target is the offset from the own rank times -200 plus whole loops already scrolled,
          // then shifted by a loop to stay within half a loop. Example: loop 1000, self 0, target
          // 3, scroll -50 gives -600, which is 550 away, so it becomes 400.
          var posx = (selRankingIdx - selfRankingIndex_) * -200f + (((int) scroll) / loopWidth) * loopWidth;

          if (posx - scroll < -loopWidth / 2f) {
            posx += loopWidth;
          }

          if (posx - scroll > loopWidth / 2f) {
            posx -= loopWidth;
          }

          var posTo = homeRanking.scrollView.transform.localPosition;
          posTo.x = posx;
          // Duration is distance over 2600 units per second; the 450 unit move above takes about
          // 0.17 seconds.
          var secs = Mathf.Abs((posTo.x - scroll) / 2600f);
          tweener_= TweenScrollViewPosition.Begin(homeRanking.scrollView.gameObject, secs, posTo);
          tweener_.method = UITweener.Method.EaseOut;

          phase++;
          break;
        }
        case 1: {
          // Centering stays off until the tween ends so it cannot fight the scroll.
          if (tweener_.enabled) {
            return;
          }
          homeRanking.centerOnChild.enabled = true;
          Done();
          break;
        }
      }
    }

    #endregion
  }
}
