/*
 * Registers a guest GUID account with the Noah facade once the JSON home parameters are loaded and
 * the facade is connected, run as a step-by-step procedure driven from Update. The procedure's
 * Func is set to Init, WaitSetGUID or null to mark the current step. Init returns without changing
 * Func while it is not ready, so the same step runs again on later frames. When SetGUID is
 * started, this object listens for OnSetGUIDCompleted. The handler then retries, ends the
 * sequence, or on a first-time success sends the Noah ID to the server through a coroutine that
 * polls the HTTP request. Resuming from pause restarts the sequence at Init.
 */
namespace Simulation
{
    using System;
    using System.Collections;
    using UnityEngine;

    /// <summary>
    /// NoAHInit
    /// </summary>
    public class NoahInitMain : SysSingletonBase<NoahInitMain>
    {
        /// <summary>
        /// Holds the current step in Func; assigning null ends the sequence, and assigning Init
        /// restarts it.
        /// </summary>
        private DRAROTEC.SysProcedure m_Proc = new DRAROTEC.SysProcedure();

        //=========================================================
        // Public methods
        //=========================================================

        //==============================
        // Constructor
        //==============================
        #region コンストラクタ

        public NoahInitMain() : base()
        {
        }

        #endregion

        //=========================================================
        // Private methods
        //=========================================================

        //==============================
        // MonoBehaviour LifeCycle
        //==============================
        #region MonoBehaviourライフサイクル

        /// <summary>
        /// Unityのメソッド Start.
        /// </summary>
        private void Start()
        {
            // Init is the first step; until its checks pass, it leaves Func unchanged, so it is
            // executed again on later frames.
            this.m_Proc.Func = this.Init;
        }

        /// <summary>
        /// Unityのメソッド Update.
        /// </summary>
        private void Update()
        {
            this.m_Proc.Execute();
        }

        /// <summary>
        /// アプリのフォアグラウンドにあったとき実行.
        /// </summary>
        /// <param name="flag">if set to <c>true</c> [flag].</param>
        public void OnApplicationPause(bool flag)
        {
            // A false flag means the app is returning to the foreground, so Init runs again and
            // rechecks the connection and GUID state, even if the sequence had already finished.
            if (false == flag)
            {
                this.m_Proc.Func = this.Init;
            }
        }

        #endregion

        //==============================
        // Sys method
        //==============================
        #region Systemメソッド

        /// <summary>
        /// Sys機能用初期化処理.
        /// </summary>
        protected override void OnSingletonAwake()
        {
        }

        /// <summary>
        /// Sys処理用廃棄処理.
        /// </summary>
        protected override void OnSingletonDestroy()
        {
        }

        #endregion

        //==============================
        // Private Logic
        //==============================
        #region 非公開ロジック

        /// <summary>
        /// Noahセットアップ.
        /// </summary>
        private void Init()
        {
            // Func stays Init here, so this check repeats every frame until the JSON home data
            // exists.
            if(null == SimParamManager.jsonHome)
            {
                // json反映まだなので抜ける
                return;
            }

            if(DRAROTEC.SysNoahFacade.IsNoahUnavailable)
            {
                // Noah機能が利用不可の時は処理をこれ以降飛ばします。
                this.m_Proc.Func = null;
                return;
            }

            if(false == SysSingletonBase<DRAROTEC.SysNoahFacade>.instance.Connected)
            {
                // 完了するまでしばらく待ちます。
                return;
            }

            // A GUID is already set, so there is nothing to register and the sequence ends without
            // subscribing to the completion event.
            if(SysSingletonBase<DRAROTEC.SysNoahFacade>.instance.HasSetGUID)
            {
                this.m_Proc.Func = null;
                return;
            }
            else
            {
                // ゲストユーザーのGUIDアカウントを登録（必要な場合）
                SysSingletonBase<DRAROTEC.SysNoahFacade>.instance.SetGUID();

                // 結果リスナーを登録.
                SysSingletonBase<DRAROTEC.SysNoahFacade>.instance.OnSetGUIDCompleted += this.OnSetGUIDCompleted;

                // 完了するまでしばらく待ちます。
                this.m_Proc.Func = this.WaitSetGUID;
            }
        }

        /// <summary>
        /// Wait setguid.
        /// </summary>
        private void WaitSetGUID()
        {
        }

        /// <summary>
        /// Handles the set GUID completed event.
        /// </summary>
        /// <param name="resultState">Result state.</param>
        private void OnSetGUIDCompleted(NoahUnity.Noah.ResultState resultState)
        {
            AppDebug.Log("NoahInitMain::OnSetGUIDComplete: resultStatus=" + resultState);

            // 結果リスナーを削除.
            SysSingletonBase<DRAROTEC.SysNoahFacade>.instance.OnSetGUIDCompleted -= this.OnSetGUIDCompleted;

            // The listener is removed before branching because the ERR_NO_SYSTEM branch goes back
            // to Init, which subscribes again when it calls SetGUID; this keeps at most one
            // subscription at a time.
            switch(resultState)
            {
                case NoahUnity.Noah.ResultState.ERR_NO_SYSTEM:
                    // NoAH初期化未完了
                    this.m_Proc.Func = this.Init;
                    break;

                // Only a first-time registration sends the Noah ID to the server. Both callbacks
                // only log, and Func is cleared at once without waiting for the coroutine to
                // finish.
                case NoahUnity.Noah.ResultState.SUCCESS_FIRST:
                    // 初回GUIDアカウント登録成功
                    if(false == string.IsNullOrEmpty(DRAROTEC.SysNoahFacade.NoahID))
                    {
                        // NoahIDをサーバーへ送信
                        SimSeqHttpRequestRegistNoahId req = new SimSeqHttpRequestRegistNoahId();
                        req.noah_id = DRAROTEC.SysNoahFacade.NoahID;
                        // The coroutine runs on this MonoBehaviour, so Unity stops it if this
                        // object is disabled or destroyed before the request completes.
                        base.StartCoroutine(
                            this.WaitHttpRequest<SimSeqHttpRequestRegistNoahId>(
                                req,
                                delegate(SimSeqHttpRequestRegistNoahId res)
                                {
                                    AppDebug.Log("Register NoahID success.(" + res.jsonResult.res + ")");
                                },
                                delegate(SimSeqHttpRequestRegistNoahId res)
                                {
                                    AppDebug.Log("Register NoahID failure.(" + res.jsonResult.res + ")");
                                }
                            ));
                    }
                    else
                    {
                        // 念のため登録失敗しても何もしない
                    }
                    // 処理終了
                    this.m_Proc.Func = null;
                    break;

                case NoahUnity.Noah.ResultState.SUCCESS:
                    // Noah初期化済み
                    this.m_Proc.Func = null;
                    break;

                // Any other result, including errors other than ERR_NO_SYSTEM, ends the sequence
                // with no retry; only a later resume from pause starts it again.
                default:
                    this.m_Proc.Func = null;
                    break;
            }
        }

        /// <summary>
        /// Httpリクエスト待ち
        /// </summary>
        private IEnumerator WaitHttpRequest<T>(T req, Action<T> successCallback, Action<T> failureCallback) where T : SimSeqHttpRequestBase 
        {
            // Yields once per frame until the underlying request reports done; if it never
            // completes, the coroutine keeps waiting and neither callback runs.
            while (req.request.isDone == false)
            {
                yield return null;
            }

            // isSuccess chooses which callback gets the same request object, whose jsonResult the
            // callbacks read; each callback is null-checked, so either may be omitted.
            if (req.isSuccess)
            {
                if(null != successCallback)
                {
                    successCallback(req);
                }
            }
            else
            {
                if(null != failureCallback)
                {
                    failureCallback(req);
                }
            }
        }

        #endregion
    }
}
