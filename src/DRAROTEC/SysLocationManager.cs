/*
 * Runs a per-frame state machine in Update that starts location services, waits for a fix, stops
 * the services, rests, and repeats. The latest coordinates, status and time of fix are exposed
 * through static properties. A fix can come from the native plugin's locationChanged callback or
 * from Unity's Input.location, and the callback is checked first each frame. Starting and stopping
 * go through LocationStart and LocationStop so the native plugin and its event subscription stay
 * paired. Permission requests run separately through the native plugin and report back by event.
 */
using UnityEngine;

namespace DRAROTEC
{
    // 現在地の取得
    public class SysLocationManager : SysSingletonBase<SysLocationManager>
    {
        //=========================================================================================
        // Publicメンバ
        //=========================================================================================
        #region Public

        public static readonly string PERMISSION_GRANTED = "0";

        public static float latitude { get { return instance.latitude_; } }
        public static float longitude { get { return instance.longitude_; } }
        public static Status status { get { return instance.status_; } }
        /// <summary>
        /// Seconds since the last fix. Before any fix, lastLocationTime_ is -9999999.9, so this
        /// reads as about ten million seconds.
        /// </summary>
        public static float timeSinceLastLocation { get { return SysTime.realtimeSinceStartup - instance.lastLocationTime_; } }

        // GPS情報更新が有効か
        public static bool polling
        {
            // Setting this starts or stops nothing by itself. Update reads polling_ in phase 0,
            // while waiting in phase 101, and on every frame of the rest in phase 201.
            get { return instance.polling_; }
            set { instance.polling_ = value; }
        }

        // ACCESS_COARSE_LOCATION / ACCESS_FINE_LOCATIONのACCESPT状態
        public static bool hasPermissionGetLocation
        {
            get { return SysNativePlugin.HasPermissionGetLocation(); }
        }

        // PERMISSION要求 結果
        public static bool isRequestPermitted
        {
            get { return instance.requestResultPermission_ == PERMISSION_GRANTED; }
        }

        // PERMISSION要求してる最中か
        public static bool isWaitRequestPermission
        {
            get { return instance.isWaitRequestPermission_; }
        }
        #endregion

        //-----------------------------------------------------------------------------------------
        // 状態
        //-----------------------------------------------------------------------------------------
        public enum Status
        {
            Initializing,    // 初期化中
            Running,         // 動作中
            Off,             // 停止中
            UserDeny,        // ユーザーにより拒否されている
            TimeOut,         // タイムアウト
            Stopped,         // ユーザーの操作で停止した
            Unknown,         // 未知のエラーが起こった
            Failed,          // 取得失敗(そもそも利用できない)
        }

        // 最後に値を取得した日時
        private float lastLocationTime_ = -9999999.9f;
        private float latitude_ = 0;
        private float longitude_ = 0;
        /// <summary>
        /// Seconds left in the rest phase, counted down from pauseTime_.
        /// </summary>
        private float pauseCounter_ = 0.0f;
        /// <summary>
        /// Seconds spent waiting for a fix in phase 101, compared against retrieveTime_.
        /// </summary>
        private float retrieveCounter_ = 0.0f;
        private Status status_ = Status.Initializing;
        /// <summary>
        /// State of Update: 0 checks settings, 100 starts services, 101 waits for a fix, 200 stops
        /// and begins the rest, 201 counts the rest down.
        /// </summary>
        private int phase_ = 0;
        private bool isEnabledByUser_ = false;
        /// <summary>
        /// True until Unity's service first reports Running in the current attempt.
        /// </summary>
        private bool firstTime_;
        /// <summary>
        /// Set by the native callback and cleared only when LocationStart starts the native plugin
        /// afresh.
        /// </summary>
        private bool callback_;
        /// <summary>
        /// Defaults: a 120 s rest between attempts, 300 s before an attempt times out, and a 1 s
        /// settle time after Unity's first Running frame.
        /// </summary>
        private float pauseTime_ = 120.0f;
        private float retrieveTime_ = 300.0f;
        private float retrieveBufferTime_ = 1.0f;
        private bool isLocationStarted_ = false;
        /// <summary>
        /// Passed to Input.location.Start as the desired accuracy and the update distance, both in
        /// meters.
        /// </summary>
        private float desiredAccuracyInMeters_ = 10.0f;
        private float updateDistanceInMeters_ = 100.0f;

        // Request Permission
        private string requestResultPermission_ = null;
        private bool isWaitRequestPermission_ = false;

        // 有効/無効
        private bool polling_ = false;
        public static void RefreshPolling()
        {
            instance.refreshPolling_();
        }
        /// <summary>
        /// Stops any running services, returns to phase 0 and runs one Update at once, so status
        /// reflects the current polling and user settings immediately. The next attempt starts on
        /// the following frame.
        /// </summary>
        public void refreshPolling_()
        {
            LocationStop();
            phase_ = 0;
            Update();
        }

        void Start()
        {
            isEnabledByUser_ = Input.location.isEnabledByUser; // Check if the user has location service enabled.
            SysDebug.Log("[Location] isEnabledByUser = " + (isEnabledByUser_ ? "true" : "false"));

            // 既存ユーザー(PERMISSION未対応の旧バージョンから更新したユーザー) 用の処理
            if (SysNativePlugin.HasPermissionGetLocation())
            {
                polling = true;
            }
        }

        void OnApplicationPause(bool pause)
        {
            // 取得VIEWに制御が移る前に位置情報取得を止める
            if (pause)
            {
                LocationStop();
            }

            // 制御が戻ってきたら位置情報取得を再開する(ユーザー設定が変更されてる可能性がある為、ユーザー設定をチェックするとこからやり直し)
            if (!pause)
            {
                isEnabledByUser_ = Input.location.isEnabledByUser;
                refreshPolling_();
                SysDebug.Log("[Location] isEnabledByUser = " + (isEnabledByUser_ ? "true" : "false"));
            }
        }

        protected override void OnSingletonDestroy()
        {
            // Stops services first so the native plugin's locationChanged no longer calls into
            // this instance.
            LocationStop();
            base.OnSingletonDestroy();
        }

        void Update()
        {
            switch (phase_)
            {
                // 準備
                case 0:
                    // The reassignment matters for the goto case 0 jumps from later phases. A
                    // disabled user setting or polling flag leaves the machine parked in phase 0
                    // with status UserDeny or Off, and the check repeats every frame.
                    phase_ = 0;
                    if (isEnabledByUser_ == false)
                    {
                        status_ = Status.UserDeny;
                        break;
                    }
                    if (polling_ == false)
                    {
                        status_ = Status.Off;
                        break;
                    }
                    status_ = Status.Initializing;

                    phase_ = 100;
                    break;

                // リクエスト開始
                case 100:
                    phase_ = 100;

                    // Each attempt restarts its timeout from zero and waits for a fresh first
                    // Running frame.
                    retrieveCounter_ = 0.0f;
                    firstTime_ = true;
                    // When LocationStart fails, the attempt ends as Failed and goes to the rest
                    // phase, so the next try comes after pauseTime_.
                    bool wroked = LocationStart();
                    if (wroked == false)
                    {
                        status_ = Status.Failed;
                        phase_ = 200;
                        break;
                    }
                    phase_++;
                    break;

                // リクエスト待ち
                case 101:
                    phase_ = 101;
                    if (polling_ == false) // ユーザー指示により取得処理を停止
                    {
                        LocationStop();
                        // Stopping first lets phase 0 set status Off, or UserDeny, within this
                        // same frame.
                        goto case 0;
                    }

                    // Confirmation by a callback.
                    if (callback_ == true)
                    {
                        // A native fix takes priority over Unity's status; cbLocationChanged has
                        // already stored its coordinates.
                        status_ = Status.Running;
                        phase_ = 200;
                        break;
                    }

                    // Whether the acquisition could not be detected... - Confirmation by polling.
                    switch (Input.location.status)
                    {
                        // Requesting
                        case LocationServiceStatus.Initializing:
                            // Uses unscaled time so Time.timeScale does not stretch the timeout.
                            // With retrieveTime_ at 300, an attempt gives up after 300 real
                            // seconds in Initializing.
                            retrieveCounter_ += Time.unscaledDeltaTime;
                            if (retrieveCounter_ >= retrieveTime_)
                            {
                                SysDebug.Log("[Location]Time out.");
                                status_ = Status.TimeOut;
                                phase_ = 200;
                            }
                            break;

                        // Stopped
                        case LocationServiceStatus.Stopped:
                            status_ = Status.Stopped;
                            phase_ = 200;
                            break;

                        // Failed to acquisition
                        case LocationServiceStatus.Failed:
                            status_ = Status.Failed;
                            phase_ = 200;
                            break;

                        // Success of acquisition
                        case LocationServiceStatus.Running:
                            // Coordinates are copied on every Running frame, including the settle
                            // frames, so the stored value comes from the last frame before
                            // success.
                            latitude_ = Input.location.lastData.latitude;
                            longitude_ = Input.location.lastData.longitude;
                            if (firstTime_)
                            {
                                // The first Running frame only stamps the time; success comes on a
                                // later frame after retrieveBufferTime_ has passed. For example,
                                // stamped at 50.0 s with a 1.0 s buffer, success is the first
                                // frame after 51.0 s.
                                lastLocationTime_ = SysTime.realtimeSinceStartup;
                                firstTime_ = false;
                            }
                            else
                            {
                                // It waits until margin time passes from for the first time
                                if (lastLocationTime_ + retrieveBufferTime_ >= SysTime.realtimeSinceStartup)
                                {
                                    break;
                                }
                                status_ = Status.Running;
                                SysDebug.Log("[Location] Success Unity. lat={0}, lon={1}, acc={2}", new object[] { latitude, longitude, Input.location.lastData.horizontalAccuracy });
                                phase_ = 200;
                            }
                            break;

                        default:
                            // Any other service status counts as an error and leads to a rest
                            // before retrying.
                            status_ = Status.Unknown;
                            phase_ = 200;
                            break;
                    }
                    break;

                // 待機
                case 200:
                    phase_ = 200;
                    // The rest length is read from pauseTime_ here, so a change from the debug
                    // menu applies from the next rest.
                    pauseCounter_ = pauseTime_;
                    retrieveCounter_ = 0.0f;
                    // Services are stopped between attempts whether or not the attempt succeeded.
                    LocationStop();
                    phase_++;
                    break;

                // 待機中
                case 201:
                    // Checks Unity's live setting rather than the cached isEnabledByUser_, so
                    // turning location off during the rest is noticed. The cached flag then stays
                    // false until Start or a resume reads it again.
                    if (Input.location.isEnabledByUser == false)
                    {
                        isEnabledByUser_ = false;
                        goto case 0;
                    }
                    if (polling_ == false)
                    {
                        goto case 0;
                    }
                    pauseCounter_ -= Time.unscaledDeltaTime;
                    // With pauseTime_ at 120, the next attempt begins on the first frame after 120
                    // unscaled seconds and enters phase 100 within that same frame.
                    if (pauseCounter_ < 0.0f)
                    {
                        goto case 100;
                    }
                    break;
            }
        }

        // ACCESS_COARSE_LOCATION / ACCESS_FINE_LOCATION PERMISSON要求
        public static void RequestPermissionGetLocation() 
        {
            // The handler is added for each request and removes itself when the reply arrives, so
            // each request gets one reply. The waiting flag stays true until then.
            instance.isWaitRequestPermission_ = true;
            SysNativePlugin.requestPermissionResult += instance.cbRequestPermissionGetLocation;
            SysNativePlugin.RequestPermissionGetLocation();
        }

        bool LocationStart()
        {
            // ネイティブPluginが始動中かのログが出力された場合は、下記のようなリークを起こしていると思われる為原因を調査すべし
            // 多重に start が呼ばれていないか
            // ネイティブPluginに対して、stopを呼ばずに、current_fetcher_ が変更されている事はないか
            if (isLocationStarted_)
            {
                SysDebug.LogWarning("[Location] Location Already Started");
            }
            else
            {
                // ネイティブの位置情報取得を開始する。ネイティブ取得は現在時刻が取れない事に対する対応。
                bool isSuccess = SysNativePlugin.LocationStart();
                if (isSuccess == false)
                {
                    // この原因としては、PERMISSIONが無い事があげられる。
                    SysDebug.Log("[Location] !!! Illigal Location Detected !!!");
                    // On failure, Unity's service is not started and callback_ keeps its previous
                    // value.
                    return false;
                }

                // リクエスト開始
                callback_ = false;
                SysNativePlugin.locationChanged += cbLocationChanged;
                isLocationStarted_ = true;
            }

            // Start location service updates.
            Input.location.Start(desiredAccuracyInMeters_, updateDistanceInMeters_);
            SysDebug.Log("[Location] LocationStart");
            return true;
        }

        void LocationStop()
        {
            // ネイティブの位置情報取得を停止する。ネイティブ取得は現在時刻が取れない事に対する対応。
            if (isLocationStarted_)
            {
                SysNativePlugin.LocationStop();
                SysNativePlugin.locationChanged -= cbLocationChanged;
                isLocationStarted_ = false;
            }

            // Stop location service.
            Input.location.Stop();
            SysDebug.Log("[Location] LocationStop");
        }

        // 位置情報変更時コールバック関数
        void cbLocationChanged(double latitude, double longitude)
        {
            // Narrowed to float. A longitude near 139.7 lies between 128 and 256, where float
            // values are 2^-16 apart, about 0.000015 degrees.
            latitude_ = (float)latitude;
            longitude_ = (float)longitude;
            // Stamps the time used by timeSinceLastLocation, and callback_ lets phase 101 finish
            // on the next Update.
            lastLocationTime_ = SysTime.realtimeSinceStartup;
            callback_ = true;

            SysDebug.Log("[Location] Success Plugin. lat={0}, lon={1}", new object[]{latitude, longitude});
        }

        // ロケーションPERMISSON要求 コールバック
        void cbRequestPermissionGetLocation(string permission)
        {
            // Unsubscribes before storing the result, so any later request must go through
            // RequestPermissionGetLocation to subscribe again.
            SysNativePlugin.requestPermissionResult -= cbRequestPermissionGetLocation;
            requestResultPermission_ = permission;
            SysDebug.Log("[Location] requestResultPermission_ = {0}", new object[] { requestResultPermission_ });
            SysDebug.Log("[Location] isRequestPermitted = " + (isRequestPermitted ? "true" : "false"));
            instance.isWaitRequestPermission_ = false;
        }
        
        // デバッグ
        private int displayId_ = 0;
        bool isDebugDisplay_ = false;

        public static SysDebugMenuWindow CreateDebugMenu()
        {
            SysDebugMenuWindow window = new SysDebugMenuWindow();
            window.AddToggle("デバッグ表示", (info) => 
            {
                instance.debugDisp_(info.boolValue);
            }, false, null); 
            window.AddToggle("取得の有効化", (info) => 
            {
                SysLocationManager.polling = info.boolValue;
            }, SysLocationManager.polling, null);
            // Text edits write the fields directly; unparsable text is ignored and the previous
            // value stays.
            window.AddText("取得休み時間", (info) =>
            {
                float value;
                if (float.TryParse(info.stringValue, out value))
                {
                    instance.pauseTime_ = value;
                }
            }, instance.pauseTime_.ToString(), null);
            window.AddText("取得試行時間", (info) =>
            {
                float value;
                if (float.TryParse(info.stringValue, out value))
                {
                    instance.retrieveTime_ = value;
                }
            }, instance.retrieveTime_.ToString(), null);
            window.AddText("取得余地時間", (info) =>
            {
                float value;
                if (float.TryParse(info.stringValue, out value))
                {
                    instance.retrieveBufferTime_ = value;
                }
            }, instance.retrieveBufferTime_.ToString(), null);
            return window;
        }
        void debugDisp_(bool isDebugDisplay)
        {
            // A toggle to the state already shown is ignored, so the display is added only once
            // and is removed by the id kept from that add.
            if (isDebugDisplay_ == isDebugDisplay)
            {
                return;
            }
            isDebugDisplay_ = isDebugDisplay;
            if (isDebugDisplay_)
            {
                displayId_ = SysDebugDisplayManager.AddDebugDisplay("位置情報サービス", onGUI_);
            }
            else
            {
                SysDebugDisplayManager.RemobeDebugDisplay(displayId_);
            }
        }

        void onGUI_()
        {
            GUILayout.BeginVertical();

            GUILayout.Label("状態   : " + status_.ToString());
            GUILayout.Label("取得休み時間 : " + pauseCounter_.ToString());
            GUILayout.Label("取得中...     : " + retrieveCounter_.ToString());

            GUILayout.Label(string.Empty);

            GUILayout.Label("緯度 : " + latitude_.ToString());
            GUILayout.Label("経度 : " + longitude_.ToString());
            GUILayout.Label("最終取得時間から : " + (Time.realtimeSinceStartup - lastLocationTime_).ToString());

            GUILayout.EndVertical();
        }
    }
}
