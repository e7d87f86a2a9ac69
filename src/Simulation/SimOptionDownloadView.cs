/*
 * Loads the option download panel prefab asynchronously, instantiates it on this view's panel, and
 * exposes its SimUIOptionDownload component through download. cmdCreate issues the load in phase 0
 * and falls straight into the phase 1 check in the same call. A load that finishes at once is
 * therefore used without waiting for another call. cmdShow defers to the base class, and
 * cmdRelease and OnDestroy both go through release_.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation {
/**
 * オプションのダウンロード用ビュー.
 */
public class SimOptionDownloadView : SimPanelView {
  // パネルのリソース種別ID.
  private enum ResourceType {
    SimOptionDownload = 0,						//Assets/Sim Assets/Interfaces/Prefabs/Download/SimOptionDownload.prefab
    Num,
  };
  
  private SysResourceRequest[] requests_;
  private SimUIOptionDownload download_;
  public SimUIOptionDownload download{get{return download_;}}
  
  // 作成.
  public override void cmdCreate() {
    switch (phase) {
    case 0:
      // リソースの作成要求.
      requests_ = new SysResourceRequest[(int)ResourceType.Num];
      for (int i=0; i<(int)ResourceType.Num; i++) {
        requests_[i] = SysResourceLoader.Load("Assets/Sim Assets/Interfaces/Prefabs/Download/SimOptionDownload.prefab", SysResourceLoadType.Async);
      }
      goto case 1;
    case 1:
      // Setting phase to 1 here keeps later calls in this check until every request is done.
      phase = 1;
      for (int i=0; i<(int)ResourceType.Num; i++) {
        if (!requests_[i].isDone) {
          return;
        }
      }
      download_ = SysUIPanelManager
        .Instantiate2d(panelId, 
          SysUIAnchorType.CenterScale,
          requests_[(int)ResourceType.SimOptionDownload].prefab)
        .GetComponent<SimUIOptionDownload>();
      Done();
      break;
    }
  }

  public override void cmdShow() {
    SelfCommand(base.cmdShow, args);
    Done();
  }

  // 解放.
  public override void cmdRelease() {
    release_();
    Done();
  }

  // 解放.
  protected override void OnDestroy() {
    release_();
    base.OnDestroy();
  }
  protected void release_() {
    // The null check and reset let both cmdRelease and OnDestroy run release_ without a second
    // Destroy on the same object.
    if (download_ != null) {
      UnityEngine.Object.Destroy(download_.gameObject);
      download_ = null;
    }
  }
}
} // namespace
