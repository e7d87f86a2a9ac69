/*
 * Drives the title screen as a phase state machine: cmdEntry is called repeatedly and either
 * advances on a later call (phase++ then break) or jumps within the same call (goto case). It
 * preloads the title prefabs, plays the logo, then waits for the start button. Pressing it checks
 * policy acceptance, registers an account if none is stored, and requests the after-close account
 * summary. That summary is shown on a user-info panel, which can switch to a refund form and post
 * a refund application. Button handlers only set buttonType_, which the polling phases read, and
 * loading_ is locked around each network request and unlocked on every exit branch.
 */
using UnityEngine;
using DRAROTEC;
using Rpg.Battle;
using Rpg;

namespace Simulation
{

    public class SimSeqTitleTopRefund : SysSequenceBase
    {
        // リソース種別
        enum ResourceType
        {
            /// <summary>
            /// Member names double as prefab file names under the Title resource folder and their
            /// ordinals index requests_; Num must stay last because it sizes the array and bounds
            /// every loop over it.
            /// </summary>
            Title,
            TitleVersion,
            CriLogo,
            TitleEndingUserInfo,
            TitleEndingRefund,
            Num,
        }

        /// <summary>
        /// Records which button was pressed; handlers only assign it and the waiting phases of
        /// cmdEntry dispatch on it, so None means keep waiting.
        /// </summary>
        private enum ButtonType
        {
            None,
            GameStart,
            Transfer,
            GoogleSignIn,
            GoogleSignOut,
            CacheClear,
            Refund,
            RefundExec,
            RefundNotice,
            RefundBack
        }

        /// <summary>
        /// One async load request per ResourceType, indexed by its ordinal; created in phase 0 and
        /// unloaded in OnDestroy.
        /// </summary>
        private SysResourceRequest[] requests_;
        private SimUITitle title_;
        private SimUITitleVersion version_;

        SimUITitleTransferButton button_;
        SimUIGoogleButton google_;

        /// <summary>
        /// userInfo_ and refund_ are not alive together: each is destroyed after its closing
        /// animation before the other is instantiated.
        /// </summary>
        SimUITitleEndingUserInfo userInfo_;
        SimUITitleEndingRefund refund_;

        private GameObject goCRI_;

        private ButtonType buttonType_;
        private SimJsonLogin jsonLogin_;

        /// <summary>
        /// Input-blocking loading indicator, created unlocked; each Lock before a request is paired
        /// with Unlock on both its failure and success branches, and OnDestroy unlocks it again.
        /// </summary>
        SimLoadingAccess loading_;
        /// <summary>
        /// Kept as fields because their typed jsonResult is read after completion; afterClose_ also
        /// feeds every rebuild of the user-info panel in phase 1200.
        /// </summary>
        SimSeqHttpRequestAfterClose afterClose_;
        SimSeqHttpRequestRefundApplication refundApplication_;

        /// <summary>
        /// Copied from the refund form before it is destroyed in phase 1101, so the request in 1102
        /// still has them.
        /// </summary>
        private string email_;
        private string username_;

        public SimSeqTitleTopRefund()
        {
            loading_ = new SimLoadingAccess(false);
        }

        /// <summary>
        /// Tears down the panels and logo object created in cmdEntry, releases the loaded prefabs
        /// and unlocks the loading indicator so the input block does not outlive the sequence; each
        /// step is guarded so this works whatever phase was reached.
        /// </summary>
        protected override void OnDestroy()
        {
            if (title_ != null)
            {
                Object.Destroy(title_.gameObject);
                title_ = null;
            }

            if (version_ != null)
            {
                Object.Destroy(version_.gameObject);
                version_ = null;
            }

            if (button_ != null)
            {
                Object.Destroy(button_.gameObject);
                button_ = null;
            }

            if (google_ != null)
            {
                Object.Destroy(google_.gameObject);
                google_ = null;
            }

            if (goCRI_ != null)
            {
                Object.Destroy(goCRI_);
                goCRI_ = null;
            }

            if (requests_ != null)
            {
                // Every slot was filled in phase 0 in the same step that created the array, so no
                // entry is null here.
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    requests_[i].UnloadAsset();
                }
                requests_ = null;
            }

            if (loading_ != null)
            {
                loading_.Unlock();
                loading_ = null;
            }

            base.OnDestroy();
        }

        /// <summary>
        /// Phase numbers group the flows: 0-2 intro, 100-104 title input and policy, 200-501
        /// account and summary fetch, 600-1002 other title actions, 1100-1701 user-info and refund
        /// screens.
        /// </summary>
        protected override void cmdEntry()
        {
            switch (phase)
            {
                case 0:
                    {
                        phase = 0;

                        SysDebugFlag.SetFlag(SysDebugFlagType.SysLabelCheck, false);

                        // The screen goes black at once so the panels instantiated in phase 1 stay
                        // hidden until the 0.2 s fade clear.
                        WaitSequence(new SysSeqFadeBlackImmediate());

                        requests_ = new SysResourceRequest[(int)ResourceType.Num];
                        {
                            for (int i = 0; i < (int)ResourceType.Num; ++i)
                            {
                                // The path is built from the enum name, e.g. ResourceType.CriLogo
                                // loads Assets/Resources/Title/CriLogo.prefab; all five loads run
                                // asynchronously side by side.
                                requests_[i] = SysResourceLoader.Load("Assets/Resources/Title/" + ((ResourceType)i).ToString() + ".prefab", SysResourceLoadType.Async);
                            }
                        }

                        phase++;
                    }
                    break;
                case 1:
                    {
                        // Returns without advancing until every request is done, so this phase is
                        // re-polled on each call.
                        for (int i = 0; i < (int)ResourceType.Num; ++i)
                        {
                            if (!requests_[i].isDone)
                            {
                                return;
                            }
                        }

                        // リソース生成
                        title_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Center, requests_[(int)ResourceType.Title].prefab).GetComponent<SimUITitle>();
                        version_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Top, requests_[(int)ResourceType.TitleVersion].prefab).GetComponent<SimUITitleVersion>();
                        version_.Setup();

                        WaitSequence(new SysSeqFadeClear(0.2f));
                        phase++;
                    }
                    break;
                case 2:
                    {
                        if (SimTouch.isTouchBegin)
                        {
                            // A touch jumps the title_logo clip to its end so the animation
                            // finishes early instead of being waited out.
                            title_.anime["title_logo"].time = title_.anime["title_logo"].length;
                        }

                        if (title_.anime.isPlaying)
                        {
                            return;
                        }

                        // The CriLogo object is only added once the logo animation has stopped,
                        // and it stays until OnDestroy.
                        goCRI_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Bottom, requests_[(int)ResourceType.CriLogo].prefab);

                        goto case 100;
                    }
                case 100:
                    {
                        // Phase is assigned here because other phases jump in with goto; phase++
                        // below then gives 101 for the next call, and the same pattern holds for
                        // every goto target.
                        phase = 100;
                        buttonType_ = ButtonType.None;
                        // Shows the start button and subscribes OnPressGameStart; every return to
                        // 100 does this again, so removeCallback_ must run before leaving 101 or
                        // handlers would stack.
                        addCallback_();
                        phase++;
                    }
                    break;
                case 101:
                    {
                        // Escape jumps straight to the quit confirmation in 900 without waiting
                        // for a button.
                        if (Input.GetKeyDown(KeyCode.Escape))
                        {
                            goto case 900;
                        }

                        if (buttonType_ == ButtonType.None)
                        {
                            return;
                        }
                        // Input is taken once: the start button is hidden and unsubscribed before
                        // the press is acted on.
                        removeCallback_();
                        phase++;
                    }
                    break;
                case 102:
                    {
                        // The policy dialog appears only when the saved accepted version is below
                        // the server's policyVersion, e.g. saved 2 and server 3 leads to 103 on
                        // the next call; equal or higher goes straight to dispatch in 300.
                        if (SysGlobalSaveData.GetInt("AcceptPolicy") < SimParamManager.jsonVersionCheck.policyVersion)
                        {
                            phase++;
                            break;
                        }
                        goto case 300;
                    }
                case 103:
                    {
                        // The dialog lists the deny button before the accept button, and 104
                        // compares the result with SimDialogResult.No; an empty policyURL from the
                        // server falls back to a fixed address.
                        WaitSequence(new SimSeqWebViewDialog(
                            SysTextData.GetText("webview_policy"),
                            string.IsNullOrEmpty(SimParamManager.jsonVersionCheck.policyURL) ? "https://www.game-portal.example/rule/index.html" : SimParamManager.jsonVersionCheck.policyURL,
                            WebViewSize.Dialog,
                            new SimDialogButtonInfo[]
                            {
                                new SimDialogButtonInfo() { text = SysTextData.GetText("webview_policy_deny"), color = SimDialogButtonColor.Red },
                                new SimDialogButtonInfo() { text = SysTextData.GetText("webview_policy_accept"), color = SimDialogButtonColor.Green }
                            }
                            ));
                        phase++;
                        break;
                    }
                case 104:
                    {
                        // Declining shows a confirm message and returns to 100 once it closes, so
                        // the player is back at the start button with nothing saved.
                        if ((int)lastRequest.result == SimDialogResult.No)
                        {
                            WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("webview_policy_confirm")));
                            phase = 100;
                            break;
                        }
                        // Storing the accepted version means the policy dialog is skipped until
                        // the server raises policyVersion.
                        SysGlobalSaveData.SetInt("AcceptPolicy", SimParamManager.jsonVersionCheck.policyVersion);
                        goto case 300;
                    }
                case 200:
                    {
                        phase = 200;

                        // An already stored account skips registration and goes straight to the
                        // summary request.
                        if (!SysStringExtension.IsNullOrEmpty(SysAccount.accountId))
                        {
                            goto case 500;
                        }

                        goto case 400;
                    }
                case 300:
                    {
                        phase = 300;

                        // Routes the button recorded in 101 to its flow; GameStart is the value
                        // the title button sets.
                        if (buttonType_ == ButtonType.GameStart)
                        {
                            goto case 200;
                        }
                        else if (buttonType_ == ButtonType.Transfer)
                        {
                            goto case 600;
                        }
                        else if (buttonType_ == ButtonType.GoogleSignIn)
                        {
                            goto case 700;
                        }
                        else if (buttonType_ == ButtonType.GoogleSignOut)
                        {
                            goto case 800;
                        }
                        else if (buttonType_ == ButtonType.CacheClear)
                        {
                            goto case 1000;
                        }
                    }
                    break;
                case 400:
                    {
                        phase = 400;
                        WaitSequence(new SimSeqHttpRequestRegistAccount() { platform = getPlatform_() });
                        phase++;
                    }
                    break;
                case 401:
                    {
                        // A failed registration returns to the start button so the player can
                        // retry; nothing is stored.
                        if (SimHttpUtil.IsFail(lastRequest))
                        {
                            goto case 100;
                        }

                        // On success the new account and uuid become the current account and are
                        // appended to the list for this server name before saving, so a later
                        // start finds accountId set in 200 and skips registration.
                        var json = (SimJsonRegistAccount)lastRequest.result;

                        SysAccount.accountId = json.account;
                        SysAccount.uuid = json.uuid;
                        SysAccount.AddAccountList(
                            SysBuildSetting.serverName,
                            new SysAccountData()
                            {
                                accountId = SysAccount.accountId,
                                uuid = SysAccount.uuid
                            });
                        SysGlobalSaveData.Save();
                        // Passes the debug user id to the SmartBeat library once the account
                        // exists.
                        SmartBeat.SmartBeat.setUserId(SysAccount.debugUserId);
                        // デバッグ用
                        SysDebug.Log("UserId " + SysAccount.debugUserId);

                        // These two fixed event ids are sent only after a fresh registration, not
                        // when an existing account goes through 200.
                        SysFoxWrapper.sendLtv(5286);
                        SysFoxWrapper.sendLtv(5287);


                        goto case 500;
                    }
                case 500:
                    {
                        phase = 500;
                        SysStopwatch.Start("Title To Loading");
                        SysStopwatch.Start("Title To Home");

                        // Locked before the request; 501 unlocks on both outcomes.
                        loading_.Lock();

                        // Sends the account identity plus platform and device model; the typed
                        // response is read from afterClose_.jsonResult in 501 and 1200.
                        afterClose_ = new SimSeqHttpRequestAfterClose()
                        {
                            account = SysAccount.accountId,
                            uuid = SysAccount.uuid,
                            platform = SimSeqUpdateVersionCheck.GetPlatform(),
                            device = SystemInfo.deviceModel
                        };

                        WaitSequence(afterClose_);
                        phase++;
                    }
                    break;
                case 501:
                    {
                        // Failure unlocks first so the title input in 100 is usable again.
                        if (SimHttpUtil.IsFail(lastRequest))
                        {
                            loading_.Unlock();
                            goto case 100;
                        }

                        // The response is also published to SimParamManager, and the next call
                        // builds the user-info panel in 1200 from the copy kept in afterClose_.
                        SimParamManager.jsonAfterClose = afterClose_.jsonResult;
                        phase = 1200;
                        loading_.Unlock();
                        break;
                    }

                case 600:
                    {
                        phase = 600;
                        // Runs the account transfer sequence, whose result is a bool that is true
                        // when an account was restored.
                        WaitSequence(new SimSeqTitleTransfer());
                        phase++;
                    }
                    break;
                case 601:
                    {
                        // A successful transfer continues as a game start through 200, which now
                        // finds the restored account id and skips registration.
                        if ((bool)lastRequest.result)
                        {
                            goto case 200;
                        }

                        goto case 100;
                    }

                case 700:
                    {
                        phase = 700;
                        // Sign-in is started and 701 returns to the title input on the next call
                        // without waiting for its outcome; sign-out in 800 behaves the same way.
                        SocialPlatformManager.instance.Auth();
                        phase++;
                    }
                    break;
                case 701:
                    {
                        goto case 100;
                    }
                case 800:
                    {
                        phase = 800;
                        SocialPlatformManager.instance.SignOut();
                        phase++;
                    }
                    break;
                case 801:
                    {
                        goto case 100;
                    }
                case 900:
                    {
                        phase = 900;
                        removeCallback_();
                        // The start button is removed here because 900 can be entered from 101
                        // through Escape while its handler is still attached.
                        WaitSequence(SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("top_escape_dialog")));

                        phase++;
                    }
                    break;
                case 901:
                    {
                        if ((int)lastRequest.result == SimDialogResult.Yes)
                        {
                            Application.Quit();
                            Done();
                        }

                        goto case 100;
                    }
                case 1000:
                    {
                        phase = 1000;
                        removeCallback_();
                        // Cache clear asks for confirmation; any answer other than Yes goes back
                        // to the title input.
                        WaitSequence(SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("title_cacheclear_confirm")));

                        phase++;
                    }
                    break;
                case 1001:
                    {
                        if ((int)lastRequest.result != SimDialogResult.Yes)
                        {
                            goto case 100;
                        }

                        WaitSequence(new SysSeqFadeBlack(0.2f));

                        phase++;
                    }
                    break;
                case 1002:
                    {

                        // The flag is static, so it outlives this sequence across the reload of
                        // scene 0 that follows the fade to black.
                        RpgBootstrap.cacheClear = true;

                        Application.LoadLevel(0);

                        Done();
                    }
                    break;
                case 1100:
                    {
                        phase = 1100;

                        // Closes the refund form; 1101 waits for the reverse animation before
                        // reading its inputs.
                        refund_.anime.PlayReverse();
                        phase++;
                    }
                    break;
                case 1101:
                    {
                        if (refund_.anime.isPlaying)
                        {
                            return;
                        }

                        // Inputs are read before Destroy, since the form and its fields are gone
                        // afterwards.
                        email_ = refund_.inputMailAddress.value;
                        username_ = refund_.inputAccountName.value;

                        // Handlers are removed before destruction so presses on the closing form
                        // cannot reach this sequence.
                        refund_.buttonEntry.onPressOn -= OnPressUserInfoEntry;
                        refund_.buttonBack.onPressOn -= OnPressRefundBack;
                        Object.Destroy(refund_.gameObject);
                        refund_ = null;

                        phase++;
                    }
                    break;

                case 1102:
                    {
                        loading_.Lock();

                        // Carries the same identity fields as the after-close request plus the
                        // mail and name taken from the form.
                        refundApplication_ = new SimSeqHttpRequestRefundApplication()
                        {
                            account = SysAccount.accountId,
                            uuid = SysAccount.uuid,
                            platform = SimSeqUpdateVersionCheck.GetPlatform(),
                            device = SystemInfo.deviceModel,
                            mail = email_, name = username_
                        };

                        WaitSequence(refundApplication_);
                        phase++;
                    }
                    break;
                case 1103:
                    {
                        // On failure, as on every result below, the flow returns to the title
                        // screen at 100 rather than to the user-info panel.
                        if (SimHttpUtil.IsFail(lastRequest))
                        {
                            loading_.Unlock();
                            goto case 100;
                        }

                        // status_code 0 means sent, 1 already refunded, 2 a list of error lines in
                        // description joined with newlines; any other code returns silently. Each
                        // case sets phase 100 so the title resumes after the dialog closes.
                        switch (refundApplication_.jsonResult.status_code)
                        {
                            // 成功
                            case 0:
                                WaitSequence(SimSeqMessageDialog.CreateClose("送信が完了しました"));
                                phase = 100;
                                break;
                            // 払戻し済み
                            case 1:
                                WaitSequence(SimSeqMessageDialog.CreateClose("既に払戻し済みです"));
                                phase = 100;
                                break;
                            // 複数エラー
                            case 2:
                                WaitSequence(SimSeqMessageDialog.CreateError(string.Join("\n", refundApplication_.jsonResult.description)));
                                phase = 100;
                                break;
                            default:
                                phase = 100;
                                break;

                        }

                        // Reached from every status branch, after the dialogs above have been
                        // queued.
                        loading_.Unlock();

                        break;
                    }
                case 1200:
                    {
                        phase = 1200;

                        // Also re-entered from 1701 after the refund form is closed, reusing the
                        // stored afterClose_ result without a new request.
                        userInfo_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Center, requests_[(int)ResourceType.TitleEndingUserInfo].prefab).GetComponent<SimUITitleEndingUserInfo>();

                        // status_code picks the panel state: 0 shows the refund button, 1 an
                        // already-refunded message, 2 hides the button and pops the error dialog
                        // below, 3 shows description[0] when present; other codes leave the prefab
                        // defaults.
                        switch (afterClose_.jsonResult.status_code)
                        {
                            case 0:
                                userInfo_.labelError.gameObject.SetActive(false);
                                userInfo_.buttonRefund.isDisplay = true;
                                break;
                            case 1:
                                userInfo_.labelError.gameObject.SetActive(true);
                                userInfo_.labelError.text = "払戻し済みです";
                                userInfo_.buttonRefund.isDisplay = false;
                                break;
                            case 2:
                                userInfo_.buttonRefund.isDisplay = false;
                                break;
                            case 3:
                                // With a null or empty description, case 3 leaves the label and
                                // refund button as the prefab set them.
                                if (afterClose_.jsonResult.description != null && afterClose_.jsonResult.description.Length > 0)
                                {
                                    userInfo_.labelError.gameObject.SetActive(true);
                                    userInfo_.labelError.text = afterClose_.jsonResult.description[0];
                                    userInfo_.buttonRefund.isDisplay = false;
                                }
                                break;
                        }

                        userInfo_.anime.PlayForward();

                        // Shows the paid gear count with the 個 counter suffix, e.g. cp_buy 12
                        // displays 12個.
                        userInfo_.labelBuyGear.text = afterClose_.jsonResult.cp_buy.ToString() + "個";

                        // Handlers are added on each build; the panel is a fresh instance every
                        // time and 1501 removes them before destroying it, so none accumulate.
                        userInfo_.buttonIdCopy.onPressOn += OnPressIdCopy;
                        userInfo_.buttonRefund.onPressOn += OnPressRefund;
                        userInfo_.buttonRefundNotice.onPressOn += OnPressRefundNotice;
                        userInfo_.buttonInquiry.onPressOn += OnPressInquiry;

                        userInfo_.labelAccountId.text = SysAccount.accountId;
                        userInfo_.labelUserName.text = afterClose_.jsonResult.user_name;

                        if (afterClose_.jsonResult.status_code == 2)
                        {
                            // Error lines are joined with CRLF here, unlike the LF join used for
                            // the refund response.
                            WaitSequence(SimSeqMessageDialog.CreateError(string.Join("\r\n", afterClose_.jsonResult.description)));
                        }

                        phase++;

                        break;

                    }
                case 1201:
                    {
                        // Waits for a panel button: Refund or RefundNotice leave this phase, ID
                        // copy and inquiry act directly in their handlers, and any other value
                        // keeps waiting.
                        if (buttonType_ == ButtonType.Refund)
                        {
                            goto case 1500;
                        }
                        else if (buttonType_ == ButtonType.RefundNotice)
                        {
                            goto case 1600;
                        }
                        break;
                    }
                case 1300:
                    break;
                case 1500:
                    {
                        phase = 1500;

                        // A refund needs paid gears: with cp_buy 0 or less a message is shown,
                        // buttonType_ is reset so 1201 does not re-trigger, and the panel stays
                        // open.
                        if (afterClose_.jsonResult.cp_buy <= 0)
                        {
                            WaitSequence(SimSeqMessageDialog.CreateClose("有償 虹の歯車がありません"));
                            buttonType_ = ButtonType.None;
                            phase = 1201;
                            break;
                        }

                        // Otherwise the panel plays out before 1501 destroys it and 1502 opens the
                        // refund form.
                        userInfo_.anime.PlayReverse();
                        phase++;

                        break;
                    }
                case 1501:
                    {
                        if (userInfo_.anime.isPlaying)
                        {
                            return;
                        }

                        userInfo_.buttonIdCopy.onPressOn -= OnPressIdCopy;
                        userInfo_.buttonRefund.onPressOn -= OnPressRefund;
                        userInfo_.buttonRefundNotice.onPressOn -= OnPressRefundNotice;
                        userInfo_.buttonInquiry.onPressOn -= OnPressInquiry;
                        Object.Destroy(userInfo_.gameObject);
                        userInfo_ = null;

                        phase++;
                    }
                    break;
                case 1502:
                    {
                        // Refund form from the preloaded TitleEndingRefund prefab; only its entry
                        // and back buttons are wired.
                        refund_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Center, requests_[(int)ResourceType.TitleEndingRefund].prefab).GetComponent<SimUITitleEndingRefund>();

                        refund_.buttonEntry.onPressOn += OnPressUserInfoEntry;
                        refund_.buttonBack.onPressOn += OnPressRefundBack;
                        refund_.anime.PlayForward();

                        phase++;

                        break;
                    }
                case 1503:
                    {
                        // RefundExec is set only after both form checks pass in
                        // OnPressUserInfoEntry; RefundBack returns to the user-info panel.
                        if (buttonType_ == ButtonType.RefundExec)
                        {
                            goto case 1100;
                        }
                        else if (buttonType_ == ButtonType.RefundBack)
                        {
                            goto case 1700;
                        }
                        break;
                    }
                case 1600:
                    {
                        phase = 1600;

                        // Reset first so 1201 does not reopen the notice; the web view has no
                        // buttons (null) and 1201 resumes once it closes.
                        buttonType_ = ButtonType.None;

                        WaitSequence(new SimSeqWebViewDialog("お知らせ", "https://www.game-portal.example/webview/game/info/detail/039528.html", WebViewSize.Dialog, null));

                        phase = 1201;
                    }
                    break;
                case 1700:
                    {
                        phase = 1700;

                        // Back from the refund form: the same close-and-destroy steps as
                        // 1100-1101, but the inputs are discarded.
                        refund_.anime.PlayReverse();

                        phase++;
                    }
                    break;
                case 1701:
                    {
                        if (refund_.anime.isPlaying)
                        {
                            return;
                        }

                        refund_.buttonEntry.onPressOn -= OnPressUserInfoEntry;
                        refund_.buttonBack.onPressOn -= OnPressRefundBack;
                        Object.Destroy(refund_.gameObject);
                        refund_ = null;

                        // The goto runs 1200 in this same call, rebuilding the user-info panel
                        // from the stored summary.
                        phase = 1200;

                        goto case 1200;
                    }
            }
        }

        /// <summary>
        /// Visibility and subscription change together, so the start button is pressable exactly
        /// while 101 polls for it.
        /// </summary>
        private void addCallback_()
        {
            title_.buttonGameStart.isDisplay = true;
            title_.buttonGameStart.onPressOn += OnPressGameStart;
        }

        private void removeCallback_()
        {
            title_.buttonGameStart.isDisplay = false;
            title_.buttonGameStart.onPressOn -= OnPressGameStart;
        }

        private void OnPressGameStart(int buttonNo)
        {
            buttonType_ = ButtonType.GameStart;
        }

        /// <summary>
        /// Copies the account id to the clipboard and creates a close dialog confirming the copy;
        /// buttonType_ is left unchanged so 1201 keeps waiting.
        /// </summary>
        private void OnPressIdCopy(int buttonNo)
        {
            CopyClipBoardPlugin.SetClipBoard(SysAccount.accountId);

            SimSeqMessageDialog.CreateClose("アカウントIDをコピーしました");
        }

        private void OnPressRefund(int buttonNo)
        {
            buttonType_ = ButtonType.Refund;
        }

        private void OnPressRefundNotice(int buttonNo)
        {
            buttonType_ = ButtonType.RefundNotice;
        }

        private void OnPressRefundBack(int buttonNo)
        {
            buttonType_ = ButtonType.RefundBack;
        }

        /// <summary>
        /// Validation runs on each press, and RefundExec is recorded only when both the mail
        /// address and account name checks pass. The lines below then show a marker for each failed
        /// field, e.g. a bad address with a valid name shows only objMailAddressNon.
        /// </summary>
        private void OnPressUserInfoEntry(int buttonNo)
        {
            if (refund_.MailAddressCheck() && refund_.AccountNameCheck())
            {
                refund_.objMailAddressNon.SetActive(false);
                refund_.objAccountNameNon.SetActive(false);

                buttonType_ = ButtonType.RefundExec;
            }

            refund_.objMailAddressNon.SetActive(!refund_.MailAddressCheck());
            refund_.objAccountNameNon.SetActive(!refund_.AccountNameCheck());

        }

        /// <summary>
        /// Opens the external refund support page and leaves buttonType_ unchanged.
        /// </summary>
        private void OnPressInquiry(int buttonNo)
        {
            Application.OpenURL("https://www.game-portal.example/support_refund/");

        }

        /// <summary>
        /// Always returns Platform.iOS as an int; it is used only by account registration in 400.
        /// </summary>
        private int getPlatform_()
        {
            return (int)Platform.iOS;
        }
    }
}
