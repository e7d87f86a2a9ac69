/*
 * Loads the code-entry panel prefab and a background prefab asynchronously, places both on this
 * view's panel, and exposes the code-entry component through codeInput. cmdCreate runs as a phased
 * command. Phase 0 starts both loads. Phase 1 returns early on each call until every request
 * reports done, then instantiates both prefabs and calls Done. cmdRelease and OnDestroy share
 * release_, which destroys whatever was created and nulls the fields.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation {
/**
 * コード入力ビュー.
 */
public class SimCodeInputView : SimPanelView {
  // パネルのリソースID.
  private enum ResourceType {
    CodeInput = 0,								//Assets/Sim Assets/Interfaces/Prefabs/Option/SimCodeInput.prefab
    BG,
    Num,
  };

  public SimUICodeInput codeInput{get{return codeInput_;}}
  private SysResourceRequest[] requests_;
  private SimUICodeInput codeInput_;
  private GameObject bgObject_;
  /// <summary>
  /// Indexed by ResourceType, so the path order must match the enum order; the array length comes
  /// from Num.
  /// </summary>
  private string[] ResourceNames = new string[(int)ResourceType.Num]{
    "Assets/Sim Assets/Interfaces/Prefabs/Option/SimCodeInput.prefab",
    "Assets/DLC/Bg/SimBg.prefab"
  };

//-----------------------------------------------------------
//SimCodeInputWindow経由で作成.
  public override void cmdCreate(){
    switch(phase){
    case 0:
    requests_ = new SysResourceRequest[(int)ResourceType.Num];
    for (int i=(int)ResourceType.CodeInput; i<(int)ResourceType.Num; i++) {
      requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
    }
    ++phase;
    break;
    
    case 1: 
    for (int i=(int)ResourceType.CodeInput; i<(int)ResourceType.Num; i++) {
      // Returning without Done leaves phase at 1, so the next call repeats this check until all
      // requests have finished.
      if (!requests_[i].isDone) {
        return;
      }
    }
    codeInput_ = SysUIPanelManager
    .Instantiate2d(panelId, 
                   SysUIAnchorType.CenterScale,
                   requests_[(int)ResourceType.CodeInput].prefab)
    .GetComponent<SimUICodeInput>();
    
    // Kept as a bare GameObject; release_ is the only code that uses it afterwards.
    bgObject_ = SysUIPanelManager.Instantiate2d(panelId,
                 SysUIAnchorType.Center,
                 requests_[(int)ResourceType.BG].prefab);
    
    Done();
    break;
    }
  }

  // 解放.
  public override void cmdRelease(){
    release_();
    Done();
  }

  // 解放.
  protected override void OnDestroy(){
    release_();
    base.OnDestroy();
  }
  protected void release_(){
    // Because each field is nulled after it is destroyed, a later call skips it. OnDestroy after
    // cmdRelease, or a release before creation finished, touches nothing that is already gone or
    // was never set.
    if (codeInput_ != null) {
      UnityEngine.Object.Destroy(codeInput_.gameObject);
      codeInput_ = null;
    }
    
    if (bgObject_ != null) {
      UnityEngine.Object.Destroy(bgObject_);
      bgObject_ = null;
    }
  }
}
}
