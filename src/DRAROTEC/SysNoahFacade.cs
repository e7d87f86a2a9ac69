/*
 * Wraps the Noah SDK in a singleton component that subclasses configure with their keys and action
 * id. Awake finds the SysNoahHandler and hooks the debug-flag switch. Start clears the stored
 * results, subscribes to the handler's completion callbacks, resumes the SDK and connects. Each
 * callback stores its ResultState in a property and forwards it to the matching public delegate.
 * Most public actions check Connected, which reads the stored connect result. Failed connects are
 * retried by a coroutine until connectRetryMax attempts, then IsNoahUnavailable becomes true.
 * Pausing, resuming and debug switches clear the results, and resuming or a debug switch
 * reconnects.
 */
using UnityEngine;
using NoahUnity;
using System.Collections;

namespace DRAROTEC
{
    /// <summary> Noahの機能を拡張する</summary>
    public abstract class SysNoahFacade : SysSingletonBase<SysNoahFacade>
    {
        #region フィールド

        /// <summary>
        /// Static so it is shared by the singleton. Awake takes it from this object or, failing
        /// that, from the object named "Noah".
        /// </summary>
        static SysNoahHandler noahHandler = null;

        /// <summary>
        /// Inspector setting, copied into the static noahDebug in Awake. After that, noahDebug is
        /// the live value.
        /// </summary>
        [SerializeField] bool NOAH_DEBUG_FLAG;

        /// <summary> ウォール表示の方向設定 </summary>
        public Noah.Orientation orientation = Noah.Orientation.PORTRAIT;

        /// <summary> ウォール演出設定 </summary>
        public Noah.BannerEffect noahBannerEffect = Noah.BannerEffect.SLIDE;

        /// <summary> リワード演出設定 </summary>
        public Noah.RewardEffect noahRewardEffect = Noah.RewardEffect.NOTICE;

        /// <summary> Connect()再試行最大数 </summary>
        public int connectRetryMax = 3;

        /// <summary> Connect()再試行ウェイト</summary>
        public float connectRetryInterval = 10.0f;

        /// <summary>
        /// Static like noahUnavailable, because the static NoahID and IsNoahUnavailable read state
        /// without an instance.
        /// </summary>
        static bool noahDebug;
        static bool noahUnavailable = false;

        /// <summary>
        /// Counts the Connects since Start or the latest resume, including reconnects on a debug
        /// switch. The retry limit compares against this total.
        /// </summary>
        int connectCount = 0;
        /// <summary>
        /// Time.time of the latest Connect. RetryConnect waits until connectRetryInterval seconds
        /// have passed since this moment.
        /// </summary>
        float lastConnectTime;

        /// <summary>
        /// Last value given to SetGUID(string). HasSetGUID also needs a successful SetGUID result
        /// before it counts.
        /// </summary>
        string guid = string.Empty;

        /// <summary>
        /// While true, OpenBanner returns at once without showing anything.
        /// </summary>
        bool isWebView = false;

        #endregion
        
        #region 初期化

        //Delegase
        public delegate void OnHandlerCompleted(Noah.ResultState result);

        /// <summary>
        /// Each of these is invoked from the matching handler callback after the result property
        /// has been updated, and receives the same ResultState.
        /// </summary>
        public OnHandlerCompleted OnConnectCompleted;
        public OnHandlerCompleted OnCommitCompleted;
        public OnHandlerCompleted OnBannerViewCompleted;
        public OnHandlerCompleted OnReviewCompleted;
        public OnHandlerCompleted OnSetGUIDCompleted;
        public OnHandlerCompleted OnOfferCompleted;
        public OnHandlerCompleted OnRewardCompleted;
        public OnHandlerCompleted OnDeleteCompleted;

        //プロジェクト毎に個別のConsumerKey, SecretKeyを入力
        public abstract string Consumer_key { get; }
        public abstract string Secret_key { get; }
        /// <summary>
        /// Sent with every Connect and with the parameterless Commit.
        /// </summary>
        public abstract string Action_id { get; }

        protected SysNoahFacade()
        {
        }

        #endregion
        

        /// <summary>
        /// Resolves the configured orientation to PORTRAIT or LANDSCAPE. PORTRAIT_OVERRIDABLE
        /// follows the device's current orientation. Any value not listed, and an overridable one
        /// the device can't resolve, comes back as PORTRAIT_OVERRIDABLE.
        /// </summary>
        Noah.Orientation screenOrientation
        {
            get
            {
                switch (this.orientation)
                {
                    case Noah.Orientation.PORTRAIT:
                    case Noah.Orientation.UPSIDE_DOWN:
                    case Noah.Orientation.BOTH_PORTRAIT:
                        return Noah.Orientation.PORTRAIT;
                    case Noah.Orientation.LANDSCAPE:
                    case Noah.Orientation.LANDSCAPE_LEFT:
                    case Noah.Orientation.BOTH_LANDSCAPE:
                        return Noah.Orientation.LANDSCAPE;
                    case Noah.Orientation.PORTRAIT_OVERRIDABLE:
                        DeviceOrientation deviceOrientation = Input.deviceOrientation;
                        switch (deviceOrientation)
                        {
                            case DeviceOrientation.Portrait:
                            case DeviceOrientation.PortraitUpsideDown:
                                return Noah.Orientation.PORTRAIT;
                            case DeviceOrientation.LandscapeLeft:
                            case DeviceOrientation.LandscapeRight:
                                return Noah.Orientation.LANDSCAPE;
                        }
                        // Reached for FaceUp, FaceDown or Unknown device orientation, which falls
                        // through to PORTRAIT_OVERRIDABLE.
                        break;
                }
                return Noah.Orientation.PORTRAIT_OVERRIDABLE;
            }
        }

        /// <summary>
        /// True when the render width is at least the width of the HD banner for the resolved
        /// orientation. It is false when the orientation resolves to neither.
        /// </summary>
        bool isHDScreen
        {
            get
            {
                int width = ScreenInfo.GetRenderScreenWidth();
                switch (screenOrientation)
                {
                    case Noah.Orientation.PORTRAIT: return width >= Noah.Instance.GetBannerSize(Noah.BannerSize.BANNERSIZE_320X50HD).x;
                    case Noah.Orientation.LANDSCAPE: return width >= Noah.Instance.GetBannerSize(Noah.BannerSize.BANNERSIZE_468X38HD).x;
                }
                return false;
            }
        }

        /// <summary>
        /// Example: in landscape, a render width at least the x size of BANNERSIZE_468X38HD gives
        /// that HD size, and a narrower one gives BANNERSIZE_468X38. An unresolved orientation
        /// gives BANNERSIZE_NOAH.
        /// </summary>
        Noah.BannerSize BannerSize
        {
            get
            {
                if (screenOrientation == Noah.Orientation.LANDSCAPE)
                {
                    if (isHDScreen)
                    {
                        return Noah.BannerSize.BANNERSIZE_468X38HD;
                    }
                    return Noah.BannerSize.BANNERSIZE_468X38;
                }
                else if (screenOrientation == Noah.Orientation.PORTRAIT)
                {
                    if (isHDScreen)
                    {
                        return Noah.BannerSize.BANNERSIZE_320X50HD;
                    }
                    return Noah.BannerSize.BANNERSIZE_320X50;
                }
                return Noah.BannerSize.BANNERSIZE_NOAH;
            }
        }

        /// <summary>
        /// Centres the banner horizontally. For example, a 1080-wide screen and a 640-wide banner
        /// give x = 220. SLIDE puts y at screen height minus banner height and SLIDE_BELOW at 0.
        /// Any other effect gives (0,0).
        /// </summary>
        Vector2 BannerPosition
        {
            get
            {
                Vector2 size = Noah.Instance.GetBannerSize(this.BannerSize);
                int screenWidth = Screen.width;
                int screenHeight = Screen.height;
                switch (noahBannerEffect)
                {
                    case Noah.BannerEffect.SLIDE: return new Vector2((screenWidth - size.x) * 0.5f, screenHeight - size.y);
                    case Noah.BannerEffect.SLIDE_BELOW: return new Vector2((screenWidth - size.x) * 0.5f, 0);
                }
                return Vector2.zero;
            }
        }

        public static string NoahID
        {
            // Empty while Noah is unavailable, so callers get no SDK call once the retries are
            // exhausted.
            get { return IsNoahUnavailable ? string.Empty : Noah.Instance.GetNoahID(); }
        }

        /// <summary> Noah機能が使用できない時 true </summary>
        /// <remarks>
        /// Noah.Connectを複数回試行した場合 true になる
        /// この値は IsNoahUnavailable を参照すること
        /// </remarks>
        public static bool IsNoahUnavailable
        {
            get { return noahUnavailable; }
        }

        /// <summary>  Connect時のResultState </summary>
        public Noah.ResultState ConnectResultState
        {
            // Every result property is NOT_IMPLEMENTED after InitResultStatus, meaning no callback
            // has arrived yet. Only the handler callbacks set them.
            get;
            private set;
        }

        /// <summary>  ユーザーが発生させたイベント Commit時のResultState </summary>
        public Noah.ResultState CommitResultState
        {
            get;
            private set;
        }

        /// <summary> ウォール Commit時のResultState </summary>
        public Noah.ResultState BannerResultState
        {
            get;
            private set;
        }

        /// <summary> レビュー Commit時のResultState </summary>
        public Noah.ResultState ReviewResultState
        {
            get;
            private set;
        }

        /// <summary> GUID Commit時のResultState </summary>
        public Noah.ResultState SetGUIDResultState
        {
            get;
            private set;
        }

        /// <summary> オファー Commit時のResultState </summary>
        public Noah.ResultState OfferResultState
        {
            get;
            private set;
        }

        /// <summary> リワード Commit時のResultState </summary>
        public Noah.ResultState RewardViewResultState
        {
            get;
            private set;
        }

        /// <summary> 削除 Commit時のResultState </summary>
        public Noah.ResultState DeleteReustState
        {
            get;
            private set;
        }



        /// <summary> 正常に終了したか </summary>
        public static bool Enabled
        {
            // Constant true, with no check behind it.
            get { return true; }
        }

        /// <summary> Connect実行の成否 </summary>
        public bool Connected
        {
            // Only SUCCEEDED counts; unlike IsBannerDisplayed, SUCCEEDED_WITH_UPDATE does not.
            get { return ConnectResultState == Noah.ResultState.SUCCEEDED; }
        }

        /// <summary> バナー表示の成否 </summary>
        public bool IsBannerDisplayed
        {
            get {
                return (BannerResultState == Noah.ResultState.SUCCEEDED) || (BannerResultState == Noah.ResultState.SUCCEEDED_WITH_UPDATE);
            }
        }

        /// <summary> GUIDのセット状態の取得 </summary>
        public bool HasSetGUID
        {
            // Both parts are needed, and InitResultStatus clears the result. So after a pause,
            // resume or debug switch this reads false until another SetGUID result arrives.
            get { return !string.IsNullOrEmpty(guid) && SetGUIDResultState == Noah.ResultState.SUCCEEDED; }
        }

        /// <summary> OFFERが表示可能かどうか </summary>
        public bool IsOfferEnable
        {
            get { return Connected && HasSetGUID && Noah.Instance.GetOfferFlag(); }
        }

        /// <summary> デバッグフラグの取得 </summary>
        public bool IsDebugMode
        {
            get
            {
                return noahDebug;
            }
        }

        /// <summary>
        /// When this object has no SysNoahHandler, an object named "Noah" carrying one must exist,
        /// or the lookup on the Find result fails.
        /// </summary>
        protected override void OnSingletonAwake()
        {
            noahHandler = GetComponent<SysNoahHandler>();
            if (noahHandler == null) noahHandler = GameObject.Find("Noah").GetComponent<SysNoahHandler>();

            noahDebug = NOAH_DEBUG_FLAG;
            
            // noahDebug is already set, so if SetFlag raises the switch event, SetDebugMode sees
            // no change and skips a reconnect before Start.
            SysDebugFlag.AddEventOnSwitchFlag(cbDebugFlag_);
            SysDebugFlag.SetFlag(SysDebugFlagType.SysNoarDebug, noahDebug);
        }

        void cbDebugFlag_(SysDebugFlagType type,bool flag)
        {
            if (type == SysDebugFlagType.SysNoarDebug)
            {
                SetDebugMode(flag);
            }
        }

        /// <summary>
        /// The results are cleared and the callbacks subscribed before Connect, so the first
        /// connect result is caught and stored. Unity calls Start once per component, so the
        /// subscriptions are added once.
        /// </summary>
        protected virtual void Start()
        {
            InitResultStatus();
            InitDelegateOnComplete();

            Noah.Instance.Resume();
            // Debug mode is applied to the SDK before the first Connect so that connection uses
            // it.
            Noah.Instance.SetDebugMode(noahDebug);
            AppDebug.Log("Sys Noah Facade Start");
            
            Connect();
        }

        public void OnApplicationPause(bool flag)
        {
            // Pausing closes the banner and suspends the SDK. Resuming resumes it and reconnects,
            // counting the attempts afresh.
            // Results are cleared both ways, so Connected reads false until the new callback
            // arrives.
            if (flag)
            {
                Noah.Instance.CloseBanner();
                Noah.Instance.Suspend();
                InitResultStatus();
            }
            else
            {
                InitResultStatus();
                Noah.Instance.Resume();
                connectCount = 0;
                instance.Connect();
            }
        }

        protected override void OnSingletonDestroy()
        {
            // Stopping coroutines keeps a pending RetryConnect from calling Connect after the SDK
            // is suspended and closed.
            SysDebugFlag.RemoveEventOnSwitchFlag(cbDebugFlag_);
            StopAllCoroutines();
            Noah.Instance.Suspend();
            Noah.Instance.Close();
            base.OnSingletonDestroy();
        }

        /// <summary>  Noah接続処理 </summary>
        public void Connect()
        {
            // Every attempt clears the unavailable flag, so it stays false during retries and is
            // set only when the last allowed attempt fails. The count is raised before the call
            // because the retry check in the connect callback reads it.
            noahUnavailable = false;
            connectCount++;
            AppDebug.Log("Sys Noah Facade Connect. (Count=" + connectCount + ")");
            Noah.Instance.Connect(Consumer_key, Secret_key, Action_id, null, null);
            // Recorded after the call so the retry wait is measured from this attempt.
            lastConnectTime = Time.time;
        }

        /// <summary> Noah起動を記録 </summary>
        public void Commit()
        {
            AppDebug.Log("Sys Noah Commit.");
            // No Connected check here, because the connect callback calls this right after a
            // SUCCEEDED result.
            Noah.Instance.Commit(Action_id, null);
        }

        /// <summary> カスタムイベントの記録 </summary>
        public void Commit(string action_id)
        {
            // Custom events are dropped, not queued, while not connected.
            if (Connected)
            {
                Noah.Instance.Commit(action_id, null);
            }
        }

        /// <summary> ウォール(告知)の表示 </summary>
        public void OpenBanner()
        {
            AppDebug.Log("Sys Noah OpenBanner");
            // Size and position are worked out from the screen at the moment of the call.
            if (isWebView) return;
            if (Connected)
            {
                Noah.Instance.SetBannerEffect(noahBannerEffect);
                Noah.Instance.ShowBannerView(BannerSize, (int)BannerPosition.x, (int)BannerPosition.y, null);
            }
        }

        /// <summary> ウォール(告知)の非表示 </summary>
        public void CloseBanner()
        {
            AppDebug.Log("Sys Noah CloseBanner");
            // BannerResultState isn't reset here. It changes only with the next banner callback or
            // InitResultStatus.
            if (IsBannerDisplayed)
            {
                Noah.Instance.CloseBanner();
            }
        }

        /// <summary> オファー受け取り </summary>
        /// <remarks>
        /// ログイン済みならグリー会員IDをGUIDにして受け取り
        /// </remarks>
        public void Offer()
        {
            // Needs a connection, a confirmed GUID and the SDK's offer flag. Without them the call
            // does nothing.
            if (IsOfferEnable)
            {
                Offer(guid);
            }
        }

        /// <summary> オファー受け取り </summary>
        public void Offer(string _guid)
        {
            if (Connected)
            {
                // Passes the configured orientation as set, not the resolved screenOrientation.
                Noah.Instance.Offer(_guid, orientation, null);
            }
        }

        /// <summary> リワードの表示 </summary>
        public void ShowRewardView()
        {
            if (Connected)
            {
                Noah.Instance.SetRewardEffect(noahRewardEffect);
                // The reward view is requested at position (0,0).
                Noah.Instance.GetRewardView(0,0,null);
            }
        }

        /// <summary> グリー会員IDをNoahに渡す </summary>
        public void SetGUID()
        {
            // Does nothing when there is no account id.
            if (!string.IsNullOrEmpty(SysAccount.accountId))
            {
                AppDebug.Log("Sys Noah Set GUID " + SysAccount.accountId);
                SetGUID(SysAccount.accountId);
            }
        }

        /// <summary> グリー会員IDをNoahに渡す </summary>
        /// <param name="guid">会員ID</param>
        public void SetGUID(string guid)
        {
            // The GUID is stored at once, but HasSetGUID stays false until the SetGUID callback
            // reports SUCCEEDED.
            this.guid = guid;
            PushGUID(guid);
        }

        /// <summary> アプリストアのレビュー画面に誘導 </summary>
        public void LeadReview()
        {
            if (Connected)
            {
                Noah.Instance.Review(null);
            }
        }

        /// <summary> デバッグモードの切替 </summary>
        /// <param name="isDebug">trueのときデバッグモードへ遷移する </param>
        public void SetDebugMode(bool isDebug)
        {
            // Acts only on a real change, which also stops the loop through the debug-flag
            // callback that SetFlag can trigger. The results are cleared, so Connected reads false
            // until the reconnect answers.
            if (noahDebug != isDebug)
            {
                noahDebug = isDebug;
                SysDebugFlag.SetFlag(SysDebugFlagType.SysNoarDebug, noahDebug);
                Noah.Instance.SetDebugMode(isDebug);
                InitResultStatus();
                instance.Connect();
            }
        }

        public void ShowAdIDDialog()
        {
            Noah.Instance.AdAlert();
        }
        #region Private Funcutions

        /// <summary> GUIDのセット </summary>
        /// <param name="guid">会員ID</param>
        private void PushGUID(string guid)
        {
            Noah.Instance.SetGUID(guid, null);
        }

        /// <summary>
        /// The connect callback treats NOT_IMPLEMENTED like FAILED, so a cleared state is never
        /// taken as a success.
        /// </summary>
        private void InitResultStatus()
        {
            ConnectResultState = Noah.ResultState.NOT_IMPLEMENTED;
            CommitResultState = Noah.ResultState.NOT_IMPLEMENTED;
            BannerResultState = Noah.ResultState.NOT_IMPLEMENTED;
            ReviewResultState = Noah.ResultState.NOT_IMPLEMENTED;
            SetGUIDResultState = Noah.ResultState.NOT_IMPLEMENTED;
            OfferResultState = Noah.ResultState.NOT_IMPLEMENTED;
            RewardViewResultState = Noah.ResultState.NOT_IMPLEMENTED;
            DeleteReustState = Noah.ResultState.NOT_IMPLEMENTED;
        }

        /// <summary>
        /// Anonymous handlers are attached, so each callback stores its state, logs it and then
        /// raises the public delegate.
        /// </summary>
        private void InitDelegateOnComplete()
        {
            //Connectの結果を受け取る
            noahHandler.OnConnectCompleted += delegate(Noah.ResultState resultState, string msg)
                {
                    ConnectResultState = resultState;
                    AppDebug.Log("Sys Noah Connect Result:" + ConnectResultState + " " + msg);

                    if (ConnectResultState == Noah.ResultState.SUCCEEDED)
                    {
                        // A successful connect commits the launch. The commit callback then sends
                        // the GUID again if one was set.
                        Commit();
                    }
                    else if (ConnectResultState == Noah.ResultState.NOT_IMPLEMENTED || ConnectResultState == Noah.ResultState.FAILED)
                    {
                        // Example with connectRetryMax 3: the Start connect makes the count 1 and
                        // fails, so a retry runs. That attempt makes it 2 and fails, so another
                        // retry runs. The third attempt fails with 3 >= 3, so Noah is marked
                        // unavailable after three attempts in all.
                        if (connectCount >= connectRetryMax)
                        {
                            noahUnavailable = true;
                        }
                        else
                        {
                            // The retry runs as a coroutine, so the callback returns without
                            // blocking.
                            StartCoroutine(RetryConnect(connectRetryInterval));
                        }
                    }
                    // Raised for every result, after any retry has been scheduled or
                    // unavailability set.
                    if (OnConnectCompleted != null) OnConnectCompleted(resultState);
                };
            noahHandler.OnCommitCompleted += delegate(Noah.ResultState resultState, string msg)
            {
                CommitResultState = resultState;
                AppDebug.Log("Sys Noah Commit Result:" + CommitResultState + " " + msg);

                //GUIDがセット済みの時再度GUIDをセットする
                if (HasSetGUID)
                {
                    // SetGUID() sends SysAccount.accountId, not the stored guid, and this runs
                    // after every commit result.
                    SetGUID();
                }
                if (OnCommitCompleted != null) OnCommitCompleted(resultState);
            };
            noahHandler.OnBannerViewCompleted += delegate(Noah.ResultState resultState, string msg)
            {
                BannerResultState = resultState;
                AppDebug.Log("Sys Noah Banner View Result:" + BannerResultState + " " + msg);
                if (OnBannerViewCompleted != null) OnBannerViewCompleted(resultState);
            };
            noahHandler.OnReviewCompleted += delegate(Noah.ResultState resultState, string msg)
                {
                    ReviewResultState = resultState;
                    AppDebug.Log("Sys Noah Review Result:" + ReviewResultState);
                    if (OnReviewCompleted != null) OnReviewCompleted(resultState);
                };
            noahHandler.OnSetGUIDCompleted += delegate(Noah.ResultState resultState, string msg)
            {
                SetGUIDResultState = resultState;
                AppDebug.Log("Sys Noah Set GUID Result:" + SetGUIDResultState + " " + msg);
                if (OnSetGUIDCompleted != null) OnSetGUIDCompleted(resultState);
            };
            noahHandler.OnOfferCompleted += delegate(Noah.ResultState resultState, string msg)
            {
                OfferResultState = resultState;
                AppDebug.Log("Sys Noah Offer Result:" + OfferResultState + " " + msg);
                if (OnOfferCompleted != null) OnOfferCompleted(resultState);
            };
            noahHandler.OnRewardCompleted += delegate(Noah.ResultState resultState, string msg)
            {
                RewardViewResultState = resultState;
                AppDebug.Log("Sys Noah Reward View Result:" + RewardViewResultState + " " + msg);
                if (OnRewardCompleted != null) OnRewardCompleted(resultState);
            };
            noahHandler.OnDeleteCompleted += delegate(Noah.ResultState resultState, string msg)
            {
                DeleteReustState = resultState;
                AppDebug.Log("Sys Noah Delete Result:" + DeleteReustState + " " + msg);
                if (OnDeleteCompleted != null) OnDeleteCompleted(resultState);
            };
        }

        /// <summary>
        /// Checks once per frame until the interval has passed since the latest Connect. A Connect
        /// made in the meantime, such as on resume, pushes the wait back. Example: connect at 5.0 s
        /// with interval 10 means the retry fires on the first frame with Time.time at least 15.0.
        /// </summary>
        IEnumerator RetryConnect(float interval)
        {
            while (Time.time < lastConnectTime + interval)
            {
                yield return null;
            }

            Connect();
        }

#endregion
    }
}
