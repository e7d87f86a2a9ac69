/*
 * Shows the ending variant of the title screen with a phase-numbered state machine in cmdEntry. It
 * fades to black, loads five prefabs asynchronously from the Resources title folder, and
 * instantiates the TitleEnding prefab and the version panel. It then fades in and waits for the
 * logo animation, which a touch can skip. Once the animation stops, phase 2 just breaks on each
 * call; cmdEntry has no button handling and never calls Done. OnDestroy destroys both panels,
 * unloads every request and releases the loading lock.
 */
using UnityEngine;
using System.Runtime.Serialization.Json;
using Rpg;

using DRAROTEC;

namespace Simulation
{
  /// <summary>
	/// タイトルシーケンス操作.
	/// </summary>
  public class SimSeqTitleTopEnding : SysSequenceBase
  {
    ////////////////////////////////////////////////////////////////
    // 定数.
    ////////////////////////////////////////////////////////////////
    private enum ButtonType
    {
      None,       // なし.
      GameStart,  // ゲーム開始.
      Transfer,   // データ引き継ぎ.
      GoogleSignIn,
      GoogleSignOut,
      CacheClear, // キャッシュクリア.
    };

    /// <summary>
    /// Member names double as prefab file names and ordinals as indexes into requests_. Only
    /// TitleEnding and TitleVersion are instantiated here, but every entry is loaded and later
    /// unloaded.
    /// </summary>
    private enum ResourceType {
      TitleEnding,
      TitleVersion,
      TitleTransferButton,
      CriLogo,
      GoogleSignIn,

      Num,
    }

    ////////////////////////////////////////////////////////////////
    // メンバ.
    ////////////////////////////////////////////////////////////////
    private SysResourceRequest[] requests_;
    private SimUITitle title_;
    private SimUITitleVersion version_;
    private SimLoadingAccess loading_;

    ////////////////////////////////////////////////////////////////
    // パブリックメソッド.
    ////////////////////////////////////////////////////////////////
    public SimSeqTitleTopEnding()
      : base()
    {
      this.loading_ = new SimLoadingAccess(false);
    }
    ////////////////////////////////////////////////////////////////
    // プロテクトメソッド.
    ////////////////////////////////////////////////////////////////
    protected override void OnDestroy() {
      if(this.title_ != null) {
        Destroy(this.title_.gameObject);
        this.title_ = null;
      }

      if(this.version_ != null) {
        Destroy(this.version_.gameObject);
        this.version_ = null;
      }


      if(this.requests_ != null) {
        for(int i = 0; i < this.requests_.Length; ++i) {
          // Phase 0 fills every slot, so each entry can be unloaded without a null check.
          this.requests_[i].UnloadAsset();
        }
        this.requests_ = null;
      }

      if(this.loading_ != null) {
        this.loading_.Unlock();
        this.loading_ = null;
      }
      base.OnDestroy();
    }

    ////////////////////////////////////////////////////////////////
    // privateメソッド.
    ////////////////////////////////////////////////////////////////
    /// @brief 行動の定義.
    protected override void cmdEntry()
    {
      switch( this.phase ) {
      case 0:
        this.phase = 0;
        this.WaitSequence(new SysSeqFadeBlackImmediate());

        this.requests_ = new SysResourceRequest[(int)ResourceType.Num];
        for(int i = 0; i < (int)ResourceType.Num; ++i) {
          // For example, ResourceType.TitleEnding yields
          // Assets/Resources/Title/TitleEnding.prefab.
          this.requests_[i] = SysResourceLoader.Load("Assets/Resources/Title/" + ((ResourceType)i).ToString() + ".prefab", SysResourceLoadType.Async);
        }
        this.phase = 1;
        break;

      case 1:   // ロード待ち.
        for(int i = 0; i < (int)ResourceType.Num; ++i) {
          // Returning while any request is unfinished keeps the phase at 1 until all five have
          // loaded.
          if(this.requests_[i].isDone == false) {
            return;
          }
        }
        this.title_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Center, this.requests_[(int)ResourceType.TitleEnding].prefab).GetComponent<SimUITitle>();
        this.version_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Top, this.requests_[(int)ResourceType.TitleVersion].prefab).GetComponent<SimUITitleVersion>();
        this.version_.Setup();


        this.WaitSequence(new SysSeqFadeClear(0.2f));
        this.phase = 2;
        break;

      case 2:   // ロゴアニメ消化待ち.
        if(SimTouch.isTouchBegin) {
          // Setting the clip time to its length ends the animation, so isPlaying turns false on a
          // later check.
          this.title_.anime["title_logo"].time = this.title_.anime["title_logo"].length;
        }
        if(this.title_.anime.isPlaying) {
          return;
        }
        // After the animation the phase stays at 2, so each later call repeats only these checks.
        break;
      }
    }

    /// <summary>プラットフォームIDの取得.</summary>
    private int getPlatform_() {
      return 2;
    }

  }
}
