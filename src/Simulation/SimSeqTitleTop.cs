/*
 * Runs the title screen as a phase-numbered state machine in cmdEntry. It fades to black, starts
 * the title music and loads five prefabs asynchronously, then shows the title and version panels
 * and waits for the logo animation, which a touch can skip, before adding the bottom panels.
 * Button handlers only record which button was pressed in buttonType_. Phase 101 polls that field,
 * unhooks the handlers and routes through the policy check (102–104) to registration/login
 * (200/400/500), transfer (600), sign-in or sign-out (700/800), cache clear (1000) or the quit
 * dialog (900). Most paths end back at phase 100, which rehooks the handlers. Sub-sequences
 * started with WaitSequence report through lastRequest.result, which the following phase reads.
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
  public class SimSeqTitleTop : SysSequenceBase
  {
    ////////////////////////////////////////////////////////////////
    // 定数.
    ////////////////////////////////////////////////////////////////
    private enum ButtonType
    {
      /// <summary>
      /// None means nothing pressed since phase 100 last reset it; phase 101 keeps looping while
      /// the value stays None.
      /// </summary>
      None,       // なし.
      GameStart,  // ゲーム開始.
      Transfer,   // データ引き継ぎ.
      GoogleSignIn,
      GoogleSignOut,
      CacheClear, // キャッシュクリア.
    };

    /// <summary>
    /// Each member name is also the prefab file name built in phase 0, and its ordinal indexes
    /// requests_; Num must stay last because it sizes the array and bounds both loops.
    /// </summary>
    private enum ResourceType {
      Title,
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
    /// <summary>
    /// Holds the game-start button and the logo animation; it is null until phase 1 instantiates
    /// it.
    /// </summary>
    private SimUITitle title_;
    private SimUITitleVersion version_;
    private SimUITitleTransferButton button_;
    private SimUIGoogleButton google_;
    private GameObject goCRI_;
    
    /// <summary>
    /// Written only by the OnPress handlers and read in phases 101 and 300 to pick the action.
    /// </summary>
    private ButtonType buttonType_;
    /// <summary>
    /// Kept from phase 501 so phase 502 can publish it after the base-data update sub-sequence has
    /// run.
    /// </summary>
    private SimJsonLogin jsonLogin_;
    /// <summary>
    /// Locked in phase 500 for the login; it is unlocked on login failure, in phase 503 and in
    /// OnDestroy.
    /// </summary>
    private SimLoadingAccess loading_;

    ////////////////////////////////////////////////////////////////
    // パブリックメソッド.
    ////////////////////////////////////////////////////////////////
    public SimSeqTitleTop()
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
      
      if(this.button_ != null) {
        Destroy(this.button_.gameObject);
        this.button_ = null;
      }

      if(this.google_ != null){
        Destroy(this.google_.gameObject);
        this.google_ = null;
      }

      if (this.goCRI_ != null) {
        Destroy(this.goCRI_);
        this.goCRI_ = null;
      }

      // Phase 0 fills every slot when it allocates the array, so each entry can be unloaded
      // without a null check.
      if(this.requests_ != null) {
        for(int i = 0; i < this.requests_.Length; ++i) {
          this.requests_[i].UnloadAsset();
        }
        this.requests_ = null;
      }

      // Covers destruction in the middle of login, between the lock in phase 500 and the unlock in
      // phase 503.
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
        SysAudioPlayer.PlayBGM("bgm_title");
        

        this.requests_ = new SysResourceRequest[(int)ResourceType.Num];
        for(int i = 0; i < (int)ResourceType.Num; ++i) {
          // For example, ResourceType.CriLogo yields the path ending in Title/CriLogo.prefab.
          this.requests_[i] = SysResourceLoader.Load("Assets/Common Assets/Interfaces/Prefabs/Title/" + ((ResourceType)i).ToString() + ".prefab", SysResourceLoadType.Async);
        }
        this.phase = 1;
        break;

      case 1:   // ロード待ち.
        for(int i = 0; i < (int)ResourceType.Num; ++i) {
          // Returning while any request is unfinished keeps the phase at 1 and retries on the next
          // call. It also skips updateGoogleButton_, but google_ is still null at this point.
          if(this.requests_[i].isDone == false) {
            return;
          }
        }
        this.title_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Center, this.requests_[(int)ResourceType.Title].prefab).GetComponent<SimUITitle>();
        this.version_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Top, this.requests_[(int)ResourceType.TitleVersion].prefab).GetComponent<SimUITitleVersion>();
        this.version_.Setup();

       
        

        this.WaitSequence(new SysSeqFadeClear(0.2f));
        this.phase = 2;
        break;

      case 2:   // ロゴアニメ消化待ち.
        if(SimTouch.isTouchBegin) {
          // Moving the clip time to its length makes the animation finish, so isPlaying turns
          // false and the check below lets the phase proceed.
          this.title_.anime["title_logo"].time = this.title_.anime["title_logo"].length;
        }
        if(this.title_.anime.isPlaying) {
          return;
        }
        this.button_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Bottom, this.requests_[(int)ResourceType.TitleTransferButton].prefab).GetComponent<SimUITitleTransferButton>();
        this.button_.Setup();

        this.google_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Bottom, this.requests_[(int)ResourceType.GoogleSignIn].prefab).GetComponent<SimUIGoogleButton>();

        this.goCRI_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Bottom, this.requests_[(int)ResourceType.CriLogo].prefab);
        // Jumps straight into handler registration in the same call instead of waiting a tick.
        goto case 100;

      case 100:
        // The phase is set explicitly because several other cases reach this point through goto
        // while their own phase value is still set.
        this.phase = 100;
        this.buttonType_ = ButtonType.None;
        // Every path back here has already unhooked the handlers, in phase 101 or 900, so each
        // handler stays subscribed only once.
        this.addCallback_();
        this.phase++;
        break;
      case 101: // ボタンを押すまでループ.
        // Unity reports the Android back key as Escape; it opens the quit dialog even while no
        // button has been pressed.
        if(Input.GetKeyDown(KeyCode.Escape)) {
          goto case 900;
        }
        if(this.buttonType_ == ButtonType.None) {
          // Breaking rather than returning lets updateGoogleButton_ run on every waiting tick.
          break;
        }
        this.removeCallback_();
        this.phase++;
        break;
      case 102:   // 規約情報と異なるか判別.
        // A missing save counts as 0. For example, a saved value of 3 against server policy
        // version 3 skips to 300, while server version 4 shows the policy dialog.
        if(SysGlobalSaveData.GetInt("AcceptPolicy", 0) >= SimParamManager.jsonVersionCheck.policyVersion) {
          goto case 300;
        }
        this.phase++;
        break;
      case 103:   // 規約同意.
        // The built-in address is used when the server's policy URL is null or empty.
        this.WaitSequence(new SimSeqWebViewDialog(SysTextData.GetText("webview_policy"), 
          string.IsNullOrEmpty(SimParamManager.jsonVersionCheck.policyURL)
            ? "https://policy.example/rule/index.html"
            : SimParamManager.jsonVersionCheck.policyURL,
          WebViewSize.Dialog,
          new SimDialogButtonInfo() {
            text = SysTextData.GetText("webview_policy_deny"),
            color = SimDialogButtonColor.Red
          },
          new SimDialogButtonInfo() {
            text = SysTextData.GetText("webview_policy_accept"),
            color = SimDialogButtonColor.Green
          }));
        this.phase++;
        break;
      case 104:
        // Declining shows a notice and returns to 100, which clears the recorded press, so the
        // user must press a button again.
        if((SimSeqWebViewDialog.RESULT)this.lastRequest.result == SimSeqWebViewDialog.RESULT.NO) {
          this.WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("webview_policy_confirm"), SysUIPanelId.Dialog));
          this.phase = 100;
          break;
        }
        // Saving the accepted version makes the check in phase 102 pass on later presses and later
        // launches.
        SysGlobalSaveData.SetInt("AcceptPolicy", SimParamManager.jsonVersionCheck.policyVersion);
        goto case 300;

      case 300:
        this.phase = 300;
        if(this.buttonType_ == ButtonType.GameStart) {
          goto case 200;
        }
        else if(this.buttonType_ == ButtonType.Transfer) {
          goto case 600;
        }
        else if(this.buttonType_ == ButtonType.GoogleSignIn) {
          goto case 700;
        }
        else if (this.buttonType_ == ButtonType.GoogleSignOut) {
          goto case 800;
        }
        else if(this.buttonType_ == ButtonType.CacheClear) {
          goto case 1000;
        }
        break;

      case 200:
        this.phase = 200;
        // An existing account id skips registration and goes straight to login.
        if(SysStringExtension.IsNullOrEmpty(SysAccount.accountId) == false) {
          goto case 500;
        }
        goto case 400;

      case 400:
        this.phase = 400;
        this.WaitSequence(new SimSeqHttpRequestRegistAccount() {
          platform = this.getPlatform_()
        });
        this.phase++;
        break;

      case 401:   // アカウント登録完了.
        // On failure the flow returns to 100 to wait for another press, without using the result.
        if(SimHttpUtil.IsFail(this.lastRequest)) {
          goto case 100;
        }
        var jsonRegist = (SimJsonRegistAccount)this.lastRequest.result;

        // The returned account and uuid become the current account and are added to the account
        // list under the server name. They are then saved, so a later launch reaches login
        // directly through phase 200.
        SysAccount.accountId = jsonRegist.account;
        SysAccount.uuid = jsonRegist.uuid;

        SysAccount.AddAccountList(
          SysBuildSetting.serverName,
          new SysAccountData {
          accountId = SysAccount.accountId,
          uuid = SysAccount.uuid
          });

        SysGlobalSaveData.Save();

        SmartBeat.SmartBeat.setUserId(SysAccount.debugUserId);
        SysDebug.Log("UserId " + SysAccount.debugUserId);
        SysFoxWrapper.sendLtv(5286);
        SysFoxWrapper.sendLtv(5287);
        goto case 500;

      case 500:
        this.phase = 500;
        SysStopwatch.Start("Title To Loading");
        SysStopwatch.Start("Title To Home");

        // The loading lock stays held while the login request and the base-data update run.
        this.loading_.Lock(true);
        this.WaitSequence(new SimSeqHttpRequestLogin {
          account = SysAccount.accountId,
          uuid = SysAccount.uuid,
          platform = SimSeqUpdateVersionCheck.GetPlatform(),
          device = SystemInfo.deviceModel,
          check_code = SimParamManager.jsonVersionCheck.checkCode,
        });
        this.phase++;
        break;

      case 501:   // ログイン完了.
        if(SimHttpUtil.IsFail(this.lastRequest)) {
          this.loading_.Unlock();
          goto case 100;
        }
        SmartBeat.SmartBeat.setUserId(SysAccount.debugUserId);
        SysDebug.Log("UserId " + SysAccount.debugUserId);
        this.jsonLogin_ = (SimJsonLogin)this.lastRequest.result;
        // The server's asset version replaces the build setting only when it is non-empty and not
        // "0".
        if(this.jsonLogin_.assetVersion.IsNullOrEmpty() == false &&
           this.jsonLogin_.assetVersion != "0") {
          SysBuildSetting.assetVersion = this.jsonLogin_.assetVersion;
        }
        this.WaitSequence(new SimSeqUpdateGameBaseData());
        this.phase++;
        break;

      case 502:   // 全ダウンロード.
        // The login data is published only after SimSeqUpdateGameBaseData has completed.
        SimParamManager.jsonLoginData = this.jsonLogin_;
        this.WaitSequence(new SysSeqFadeBlack(0.2f));
        this.phase++;
        break;
      case 503:
        this.loading_.Unlock();
        // Done ends this sequence once the fade to black has run and the lock is released.
        this.Done();
        break;

      case 600:
        this.phase = 600;
        this.WaitSequence(new SimSeqTitleTransfer());
        this.phase++;
        break;

      case 601:
        // A true transfer result continues into the login flow through phase 200; false returns to
        // the button wait.
        if((bool)this.lastRequest.result) {
          goto case 200;
        }
        goto case 100;

      case 700:
        this.phase = 700;
        // Auth only starts authentication. The flow returns to 100 on the next tick, and
        // updateGoogleButton_ swaps the buttons once IsAuthenticated changes.
        SocialPlatformManager.instance.Auth();
        this.phase++;
        break;
      case 701:
        goto case 100;

      case 800:
        this.phase = 800;
        SocialPlatformManager.instance.SignOut();
        this.phase++;
        break;

      case 801:
        goto case 100;

      case 1000:
        this.phase = 1000;
        this.removeCallback_();
        this.WaitSequence(SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("title_cacheclear_confirm"), SysUIPanelId.Dialog));
        this.phase++;
        break;

      case 1001:
        // Any answer other than YES cancels and returns to the button wait.
        if((SysMessageDialog.RESULT)this.lastRequest.result != SysMessageDialog.RESULT.YES) {
          goto case 100;
        }
        this.WaitSequence(new SysSeqFadeBlack(0.2f));
        this.phase++;
        break;
      case 1002:
        // The cacheClear flag is set before reloading the scene at build index 0. The return skips
        // updateGoogleButton_, since this sequence is finishing.
        Rpg.RpgBootstrap.cacheClear = true;
        Application.LoadLevel(0);
        this.Done();
        return;

      case 900:
        this.phase = 900;
        this.removeCallback_();
        this.WaitSequence(SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("top_escape_dialog"), SysUIPanelId.Dialog));
        this.phase++;
        break;

      case 901:
        // On YES the application quits; any other answer goes back to the button wait.
        if((SysMessageDialog.RESULT)this.lastRequest.result == SysMessageDialog.RESULT.YES) {
          Application.Quit();
          Done();
        }
        goto case 100;

      default:
        break;
      }
      
      // Runs after every case that ends in break, but not after those that return early.
      this.updateGoogleButton_();

    }

    /// <summary>コールバック登録処理.</summary>
    private void addCallback_() {
      // The start button is visible only while the handlers are hooked, so it cannot look
      // pressable during an action.
      this.title_.buttonGameStart.isDisplay = true;
      this.title_.buttonGameStart.onPressOn += this.OnPressGameStart;
      this.button_.buttonTransfer.onPressOn += this.OnPressTransfer;
      this.button_.buttonCacheClear.onPressOn += this.OnPressCacheClear;
      this.google_.buttonSignIn.onPressOn += this.OnPressGoogleSignIn;
      this.google_.buttonSignOut.onPressOn += this.OnPressGoogleSignOut;

    }

    /// <summary>コールバック破棄処理.</summary>
    private void removeCallback_() {
      this.title_.buttonGameStart.isDisplay = false;
      this.title_.buttonGameStart.onPressOn -= this.OnPressGameStart;
      this.button_.buttonTransfer.onPressOn -= this.OnPressTransfer;
      this.button_.buttonCacheClear.onPressOn -= this.OnPressCacheClear;
      this.google_.buttonSignIn.onPressOn -= this.OnPressGoogleSignIn;
      this.google_.buttonSignOut.onPressOn -= this.OnPressGoogleSignOut;
    }


    /// <summary>ゲームスタートボタン押下.</summary>
    private void OnPressGameStart(int buttonNo) {
      // The handler only records the choice and ignores buttonNo; phase 101 acts on the value on
      // its next tick.
      this.buttonType_ = ButtonType.GameStart;
    }
    private void OnPressTransfer(int buttonNo) {
      this.buttonType_ = ButtonType.Transfer;
    }
    private void OnPressGoogleSignIn(int buttonNo) {
      this.buttonType_ = ButtonType.GoogleSignIn;
    }
    private void OnPressGoogleSignOut(int buttonNo) {
      this.buttonType_ = ButtonType.GoogleSignOut;
    }

    private void OnPressCacheClear(int buttonNo) {
      this.buttonType_ = ButtonType.CacheClear;
    }
    
    private void updateGoogleButton_() {
      if(this.google_ == null) { return; }
      // Exactly one of the two buttons is shown, matching the current authentication state on each
      // call.
      this.google_.buttonSignIn.isDisplay = !SocialPlatformManager.instance.IsAuthenticated;
      this.google_.buttonSignOut.isDisplay = SocialPlatformManager.instance.IsAuthenticated;
    }

    /// <summary>プラットフォームIDの取得.</summary>
    private int getPlatform_() {
      // This fixed value is sent as the platform only in the registration request; the login
      // request uses SimSeqUpdateVersionCheck.GetPlatform instead.
      return 2;
    }

  }
}
