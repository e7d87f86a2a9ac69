/*
 * Runs one HTTP API call as a phase-driven sequence: each cmdEntry call advances a switch on
 * phase, and goto case lets one call cross several phases. A request registers with
 * SimSeqHttpRequestManager when constructed and waits until no earlier non-parallel request is
 * still listed. It then sends its fields plus a timestamp, polls for completion or timeout, and
 * parses the reply on SysThreadPool. The parsed code and status decide whether it completes with
 * Done, retries after a wait, shows an error, maintenance or offline dialog, or fades out and
 * loads scene 0. Subclasses supply the URL, fields, parser and result accessors.
 */
using System.Linq;

using DRAROTEC;

using UnityEngine;

using System.Collections.Generic;
using System;

namespace Simulation
{
    public class SimSeqHttpRequestBase : SysSequenceBase
    {
        public const string MAINTENANCE_URL = "https://www.game.example/webview/game/mente/index.html";
        /// <summary>
        /// Non-parallel requests count network and parse failures in retryCounter_. The first
        /// failure retries silently; the second, when the counter reaches 2, shows a confirm dialog
        /// before trying again from scratch.
        /// </summary>
        private const int RetryCount = 2;
        /// <summary>
        /// Seconds of unscaled time waited before any retry; the wait must exceed this value, not
        /// merely reach it.
        /// </summary>
        private const float RetryWait = 1.0f;
        /// <summary>
        /// Seconds of unscaled time allowed between sending and a finished response before phase
        /// 1002 treats the call as timed out; callers can change it through timeoutTime.
        /// </summary>
        private const float DefaultTimeoutTime = 20.0f;
        private const float AccessWarnTime = 1e+10f;

        public SimSeqHttpRequestBase()
            : base()
        {
            timeoutTime_ = DefaultTimeoutTime;
            SimSeqHttpRequestManager.instance.AddRequest(this);
            timestamp_ = getTimeStamp_();
            simServer_ = SysBuildSetting.simServer;
            keepAlive_ = SysBuildSetting.keepAlive;
        }

        /// <summary>
        /// Once login data exists, the account id becomes the request encryption key; before that a
        /// fixed literal is used.
        /// </summary>
        public static string EncryptKey()
        {
            return SimParamManager.jsonLoginData != null ? SysAccount.accountId : "YOUR_DEFAULT_ENCRYPT_KEY";
        }

        private SysHttpRequest httpRequest_ = null;
        private SysCommandRequest dummyRequest_ = null;
        private float retryWait_ = 0.0f;
        private float accessTime_ = 0.0f;
        private int retryCounter_ = 0;
        private bool enableAccessIcon_ = true;
        /// <summary>
        /// Result codes whose error dialog is titled with the common_information text instead of
        /// common_error; see getTitle_.
        /// </summary>
        private static int[] ResCodeInfomation = new int[] { -3, -4, -7, -8, 10, 50208 };

        private int errorCode_ = 0;
        private bool accessing_ = false;
        private bool usingAccessingIcon_ = false;
        private bool usePostMethod_ = false;
        private float timeoutTime_;
        private bool keepAlive_;
        private bool isWarned_ = false;
        private bool isAccessParallel_ = false;
        private bool isAdditive_ = false;
        /// <summary>
        /// Parsed reply, produced by the subclass's Deserialize on the worker task and later passed
        /// to Done or handed to a dummy server.
        /// </summary>
        private object jsonResult_ = null;
        private bool suspendOnError_ = false;
        private bool ignoreErrorCode_ = false;
        private string timestamp_;
        private string errorMessage_;
        private string rawText_;
        private DeserializeTask deserializeTask_;
        private string simServer_;
        /// <summary>
        /// Extra key/value pairs from AddField, sent after the subclass's own setupField_ fields
        /// and before the timestamp.
        /// </summary>
        private List<Field> fields_ = new List<Field>();

        public void EnableAccessIcon()
        {
            enableAccessIcon_ = true;

            updateAccessIcon_();
        }

        public void DisableAccessIcon()
        {
            enableAccessIcon_ = false;

            updateAccessIcon_();
        }

        public bool isAccessParallel
        {
            get { return this.isAccessParallel_; }
            set  { this.isAccessParallel_ = value; }
        }

        public bool pause { get; set; }
        public bool loadingIconImmediate { get; set; }

        public float timeoutTime
        {
            set { timeoutTime_ = value; }
            get { return timeoutTime_; }
        }

        public bool keepAlive
        {
            set { keepAlive_ = value; }
            get { return keepAlive_; }
        }

        public bool usePostMethod
        {
            set { usePostMethod_ = value; }
            get { return usePostMethod_; }
        }

        public bool suspendOnError
        {
            set { suspendOnError_ = value; }
            get { return suspendOnError_; }
        }

        public bool ignoreErrorCode
        {
            set { ignoreErrorCode_ = value; }
            get { return ignoreErrorCode_; }
        }

        public string rawText { get { return rawText_; } }

        public int resCode
        {
            get
            {
                return GetResCode();
            }
        }

        public bool isSuccess
        {
            get
            {
                // request is the sequence's inherited request object; a finished request with
                // result code 0 counts as success, and any other code as failure.
                return request.isDone && GetResCode() == 0;
            }
        }

        public bool isFail
        {
            get
            {
                return request.isDone && GetResCode() != 0;
            }
        }

        public string simServer
        {
            set { simServer_ = value; }
            get { return simServer_; }
        }

        public void AddField(string key, string value)
        {
            fields_.Add(new Field(key, value));
        }

        /// <summary>
        /// Frees the HTTP request and leaves the manager's list, so a destroyed request can no
        /// longer block queued ones. The casts to UnityEngine.Object make the null test use Unity's
        /// equality, which also treats an already destroyed manager as null. Clearing accessing
        /// hides the loading icon if this request was showing it.
        /// </summary>
        protected override void OnDestroy()
        {
            if (httpRequest_ != null)
            {
                httpRequest_.Dispose();
                httpRequest_ = null;
            }

            if ((UnityEngine.Object)SimSeqHttpRequestManager.instance != (UnityEngine.Object)null)
            {
                SimSeqHttpRequestManager.instance.RemoveRequest(this);
            }

            accessing = false;
        }

        private string getTimeStamp_()
        {
            // Example: 12.3456 seconds since startup gives 12345 ms; with the counter now at 7,
            // the stamp is 12345*1000+7, sent as 12345007. The shared static counter keeps two
            // stamps taken in the same millisecond apart.
            long timestamp = (long)(Time.realtimeSinceStartup * 1000);

            ++requestCounter_;

            return ((timestamp * 1000 + requestCounter_)).ToString();
        }

        private static long requestCounter_ = 0;

        /// <summary>
        /// accessTime_ grows by unscaled frame time on every call, whatever the phase, so the
        /// timeout does not depend on Time.timeScale.
        /// </summary>
        protected override void cmdEntry()
        {
            accessTime_ += Time.unscaledDeltaTime;

            switch (phase)
            {
                // pause only holds the request before it starts; once past this phase it has no
                // effect.
                case 0: // フェーズ変化時は必ずここからスタート.
                    if (this.pause) { return; }
                    goto case 1000;
                case 1000: // 事前チェック.
                    // phase is set explicitly because retries jump here with goto case from other
                    // phases.
                    phase = 1000;
                    if (SimSeqHttpRequestManager.instance.IsDummyServer(this))
                    {
                        SimSeqHttpRequestManager.instance.RemoveRequest(this);
                        goto case 7000;
                    }
                    // Leaving phase at 1000 and breaking makes the queue check run again on the
                    // next call, until the manager lets this request through.
                    if (!SimSeqHttpRequestManager.instance.isEnableNetAccess(this))
                    {
                        break;
                    }
                    // Without network, a non-parallel request goes to the offline dialog; parallel
                    // ones carry on and rely on timeout and error handling.
                    if (Application.internetReachability == NetworkReachability.NotReachable && !this.isAccessParallel)
                    {
                        goto case 2000;
                    }
                    accessing = true;

                    // Waits client_wait/30 seconds before sending. For example, a server-supplied
                    // client_wait of 15 gives 0.5 s; with 0 there is no delay.
                    WaitSequence(new SimSeqWaitForSeconds(SimSeqHttpRequestManager.client_wait / 30f));
                    phase++;

                    break;
                case 1001: // リクエスト.
                    httpRequest_ = new SysHttpRequest();
                    // Subclass fields are added first, then the generic AddField pairs, then the
                    // timestamp as the only unencrypted field.
                    this.setupField_(httpRequest_);

                    foreach(Field field in fields_)
                    {
                        httpRequest_.AddField(field.key, field.value);
                    }
                    httpRequest_.AddUnencryptedField("timestamp", timestamp_);

                    httpRequest_.useSecureRequest = SimSeqHttpRequestManager.instance.IsSecureRequest(this);
                    httpRequest_.userAgent = "DORBETOR Web Client for MG 2014";
                    httpRequest_.encryptKey = EncryptKey();
                    httpRequest_.usePostMethod = usePostMethod;
                    httpRequest_.keepAlive = keepAlive_;

                    // リトライする時は、キャッシュをクリアするか、前回リクエストでクッキーを破棄していたら、クッキーも利用しないようにする
                    httpRequest_.clearServicePointCache = retryCounter_ > 0 || SimSeqHttpRequestManager.clearServicePointCache;
                    // The manager flag is consumed by whichever request sends next, so one
                    // application pause clears the cache for only one request.
                    SimSeqHttpRequestManager.clearServicePointCache = false;

                    // The full address is the server base from SysBuildSetting (or the simServer
                    // setter) followed by the subclass's url path.
                    httpRequest_.RequestStart(simServer_ + url);

                    // Reset here so the timeout in phase 1002 counts from the moment of sending.
                    accessTime_ = 0.0f;
                    phase++;
                    break;
                case 1002: // リクエスト待ち.
                    // On timeout, a non-parallel request shows the confirm dialog at 4000 and
                    // resends afterwards, while a parallel one retries silently through 5000
                    // without counting.
                    if (accessTime_ >= timeoutTime)
                    {
                        SysDebug.Log("[HTTP]Request Timeout.");
                        if (!isAccessParallel)
                        {
                            errorMessage_ = SysTextData.GetText("http_timeout");
                            goto case 4000;
                        }
                        else
                        {
                            goto case 5000;
                        }
                    }
                    // Losing connectivity while waiting abandons this attempt and moves to the
                    // offline dialog, which disposes the pending request.
                    if (Application.internetReachability == NetworkReachability.NotReachable && !this.isAccessParallel)
                    {
                        goto case 2000;
                    }

                    if (httpRequest_.isBusy) { break; }

                    // Parallel requests never increment retryCounter_, so they retry network
                    // errors repeatedly without a dialog. Non-parallel ones retry once and show
                    // the error dialog on the second failure.
                    if (httpRequest_.isError)
                    {
                        SysDebug.Log("[HTTP]Network Error. Retry... " + httpRequest_.exceptionStatus);
                        if (!this.isAccessParallel)
                        {
                            ++retryCounter_;
                            if (retryCounter_ >= RetryCount)
                            {
                                errorMessage_ = SysTextData.GetText("http_response_error", httpRequest_.exceptionStatus.ToString(), httpRequest_.statusCode.ToString());
                                goto case 4000;
                            }
                        }
                        goto case 5000;
                    }

                    // The raw text is kept before the request is disposed, so the parse and the
                    // empty-response check in 1003 can use it.
                    rawText_ = httpRequest_.result;
                    httpRequest_.Dispose();
                    httpRequest_ = null;

                    // The error log is reset so the checks in 1003 see only errors raised by this
                    // parse.
                    SysJsonUtil.InitErrorLog();

                    // Parsing runs as a SysThreadPool task through the subclass's Deserialize;
                    // accessTime_ is reset so the log in 1003 reports how long it took.
                    deserializeTask_ = new DeserializeTask(rawText_, this.Deserialize);
                    accessTime_ = 0;
                    SysThreadPool.AddTask(deserializeTask_);

                    phase++;
                    break;
                case 1003:
                    accessTime_ += Time.unscaledDeltaTime;
                    // Returning leaves phase at 1003, so completion is polled again on the next
                    // call.
                    if (!deserializeTask_.isDone)
                    {
                        return;
                    }

                    SysDebug.Log("Decompress Time:{0}s", accessTime_.ToString("0.00"));

                    jsonResult_ = deserializeTask_.result;
                    deserializeTask_ = null;
                    GC.Collect();

                    // Non-fatal parse problems in a reply with code 0 are only logged.
                    if (GetResCode() == 0 && SysJsonUtil.IsError()) {
                        SysDebug.LogWarning(SysJsonUtil.GetErrorLog());
                    }

                    if (SysJsonUtil.IsFatalError() || SysStringExtension.IsNullOrEmpty(rawText_))
                    {   // 想定外のjson構造だったので、リトライ.
                        SysDebug.LogError("[HTTP]JSON Parse Error. retry...");
                        SysJsonUtil.InitErrorLog();
                        // Broken replies share retryCounter_ with network errors, so one failure
                        // of each kind also reaches the dialog.
                        if (!this.isAccessParallel)
                        {
                            ++retryCounter_;
                            if (retryCounter_ >= RetryCount)
                            {
                                errorMessage_ = SysTextData.GetText("http_json_broken");
                                goto case 4000;
                            }
                        }
                        goto case 5000;
                    }
                    SysJsonUtil.InitErrorLog();

                    // Status is checked before the code. Status 3 is retried silently with a fresh
                    // timestamp and without touching retryCounter_, so it repeats for as long as
                    // the server answers that way. Code -4 goes to the maintenance dialog, any
                    // other nonzero code to the error dialog, and code 0 completes.
                    if (GetResStatus() == 3)
                    {   // 認証失敗.
                        timestamp_ = getTimeStamp_();  // リクエストし直す際にはタイムスタンプも変えて.
                        goto case 5000;
                    }
                    else if (GetResCode() == -4)
                    {   // メンテナンス中.
                        goto case 10000;
                    }
                    else if (GetResCode() != 0)
                    {   // エラー処理
                        goto case 3000;
                    }

                    goto case 8000;
                case 8000:
                    // Finishing path, also reached after the error dialog. Removing this request
                    // from the manager is what lets the next queued non-parallel request start.
                    phase = 8000;

                    accessing = false;

                    SimSeqHttpRequestManager.instance.RemoveRequest(this);

                    // An additive dummy server receives the real response through
                    // setupDummyServer_, and its output replaces jsonResult_ in 7001.
                    if (SimSeqHttpRequestManager.instance.IsAdditiveDummyServer(this))
                    {
                        isAdditive_ = true;
                        goto case 7000;
                    }
                    else
                    {
                        this.Done(jsonResult_);
                    }
                    break;
                case 2000:  // ネットワークに繋がっていない.
                    // The dialog is awaited with WaitSequence. After more than RetryWait seconds,
                    // 2002 resets the retry count and restarts at 1000, which checks connectivity
                    // again, so the dialog repeats while the device stays offline.
                    phase = 2000;
                    if (httpRequest_ != null)
                    {
                        httpRequest_.Dispose();
                        httpRequest_ = null;
                    }
                    accessing = false;
                    WaitSequence(SimSeqMessageDialog.CreateError(SysTextData.GetText("common_information"), SysTextData.GetText("http_internet_unavailable"), SysUIPanelId.System));
                    phase++;
                    break;
                case 2001:
                    retryWait_ = 0.0f;
                    phase++;
                    break;
                case 2002:
                    // The loading icon is shown again during the wait before resending.
                    accessing = true;
                    retryWait_ += Time.unscaledDeltaTime;
                    if (retryWait_ > RetryWait)
                    {
                        retryCounter_ = 0;
                        goto case 1000;
                    }
                    break;
                case 3000:
                    phase = 3000;

                    accessing = false;

                    // The dialog title comes from getTitle_, and its body is the server's message
                    // run through SysTextData.Process.
                    if (GetResStatus() != 3)
                    {
                        int _err = GetResCode();
                        SysDebug.Log("[HTTP]Request Error. code="+_err);

                        WaitSequence(SimSeqMessageDialog.CreateError(this.getTitle_(GetResCode()), SysTextData.Process(GetErrorMessage()), SysUIPanelId.System));
                    }
                    phase++;
                    break;
                case 3001:
                    // Status 2 leaves the screen by fading out and reloading scene 0; any other
                    // status completes with the error result, so the caller sees isFail.
                    if (GetResStatus() == 2)
                    {   // 認証失敗.
                        goto case 6000;
                    }
                    goto case 8000;
                // Confirm dialog for timeouts, repeated network errors and broken replies. After
                // the user closes it (4001 waits on lastRequest, the dialog), 4002 waits over
                // RetryWait seconds, resets retryCounter_ and resends, so these errors never
                // complete the request with a failure.
                case 4000:
                    phase = 4000;
                    if (httpRequest_ != null)
                    {
                        httpRequest_.Dispose();
                        httpRequest_ = null;
                    }

                    accessing = false;
                    WaitSequence(SimSeqMessageDialog.CreateConfirm(errorMessage_, SysUIPanelId.System));
                    phase++;
                    break;
                case 4001:
                    if (!lastRequest.isDone)
                    {
                        break;
                    }
                    retryWait_ = 0.0f;
                    phase++;
                    break;
                case 4002:
                    accessing = true;
                    retryWait_ += Time.unscaledDeltaTime;
                    if (retryWait_ > RetryWait)
                    {   // 待機後に再度リクエストする.
                        retryCounter_ = 0;
                        goto case 1000;
                    }
                    break;
                // Silent retry: the old request is disposed, then after RetryWait seconds the flow
                // restarts at 1000 with retryCounter_ kept, so earlier failures still count toward
                // the dialog.
                case 5000: // 認証(リトライ前にwww破棄)
                    phase = 5000;
                    if (httpRequest_ != null)
                    {
                        httpRequest_.Dispose();
                        httpRequest_ = null;
                    }
                    retryWait_ = 0.0f;
                    phase++;
                    break;
                case 5001:
                    retryWait_ += Time.unscaledDeltaTime;
                    if (retryWait_ > RetryWait)
                    {
						goto case 1000;
                    }
                    break;
                // Fades to black for 0.2 seconds, loads scene index 0, then stays in 6002 doing
                // nothing, so the sequence never calls Done.
                case 6000:
                    phase = 6000;
                    WaitSequence(new SysSeqFadeBlack(0.2f));
                    phase++;
                    break;
                case 6001:
					Application.LoadLevel(0);
                    phase++;
                    break;
                case 6002:
                    break;
                    // ダミーサーバー処理.
                case 7000:
                    // Runs the subclass's cmdDummyServer as a command of this sequence and
                    // completes with whatever result it produced.
                    phase = 7000;
                    dummyRequest_ = SelfCommand(this.cmdDummyServer);
                    phase++;
                    break;
                case 7001:
                    jsonResult_ = dummyRequest_.result;
                    Done(jsonResult_);
                    break;
                case 10000: // メンテナンス処理
                    phase = 10000;
                    // Maintenance dialog: the first button opens MAINTENANCE_URL in the browser;
                    // with either button, 10002 then fades out and reloads scene 0.
                    accessing = false;

                    {
                        int _err = GetResCode();
                        SysDebug.Log("[HTTP]Request Error. code=" + _err);

                        string message = SysTextData.GetText("webview_maintenance");
                        // The server message, after SysTextData.Process, becomes the dialog's
                        // second text argument.
                        string url = SysTextData.Process(GetErrorMessage());

                        int instantiateType = (int)SysUIPanelId.System;

                        SimDialogButtonInfo buttonInfo1 = new SimDialogButtonInfo
                            {
                                text = SysTextData.GetText("webview_maintenance_title"),
                                color = SimDialogButtonColor.Green
                            };

                        SimDialogButtonInfo buttonInfo2 = new SimDialogButtonInfo
                        {
                            text = SysTextData.GetText("webview_maintenance_info"),
                            color = SimDialogButtonColor.Green
                        };

                        WaitSequence(new SimSeqMessageDialog(message, url, (SysUIPanelId)instantiateType, buttonInfo1, buttonInfo2, null));
                    }
                    phase++;
                    break;
                case 10001:
                    if ((SimDialogResultType)lastRequest.result == SimDialogResultType.MSGBTN1)
                    {
                        Application.OpenURL(MAINTENANCE_URL);
                    }
                    phase++;
                    break;
                case 10002:
                    goto case 6000;
            }
        }

        /// <summary>
        /// With these defaults, a bare subclass sends to the server base with no extra fields,
        /// parses nothing and reports code 0 and status 0, so its reply counts as success.
        /// </summary>
        protected virtual string url { get { return string.Empty; } }

        protected virtual void setupField_(SysHttpRequest httpRequest)
        {
        }

        /// <summary>
        /// Used only on the dummy-server path through phase 7000; the default finishes with a null
        /// result.
        /// </summary>
        protected virtual void cmdDummyServer()
        {
            this.Done(null);
        }

        /// <summary>
        /// Called on the thread-pool task with the raw reply; the return value becomes jsonResult_.
        /// </summary>
        protected virtual object Deserialize(string jsonText)
        {
            return null;
        }

        protected virtual int GetResCode()
        {
            return 0;
        }

        protected virtual string GetErrorMessage()
        {
            return string.Empty;
        }

        protected virtual int GetResStatus()
        {
            return 0;
        }

        /// <summary>
        /// Every change re-evaluates the shared loading icon, so setting accessing is how the
        /// phases show or hide it.
        /// </summary>
        private bool accessing
        {
            get { return accessing_; }
            set
            {
                accessing_ = value;

                updateAccessIcon_();
            }
        }

        /// <summary>
        /// usingAccessingIcon_ records whether this instance called SimLoading.Show, so only an
        /// instance that showed the icon calls Hide, and at most once per Show.
        /// </summary>
        private void updateAccessIcon_()
        {
            if (!usingAccessingIcon_ && accessing_)
            {
                SimLoading.Show(loadingIconImmediate);

                usingAccessingIcon_ = true;
            }

            if (usingAccessingIcon_ && !accessing_)
            {
                SimLoading.Hide();

                usingAccessingIcon_ = false;
            }
        }

        /// <summary>
        /// Passes the additive flag and the current parsed response to a SimSeqHttpDummyServerBase;
        /// any other sequence is returned untouched.
        /// </summary>
        protected SysSequenceBase setupDummyServer_(SysSequenceBase dmy)
        {
            SimSeqHttpDummyServerBase dummy = dmy as SimSeqHttpDummyServerBase;

            if (dummy != null)
            {
                dummy.isAdditive = isAdditive_;
                dummy.serverResponse = jsonResult_;
            }

            return dmy;
        }

        /// <summary>
        /// Example: code -4 yields the common_information title, and code 1 the common_error title.
        /// </summary>
        private string getTitle_(int resCode)
        {
            if (ResCodeInfomation.Contains(resCode))
            {
                return SysTextData.GetText("common_information");
            }
            return SysTextData.GetText("common_error");
        }

        private class Field
        {
            public Field(string key, string value)
            {
                this.key = key;
                this.value = value;
            }

            public string key;
            public string value;
        }

        /// <summary>
        /// Carries the raw text and the parse delegate into SysThreadPool; Execute stores the
        /// parsed object, which phase 1003 reads once isDone is true.
        /// </summary>
        private class DeserializeTask : SysThreadTask
        {
            public DeserializeTask(string text, Func<string,object> deserialize)
            {
                this.text_ = text;
                this.deserialize_ = deserialize;
            }

            public override void Execute()
            {
                result_ = deserialize_(text_);
            }

            public object result { get { return result_; } }

            private string text_;
            private Func<string, object> deserialize_;

            private object result_;
        }
    }
}
