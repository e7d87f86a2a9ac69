/*
 * Sends each URL scheme stored in PlayerPrefs to the AtomReward endpoint, one at a time, by
 * running a step machine once per frame. Update advances m_Proc every frame. Init, WaitAnalyze and
 * SendURLScheme pass control along by assigning m_Proc.Func, and resuming the app restarts at Init
 * when no request is in flight. SendURLScheme sends only the first stored scheme and then clears
 * the step. The HTTP callbacks erase that scheme and queue SendURLScheme again, so the stored list
 * drains one entry per round trip. A confirm dialog opened on success holds back the next send
 * until it is done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// Class AtomManager.
    /// </summary>
    public class AtomManager : SysSingletonBase<AtomManager>
    {
        // 非同期処理管理
        SysProcedure m_Proc;

        // HTTP 処理
        SimSeqHttpRequestBase m_HttpRequest;

        // メッセージダイアログ
        SimSeqMessageDialog m_MessageDialog;

        // 自社アプリURLスキームの文字列 (★自社アプリ側は本設定値に合わせてください)
        public readonly string customScheme = "monstergear.atom";
        public readonly string customSchemeAdam = "monstergear.playbit";
        /// <summary>
        /// PlayerPrefs key that holds the list of schemes waiting to be sent, joined with
        /// customSchemeDelimiter.
        /// </summary>
        public readonly string prefsKeyCustomScheme = "AtomScheme";
        /// <summary>
        /// GetURLScheme uses this separator to split the stored string, and EraseURLScheme uses it
        /// to rejoin the string. Init also passes it to AppPreference.
        /// </summary>
        public readonly string customSchemeDelimiter = ";";

        //=========================================================
        // Properties
        //=========================================================
        public bool IsRequestBusy
        {
            get
            {
                // True from the moment WaitHttpRequest starts until after its success or failure
                // callback returns, so the callbacks themselves still see a busy state.
                return m_HttpRequest != null;
            }
        }

        /// <summary>
        /// Set true on every Init and cleared only when SendURLScheme finds no stored scheme left.
        /// </summary>
        public bool cueuedURLScheme { get; private set; }

        /// <summary>
        /// Gate set from outside this class: while it is false, SendURLScheme returns at once and
        /// nothing is sent.
        /// </summary>
        public bool sendURLScheme { get; set; }

        //=========================================================
        // Unity LifeCycle
        //=========================================================
        protected override void OnSingletonAwake()
        {
            m_Proc = new SysProcedure(Init);
        }

        void Update()
        {
            m_Proc.Execute();
        }

        void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                AppDebug.Log("AtomManager:Suspending...");
            }
            else
            {
                AppDebug.Log("AtomManager:Resuming...");
                // Restarting is skipped while a request is in flight, so that request's callbacks
                // keep control of m_Proc.Func.
                if (!IsRequestBusy)
                {
                    // アプリ再開時に URLScheme を確認
                    m_Proc.Func = Init;
                }
            }
        }

        //=========================================================
        // Public Method
        //=========================================================
        /// <summary>
        /// URLスキームの取得
        /// </summary>
        /// <returns>The URL scheme.</returns>
        public string GetURLScheme()
        {
            string url_scheme = null;
            if (PlayerPrefs.HasKey(prefsKeyCustomScheme))
            {
                AppDebug.Log(prefsKeyCustomScheme + "=" + PlayerPrefs.GetString(prefsKeyCustomScheme));
                // Empty entries are dropped, so a stored "a;;b" yields ["a","b"] and returns "a".
                // A value made only of delimiters yields no entries and returns null, the same as
                // a missing key.
                var schemes = PlayerPrefs.GetString(prefsKeyCustomScheme).Split(new string[] { customSchemeDelimiter }, StringSplitOptions.RemoveEmptyEntries);
                if (schemes.Length > 0)
                {
                    url_scheme = schemes[0];
                }
            }
            else
            {
                AppDebug.Log(prefsKeyCustomScheme + "=(none)");
            }
            return url_scheme;
        }

        public void EraseURLScheme(string url_scheme)
        {
            if (PlayerPrefs.HasKey(prefsKeyCustomScheme))
            {
                var schemes = PlayerPrefs.GetString(prefsKeyCustomScheme).Split(new string[] { customSchemeDelimiter }, StringSplitOptions.RemoveEmptyEntries);
                // Removes every entry equal to url_scheme, duplicates included: erasing "a" from
                // "a;b;a" stores "b". If url_scheme is absent, the list is still rewritten without
                // empty entries.
                var new_schemes = Array.FindAll(schemes, s => s != url_scheme);
                if (new_schemes.Length == 0)
                {
                    // Deleting the key, rather than storing an empty string, makes HasKey false,
                    // so GetURLScheme then returns null.
                    PlayerPrefs.DeleteKey(prefsKeyCustomScheme);
                }
                else
                {
                    PlayerPrefs.SetString(prefsKeyCustomScheme, String.Join(customSchemeDelimiter, new_schemes));
                }
            }
        }

        //=========================================================
        // Private Method
        //=========================================================
        /// <summary>
        /// 初期化
        /// </summary>
        void Init()
        {
            cueuedURLScheme = true;

            AppPreference.AtomDefinition_setCustomSchemeAdam(customSchemeAdam);
            AppPreference.AtomDefinition_setCustomScheme(customScheme);
            AppPreference.AtomDefinition_setPrefsKeyCustomScheme(prefsKeyCustomScheme);
            AppPreference.AtomDefinition_setCustomSchemeDelimiter(customSchemeDelimiter);
            // When AnalyzeCustomScheme returns false, m_Proc.Func is left at Init and the sequence
            // does not move on to WaitAnalyze.
            if (AtomHandler.AnalyzeCustomScheme())
            {
                m_Proc.Func = WaitAnalyze;
            }
        }

        /// <summary>
        /// Checks AtomHandler.IsReady on each call. Until it is true, m_Proc.Func stays at
        /// WaitAnalyze.
        /// </summary>
        void WaitAnalyze()
        {
            // 初期化完了を待つ
            if (AtomHandler.IsReady())
            {
                AppDebug.Log("AtomHandler ready");
                // URLスキームの送信
                m_Proc.Func = SendURLScheme;
            }
        }

        /// <summary>
        /// URLスキームの送信
        /// </summary>
        void SendURLScheme()
        {
            // Returning without clearing m_Proc.Func keeps this step queued until sendURLScheme is
            // set.
            if (!sendURLScheme)
            {
                return;
            }
            // The confirm dialog from the previous reward must be done before the next scheme is
            // sent, so this loop has at most one dialog open.
            if (m_MessageDialog != null && !m_MessageDialog.request.isDone)
            {
                return;
            }
            m_MessageDialog = null;
            var url_scheme = GetURLScheme();
            if (url_scheme != null)
            {
                AppDebug.Log("url = " + url_scheme);
                // Unity runs a coroutine up to its first yield inside StartCoroutine, so
                // m_HttpRequest is already set and IsRequestBusy true when this returns.
                StartCoroutine(WaitHttpRequest(new SimSeqHttpRequestAtomReward
                {
                    url_scheme = url_scheme,
                    platform = 2,
                    noah_id = String.Empty,
                }, AtomRewardSuccess, AtomRewardFailure));
            }
            else
            {
                AppDebug.Log("url = (null)");
                // Nothing is left to send, so both flags are cleared and the loop ends until the
                // next Init.
                cueuedURLScheme = false;
                sendURLScheme = false;
            }
            // Stops the step machine; only a callback or Init on resume puts a step back.
            m_Proc.Func = null;
        }

        void AtomRewardSuccess(SimSeqHttpRequestAtomReward req)
        {
            AppDebug.Log(">>> AtomReward Success !!!  PrizepackId = " + req.jsonResult.prizepack_id);
            if (!SysStringExtension.IsNullOrEmpty(req.jsonResult.info_msg))
            {
                m_MessageDialog = SimSeqMessageDialog.CreateConfirm(req.jsonResult.info_msg, SysUIPanelId.System);
            }
            // Erasing the sent scheme lets the queued SendURLScheme pick up the next stored entry.
            EraseURLScheme(req.url_scheme);
            m_Proc.Func = SendURLScheme;
        }

        void AtomRewardFailure(SimSeqHttpRequestAtomReward req)
        {
            AppDebug.Log(">>> AtomReward Failure = " + (req.jsonResult != null ? req.jsonResult.msg : string.Empty));

            // For these two codes the scheme stays in PlayerPrefs and no step is queued, so it is
            // retried only after a later Init, such as on resume. Any other failure drops the
            // scheme and continues with the next one.
            switch (req.resCode)
            {
                // 処理中のため
                case 107000:
                // 処理中のため(二重送信制御)
                case 107010:
                    break;
                default:
                    EraseURLScheme(req.url_scheme);
                    m_Proc.Func = SendURLScheme;
                    break;
            }
        }

        /// <summary>
        /// Generic over the request type, so each callback receives the typed request along with
        /// its jsonResult.
        /// </summary>
        IEnumerator WaitHttpRequest<T>(T req, Action<T> successCallback, Action<T> failureCallback)
        where T : SimSeqHttpRequestBase
        {
            m_HttpRequest = req;
            // Yields once per frame until the request is done, instead of blocking the main
            // thread.
            while (!req.request.isDone)
            {
                yield return null;
            }

            if (req.isSuccess)
            {
                if (successCallback != null)
                {
                    successCallback(req);
                }
            }
            else
            {
                if (failureCallback != null)
                {
                    failureCallback(req);
                }
            }
            // Cleared only after the callback has run, which is why IsRequestBusy stays true
            // inside it.
            m_HttpRequest = null;
        }
    }
}
