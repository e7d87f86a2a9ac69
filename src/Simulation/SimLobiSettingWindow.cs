using UnityEngine;
using DRAROTEC;
using AnimationOrTween;


namespace Simulation
{
    public class SimLobiSettingWindow : SimWindowBase
    {

        public SimLobiSettingWindow()
        {
        }

        private SimLobiSettingView view_;

        private SimWindowInputResult inputResult_;
        private SysCommandRequest cmdRequest_;

        public override SimViewBase OnInitialize()
        {
            menuTitle = SysTextData.GetText("option_lobisetting");

            // ビュー(シーケンス)を作成
            view_ = new SimLobiSettingView();



            return view_;

        }

        public override void cmdShow()
        {
            switch (phase)
            {
                case 0:
                    {
                        SelfCommand(base.cmdShow, args);
                        phase++;
                    }
                    break;
                case 1:
                    {
                        SimUIManager.ticker.Setup(10060);

                        if (SysLobiRec.isSupported || Kayac.Lobi.SDK.LobiRecBridge.ShouldUseRecAfterNougat())
                        {
                            Done();
                        }
                        else
                        {
                            // ロビライブラリがサポートしてないのでアプリのアップデートが必要
                            var seqMessage = SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("lobi_error_unsupport_title"), SysTextData.GetText("lobi_error_unsupport"), SysUIPanelId.Dialog);
                            WaitSequence(seqMessage);
                            phase++;
                        }
                    }
                    break;
                case 2:
                    {
                        Done();
                    }
                    break;

            }
        }
        public override void cmdInput()
        {
            switch (phase)
            {
                case 0:
                    {
                        phase = 0;
                        inputResult_ = null;
                        cmdRequest_ = null;

                        // Viewのビューコールバック登録
                        addCallback_();
                        SimUIManager.BeginAcceptButtonPress();
                        phase++;
                    }
                    break;

                case 1:
                    {
                        if (cmdRequest_ != null)
                            goto case 100;

                        // 閉じる
                        if (inputResult_ == null)
                        {
                            inputResult_ = SimUIManager.inputResult;
                            if (inputResult_ == null)
                                return;
                        }


                        // Viewのコールバック解除
                        removeCallback_();
                        SimUIManager.EndAcceptButtonPress();

                        Done(inputResult_);
                    }
                    break;

                // ポップアップ表示 
                case 100:
                    {
                        phase = 100;
                        // Viewのコールバック解除
                        removeCallback_();
                        SimUIManager.EndAcceptButtonPress();

                        //ポップを表示したてを解除が悪さをするので分けておく
                        WaitRequest(cmdRequest_);
                        phase++;
                    }
                    break;

                // ポップアップ表示から戻るとき
                case 101:
                    {
                        // 戻りで分岐するので、戻ったら入力分岐へジャンプ
                        inputResult_ = cmdRequest_.result as SimWindowInputResult;
                        if (inputResult_ != null)
                        {
                            Done(inputResult_);
                        }
                        else
                        {
                            goto case 0;
                        }
                    }
                    break;
            }

        }

        void cmdConfirm()
        {
            switch (phase)
            {
                case 0:
                    {
                        var confirmTitle = SysTextData.GetText("lobi_attention_title");
                        var confirmMessage = SysTextData.GetText("lobi_attention");
                        var cancel = new SimDialogButtonInfo()
                        {
                            text = SysTextData.GetText("common_cancel"),
                            color = SimDialogButtonColor.Red
                        };
                        var seqMessage = new SimSeqMessageDialog(confirmTitle, confirmMessage, cancel,
                            new SimDialogButtonInfo()
                            {
                                text = SysTextData.GetText("common_ok"),
                                color = SimDialogButtonColor.Green
                            });

                        WaitSequence(seqMessage);
                        phase++;
                    }
                    break;
                case 1:
                    {
                        // ページに遷移する
                        if ((int)lastRequest.result == (int)SimSeqMessageDialog.Result.Button1)
                        {
                            Done();
                            return;
                        }

                        var title = SysTextData.GetText("lobi_policy");
                        var url = "https://thanks.lobi.co/terms";

                        WaitSequence(new SimSeqWebViewDialog(title, url, WebViewSize.Dialog, new SimDialogButtonInfo()
                        {
                            text = SysTextData.GetText("webview_policy_deny"),
                            color = SimDialogButtonColor.Red
                        }, new SimDialogButtonInfo()
                        {
                            text = SysTextData.GetText("webview_policy_accept"),
                            color = SimDialogButtonColor.Green
                        }));

                        phase++;
                    }
                    break;
                case 2:
                    {
                        if ((int)lastRequest.result == (int)SimSeqWebViewDialog.RESULT.NO)
                        {
                            Done();
                            return;
                        }

                        SimLobiSetting.confirm = true;
                        SimLobiSetting.useRecord = true;
                        view_.lobiSetting.Setup();
                        Done();
                    }
                    break;

            }
        }

        void addCallback_()
        {
            view_.lobiSetting.onPress += onPressButton_;
            SysLobiRec.onMicEnableError += OnMicEnableError;
        }

        void removeCallback_()
        {
            view_.lobiSetting.onPress -= onPressButton_;
            SysLobiRec.onMicEnableError -= OnMicEnableError;
        }

        void onPressButton_(LobiSettingType type, bool value)
        {
            switch (type)
            {
                case LobiSettingType.UseRecord:
                    {
#if UNITY_ANDROID
                        if (!SysLobiRec.isSupported && Kayac.Lobi.SDK.LobiRecBridge.ShouldUseRecAfterNougat())
                        {
                            Kayac.Lobi.SDK.LobiRecBridge.ShowDownloadLobiDialog();
                            return;
                        }
#endif
                        if (!SimLobiSetting.confirm)
                        {
                            cmdRequest_ = SelfCommandParallel(cmdConfirm);
                        }
                        else
                        {
                            SimLobiSetting.useRecord = value;

                            // OFF→ONになった場合のみ、マイクの状態を設定する(録画設定でマイクOFFにしても、別の方法でOFFになるため、わざわざONにする必要を感じない)
                            if (value) SimLobiSetting.SetMicEnable(SimLobiSetting.useMic);
                        }
                    }
                    break;
                case LobiSettingType.RecordQuest:
                    {
                        SimLobiSetting.recordQuest = value;
                    }
                    break;
                case LobiSettingType.RecordGacha:
                    {
                        SimLobiSetting.recordGacha = value;
                    }
                    break;
                case LobiSettingType.UseMic:
                    {
                        SimLobiSetting.useMic = value;
                        SimLobiSetting.SetMicEnable(value);
                    }
                    break;
                case LobiSettingType.UseWipe:
                    {
                        SimLobiSetting.useWipe = value;
                    }
                    break;
                case LobiSettingType.Preview:
                    {
                        SysDebug.Log("LobiSettingType.Preview");
                        SimLobiSetting.PresentLobiPost();

                    }
                    break;
            }

            view_.lobiSetting.Setup();
            SimLobiSetting.Save();
        }

        void OnMicEnableError(string message)
        {
            SimLobiSetting.useMic = false;
            if (view_ != null)
            {
                view_.lobiSetting.Setup();
            }
        }
    }
}
