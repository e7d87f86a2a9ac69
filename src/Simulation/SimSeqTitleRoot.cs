/*
 * Runs the startup flow that leads from launch to the main scene. Phases 0 to 4 run boot checks:
 * end-date state, an ending screen for one state, asset bundle setup and a version check shown
 * behind a loading lock. From there control goes either to the normal title path (phases 100 to
 * 102) or, after an SNS launch, to a login path (phases 200 to 202). Both paths set a caller tag
 * and load the "SimRoot" level. The SNS path falls back to phase 100 on a failed login, a missing
 * account or an unfinished tutorial.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    // タイトルルートシーケンス
    //
    public class SimSeqTitleRoot : SysSequenceBase
    {
        /// <summary>
        /// Kept from phase 201 to phase 202, where it is stored as the login data.
        /// </summary>
        private SimJsonLogin jsonLogin_;
        /// <summary>
        /// Locked for the version check and unlocked afterwards; OnDestroy unlocks it too, so
        /// destroying the sequence mid-check doesn't leave it locked.
        /// </summary>
        private SimLoadingAccess loading_;

        public SimSeqTitleRoot() : base()
        {
            // 通信完了していない状態でタップされたら破棄する
            SimUIButton.IgnorePressIfNoEvent = true;

            // ロード中表示
            loading_ = new SimLoadingAccess(false);
        }

        protected override void OnDestroy()
        {
            if (loading_ != null)
            {
                loading_.Unlock();
                loading_ = null;
            }
            base.OnDestroy();
        }

        // シーケンスのエントリ
        protected override void cmdEntry()
        {
            switch (phase)
            {
                // 終了日による状態変更のチェック
                case 0:
                    // The matching Stop is in phase 100, so the timing covers every check before
                    // the title.
                    SysStopwatch.Start("BeforeTitle");

                    WaitSequence(new SimSeqEndingDateCheck());
                    phase++;
                    break;
                // エンディング状態ならSKU版エンディングを表示
                case 1:
                    // The phase is not advanced in this branch, so case 1 is evaluated again after
                    // the ending sequence finishes.
                    if (SimParamManager.endingState == 3) //SKU向け
                    {
                        WaitSequence(new SimSeqTitleTopEnding());
                    } else {
                        phase++;
                    }
                    break;
                // アセットバンドルの初期化を待つ
                case 2:
                    WaitSequence(new SimSeqInitAssetBundle());
                    phase++;
                    break;
                // バージョンチェック
                case 3:
                    loading_.Lock(true);
                    WaitSequence(new SimSeqUpdateVersionCheck());
                    phase++;
                    break;
                // SKUタイトル、通常タイトルに遷移する前のチェック
                case 4:
                    loading_.Unlock();

                    // SNSからの起動はタイトルをスキップして直接遷移する
                    if (SimSNSHandler.isHandled)
                    {
                        SimSNSHandler.isHandled = false;
                        // A goto case doesn't change phase, which is why phases 100 and 200 set
                        // phase themselves.
                        goto case 200;
                    }

                    // The ending screen only appears for state 2 when there is no account ID;
                    // phase stays 4, so this case is checked again afterwards.
                    if (SimParamManager.endingState == 2 && string.IsNullOrEmpty(SysAccount.accountId)) //SKU終了した人向け
                    {
                        WaitSequence(new SimSeqTitleTopEnding());
                    }
                    else
                    {
                        goto case 100;
                    }
                    break;

                // ここからタイトル演出
                case 100:
                    // Needed because this case is also reached by goto from phases 4, 200 and 201.
                    phase = 100;
                    SysStopwatch.Stop("BeforeTitle");

                    //ゲーム説明
                    if (string.IsNullOrEmpty(SysAccount.accountId))
                    {
                        WaitSequence(new SimSeqFirstMovie());
                    }
                    phase++;
                    break;

                // タイトルへ
                case 101:
                    // The match needs "qa" at index 1 or later. For example "sim-qa" (index 4)
                    // takes this branch, while "qa-sim" (index 0) does not. Phase is not advanced
                    // in this branch.
                    if (SysBuildSetting.serverName.IndexOf("qa") >= 1)
                    {
                        WaitSequence(new SimSeqTitleTopEnding());
                    }
                    else
                    {
                        if (SimParamManager.endingState == 2)
                        {
                            // SKU無料化されている状態
                            WaitSequence(new SimSeqTitleTopRefund());
                        }
                        else
                        {
                            WaitSequence(new SimSeqTitleTop());
                        }
                        phase++;
                    }
                    break;

                case 102:
                    // The scene load comes after the caller tag is set, so the caller tag is
                    // already set when the next scene starts.
                    SimParamManager.callOtherScene.callFrom = SimCallFrom.Title;
                    Application.LoadLevel("SimRoot");
                    Done(null);
                    break;

                // SNSタイトルへ
                case 200:
                    phase = 200;
                    if (string.IsNullOrEmpty(SysAccount.accountId))
                    {
                        // Without an account the SNS route can't log in, so a caution dialog is
                        // shown and phase 100 resumes the normal title.
                        WaitSequence(SimSeqMessageDialog.CreateConfirm(
                                            SysTextData.GetText("common_caution"),
                                            SysTextData.GetText("url_multi_tutorial_not_cleared"),
                                            SysUIPanelId.Dialog));
                        phase = 100;
                    }
                    else
                    {
                        // 送るパラメタを作成し、SNSタイトル送信
                        WaitSequence(new SimSeqHttpRequestLogin()
                        {
                            account = SysAccount.accountId,
                            uuid = SysAccount.uuid,
                            platform = SimSeqUpdateVersionCheck.GetPlatform(),
                            device = SystemInfo.deviceModel,
                            check_code = SimParamManager.jsonVersionCheck.checkCode,
                        });
                        phase++;
                    }
                    break;

                case 201:
                    // On a failed request the flow continues straight into the normal title within
                    // the same call.
                    if (SimHttpUtil.IsFail(lastRequest))
                    {
                        // SNSタイトルに失敗したので、通常タイトルへ
                        goto case 100;
                    }

                    jsonLogin_ = (SimJsonLogin)lastRequest.result;

                    // The stored asset version is replaced only by a non-empty value other than
                    // "0".
                    if (!string.IsNullOrEmpty(jsonLogin_.assetVersion) && jsonLogin_.assetVersion != "0")
                    {
                        SysBuildSetting.assetVersion = jsonLogin_.assetVersion;
                    }

                    // A non-zero next tutorial ID means the tutorial is unfinished, which gets the
                    // same caution dialog and return to the title as a missing account.
                    if (jsonLogin_.nextTutorialId != 0)
                    {
                        WaitSequence(SimSeqMessageDialog.CreateConfirm(
                                            SysTextData.GetText("common_caution"),
                                            SysTextData.GetText("url_multi_tutorial_not_cleared"),
                                            SysUIPanelId.Dialog));
                        phase = 100;
                    }
                    else
                    {
                        // ゲーム基本データ更新
                        WaitSequence(new SimSeqUpdateGameBaseData());
                        phase++;
                    }
                    break;

                case 202:
                    SimParamManager.jsonLoginData = jsonLogin_;

                    // ログイン結果に応じたSNS起動処理
                    SimParamManager.callOtherScene.callFrom = SimCallFrom.SNSMulti;
                    // The default tag SNSMulti is replaced by GvG when the battle data is marked
                    // as GvG.
                    if (SimParamManager.battleParameter.battleData.isGvG)
                    {
                        SimParamManager.callOtherScene.callFrom = SimCallFrom.GvG;
                    }
                    Application.LoadLevel("SimRoot");
                    Done(null);
                    break;
            }
        }
    }
}
