/*
 * Builds the login bonus window from two data objects passed in args: normal rewards in args[0]
 * and the continuation reward in args[1]. cmdCreate loads four prefabs asynchronously, then lays
 * out reward cells in a grid under the base panel's cellPos, one row per day entry. Hidden stamps
 * go over the cells of the day that matches the login day count. A separate cell, with an optional
 * hidden stamp, shows the continuation reward; when there is none, the total-bonus block is hidden
 * instead. cmdShow and cmdHide play the open animation forward or backward for one argument value
 * and defer to the base class otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation {
public class SimLoginBonusView : SimPanelView {
  /// <summary>
  /// Passed to SetDepth in cmdCreate as this panel's depth.
  /// </summary>
  const int bonusDispDay_ = 10;

  private SysResourceRequest[] requests_;
  private SimUILoginBonus base_;
  private SimUILoginBonusStamp[] stamps_;
  public SimUILoginBonus Base {get {return base_;}}

  private SimUILoginBonusStamp spStamp_;
  private SimJsonNormalLoginBonusData normal_;
  private SimJsonContinueLoginBonusData continuation_;
  private SimJsonLoginBonusRewardData[] rewards_;
  private List<SimUICellLoginBonus> cell_ = new List<SimUICellLoginBonus>();
  private int dayLogin_;
  public List<SimUICellLoginBonus> Cell {get {return cell_;}}
  public SimUILoginBonusStamp[] Stamps {get {return stamps_;}}
  public SimUILoginBonusStamp SpStamp {get {return spStamp_;}}
  private SimUICellLoginBonus spCell_;
  public SimUICellLoginBonus SpCell {get {return spCell_;}}

  /// <summary>
  /// Indexed by ResourceType, so the path order must match the enum order.
  /// </summary>
  private string[] ResourceNames = new string[(int)ResourceType.Num]{
    "Assets/Sim Assets/Interfaces/Prefabs/Login/SimLoginBonus.prefab",
    "Assets/Sim Assets/Interfaces/Prefabs/Login/SimLoginBonusStamp.prefab",
    "Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellLoginBonus.prefab",
    "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab"
  };

  // リソースの種類ID.
  private enum ResourceType {
    Base,                                         // ログインボーナスのプレハブへのパス.
    Stamp,                                        // スタンプのプレハブへのパス.
    Cell,                                         // セルのプレハブへのパス.
    GearIcon,                                     // ギアアイコンのプレハブへのパス.
    Num,
  };

  public override void cmdCreate() {
    switch (phase) {
    case 0:
      normal_ = (SimJsonNormalLoginBonusData)args[0];
      continuation_ = (SimJsonContinueLoginBonusData)args[1];
      SetDepth(bonusDispDay_);
      requests_ = new SysResourceRequest[(int)ResourceType.Num];
      for (int i=0; i<(int)ResourceType.Num; i++) {
        requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
      }
      ++phase;
      break;
    case 1:
      // Stays in phase 1 until every load reports done; no object is built before then.
      for (int i=0; i<(int)ResourceType.Num; i++) {
        if (!requests_[i].isDone) {
          return;
        }
      }
      base_ = SysUIPanelManager.Instantiate2d(
        panelId,
        SysUIAnchorType.CenterScale,
        requests_[(int)ResourceType.Base].prefab).GetComponent<SimUILoginBonus>();
      rewards_ = normal_.rewards;
      dayLogin_ = normal_.days;
      // Layout cursor: posX moves right for each reward within a day, and posY moves down for each
      // day.
      float posX = 0.0f;
      float posY = 0.0f;
      for(int i = 0; i < rewards_.Length; i++){
        for(int j = 0; j < rewards_[i].rewards.Length; j++){
          SimUICellLoginBonus cell = requests_[(int)ResourceType.Cell].prefab.InstantiateAsChild(base_.cellPos).GetComponent<SimUICellLoginBonus>();
          cell.SetupIcon(rewards_[i].rewards[j].itemId, rewards_[i].rewards[j].num, rewards_[i].rewards[j].itemParameter);
          // Each cell is placed at the current cursor position relative to cellPos.
          cell.gameObject.transform.localPosition = new Vector3(posX, posY);
          cell_.Add(cell);
          // Only the day equal to normal_.days gets stamps. The array is sized by that day's
          // reward count, and each stamp sits at its cell's position, created inactive.
          if(dayLogin_ == rewards_[i].day){
            if(stamps_ == null)stamps_ = new SimUILoginBonusStamp[rewards_[i].rewards.Length];
            SimUILoginBonusStamp stamp = requests_[(int)ResourceType.Stamp].prefab.InstantiateAsChild(base_.cellPos).GetComponent<SimUILoginBonusStamp>();
            stamp.gameObject.SetActive(false);
            stamp.gameObject.transform.localPosition = new Vector3(posX, posY);
            stamps_[j] = stamp;
          }
          // For example, with cell width 100 and cellXMargin 10, three rewards in one day land at
          // x = 0, 110 and 220.
          posX += cell.width + base_.cellXMargin;
        }
        posX = 0.0f;
        // After each day the cursor returns to x 0 and drops by the height of cell_[0], the first
        // cell built, plus cellYMargin; every row uses that one height.
        posY -= cell_[0].height + base_.cellYMargin;
      }
      // An itemId of 0 means there is no continuation reward: the special cell is skipped and the
      // totalBonus block is hidden.
      if(continuation_.reward.itemId != 0){
        base_.numBonusDate = continuation_.days;
        spCell_ = requests_[(int)ResourceType.Cell].prefab.InstantiateAsChild(base_.posBonusCell).GetComponent<SimUICellLoginBonus>();
        SimUICellLoginBonus cell = spCell_;
        cell.isGet = false;
        cell.SetupIcon(continuation_.reward.itemId, continuation_.reward.num, continuation_.reward.itemParameter);
        // The continuation stamp is created, inactive, only when continuation_.days is 0.
        if(continuation_.days == 0){
          SimUILoginBonusStamp stamp = requests_[(int)ResourceType.Stamp].prefab.InstantiateAsChild(base_.posBonusCell).GetComponent<SimUILoginBonusStamp>();
          stamp.gameObject.SetActive(false);
          spStamp_ = stamp;
        }
        // The label is the day count followed by the login_date text; for example, days 3 gives 3
        // followed by that text.
        cell.strDate = continuation_.days + SysTextData.GetText("login_date");
      }else{
        base_.totalBonus.SetActive(false);
      }
      ++phase;
      break;
    // An extra phase, so Done comes on the call after building finishes.
    case 2:
      Done();
      break;
    }
  }

  public override void cmdShow() {
    switch (phase) {
    case 0:
      // Only when args[0] is 7 does this view run its own open animation; any other value goes to
      // the base cmdShow and finishes at once.
      if((int)args[0] != 7){
        SelfCommand(base.cmdShow, args);
        Done();
        return;
      }
      ShowPanel();
      base_.gameObject.SetActive(true);
      base_.animeOpen.PlayForward("common_window_01");
      ++phase;
      break;
    case 1:
      // Polls on each call until the common_window_01 animation stops, then finishes.
      if (base_.animeOpen.IsAnimating("common_window_01")) {
        return;
      }
      Done();
      break;
    }
  }

  public override void cmdHide() {
    switch (phase) {
    case 0:
      // Same scheme as cmdShow, keyed on 8: the open animation is played in reverse to close the
      // window.
      if((int)args[0] != 8){
        SelfCommand(base.cmdHide, args);
        Done();
        return;
      }
      base_.animeOpen.PlayReverse("common_window_01");
      ++phase;
      break;
    case 1:
      if (base_.animeOpen.IsAnimating("common_window_01")) {
        return;
      }
      Done();
      break;
    }
  }

  public override void cmdRelease() {
    release_();
    Done();
  }

  protected override void OnDestroy() {
    release_();
    base.OnDestroy();
  }

  protected void release_() {
    // Each branch nulls its field after destroying it, so running release_ from both cmdRelease
    // and OnDestroy skips what is already gone.
    if (base_ != null) {
      UnityEngine.Object.Destroy(base_.gameObject);
      base_ = null;
    }
    if (stamps_ != null) {
      foreach (SimUILoginBonusStamp s in stamps_) {
        UnityEngine.Object.Destroy(s.gameObject);
      }
      stamps_ = null;
    }
    if (spStamp_ != null) {
      UnityEngine.Object.Destroy(spStamp_.gameObject);
      spStamp_ = null;
    }
    // releaseData_ is called on every grid cell before the list is cleared, so a later build
    // starts from an empty list.
    foreach (SimUICellLoginBonus c in cell_) {
      c.releaseData_();
    }
    cell_.Clear();
    if (spCell_ != null) {
      spCell_.releaseData_();
      UnityEngine.Object.Destroy(spCell_.gameObject);
      spCell_ = null;
    }
  }
}
}
