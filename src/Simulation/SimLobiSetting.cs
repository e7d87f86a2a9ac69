using System.Collections;
using System;
using UnityEngine;
using DRAROTEC;
using AnimationOrTween;

namespace Simulation
{
    public class SimLobiSetting : SysSingletonBase<SimLobiSetting>
    {
        //
        //----- public -----
        //
        #region member accessor

        public static bool useRecord
        {
            get { return instance.setting_[(int)LobiSettingType.UseRecord]; }
            set { instance.setting_[(int)LobiSettingType.UseRecord] = value; }
        }

        public static bool recordQuest
        {
            get { return instance.setting_[(int)LobiSettingType.RecordQuest]; }
            set { instance.setting_[(int)LobiSettingType.RecordQuest] = value; }
        }

        public static bool recordGacha
        {
            get { return instance.setting_[(int)LobiSettingType.RecordGacha]; }
            set { instance.setting_[(int)LobiSettingType.RecordGacha] = value; }
        }

        public static bool useMic
        {
            get { return instance.setting_[(int)LobiSettingType.UseMic]; }
            set { instance.setting_[(int)LobiSettingType.UseMic] = value; }
        }

        public static void SetMicEnable(bool enabled)
        {
            SysLobiRec.micEnable = enabled;
            float volume = enabled ? 0.2f : 1.0f;
            SysLobiRec.gameSoundVolume = volume;
        }

        public static bool useWipe
        {
            get { return instance.setting_[(int)LobiSettingType.UseWipe]; }
            set
            {
                instance.setting_[(int)LobiSettingType.UseWipe] = value;
#if !UNITY_EDITOR
                SysLobiRec.liveWipeStatus = value ? Kayac.Lobi.SDK.LobiRecBridge.LiveWipeStatus.LiveWipeEnabled : Kayac.Lobi.SDK.LobiRecBridge.LiveWipeStatus.LiveWipeDisabled;
#endif
            }
        }

        public static bool confirm
        {
            get { return instance.setting_[(int)LobiSettingType.Confirm]; }
            set { instance.setting_[(int)LobiSettingType.Confirm] = value; }
        }

        public static bool hasMovie { get { return SysLobiRec.hasMovie; } }

        public static bool isCaptured
        {
            get { return instance.isCaptured_; }
            set { instance.isCaptured_ = value; }
        }

        public static bool isRecording { get { return instance.isRecording_; } }
        public static bool isRecordReservation { get { return instance.isRecordReservation_; } }
        #endregion


        public static bool IsEnableCapture(LobiRecordingType type)
        {
            // 機材がサポートしていない
            if (!SysLobiRec.isSupported) return false;

            // 設定でまるごとONOFF
            if (!useRecord) return false;

            // タイプごとのONOFF
            if (type == LobiRecordingType.Quest && !recordQuest) return false;
            if (type == LobiRecordingType.Gacha && !recordGacha) return false;

            return true;
        }


        static public bool ReserveCapturing(LobiRecordingType type, params string[] param)
        {
            instance.isCaptured_ = false;

            // 録画リザーブ
            instance.reserved_type_ = type;
            instance.reserved_param_ = string.Empty;
            if (param != null)
            {
                foreach (var p in param)
                {
                    instance.reserved_param_ += "_" + p;
                }
            }

            // 録画開始可能?
            if (!IsEnableCapture(type)) return false;

            // 録画中
            if (instance.isRecording_) return false;

            // ゲーム起動時など録画準備出来ない
            instance.isRecordReservation_ = true;
            if (Kayac.Lobi.SDK.LobiRecBridge.ShouldUseRecAfterNougat() && !Kayac.Lobi.SDK.LobiRecBridge.IsPrepareRecording())
            {
                // 録画準備の開始
                Kayac.Lobi.SDK.LobiRecBridge.Prepare();
            }

            return true;
        }

        static public bool StartReservedCapturing()
        {
            if (!instance.isRecordReservation_) return false;

            instance.isRecordReservation_ = true;

            // 撮影開始
            instance.isRecording_ = true;
            instance.type_ = instance.reserved_type_;
            instance.param_ = instance.reserved_param_;

            SysLobiRec.StartCapturing();

            instance.showNowRecording_();

            return true;
        }


        static public Coroutine StartCapturing(System.Action<bool> response, LobiRecordingType type, params string[] param)
        {
            return instance.StartCoroutine(instance._StartCapturing(response, type, param));
        }

        public IEnumerator _StartCapturing(System.Action<bool> response, LobiRecordingType type, params string[] param)
        {
            if (response == null)
            {
                response = (bool b) => { };
            }

            instance.isRecordReservation_ = false;
            instance.isCaptured_ = false;

            instance.type_ = type;
            instance.param_ = string.Empty;
            if (param != null)
            {
                foreach (var p in param)
                {
                    instance.param_ += "_" + p;
                }
            }

            instance.meta_ = "{}";

            // 録画開始可能?
            if (!IsEnableCapture(type))
            {
                response(false);
                yield break;
            }

            // 録画中
            if (instance.isRecording_)
            {
                response(false);
                yield break;
            }


            if (Kayac.Lobi.SDK.LobiRecBridge.ShouldUseRecAfterNougat())
            {
                // ON:ゲーム開始時に準備(startRecording:true)せず、onApplicationPause による suspend で挿入ダイアログを表示する
                if (!SysLobiRec.isSupported)
                {
                    // 録画ライブラリがサポートしていなければバイパス
                    // ゲームを閉じて来てもらうためのダイアログ表示
                    Kayac.Lobi.SDK.LobiRecBridge.ShowDownloadLobiDialog();
                    response(false);
                    yield break;
                }

                // 録画準備が完了しているか
                if (!Kayac.Lobi.SDK.LobiRecBridge.IsPrepareRecording())
                {
                    // onResume_を開くメソッド
                    bool resumed = false;
                    bool isPrepare = false;
                    Action OnResume = () =>
                    {
                        resumed = true;
                        // Lobi公式アプリから戻ってきたら録画開始できるかチェック
                        isPrepare = Kayac.Lobi.SDK.LobiRecBridge.IsPrepareRecording();
                    };

                    // タイミングによってIsPrepareRecordingがendRecordingを呼ばない
                    onResume_ += OnResume;

                    Kayac.Lobi.SDK.LobiRecBridge.Prepare();
                    while (!resumed) { yield return null; }

                    onResume_ -= OnResume;

                    if (!isPrepare)
                    {
                        response(false);
                        yield break;
                    }
                }

            }


            // 撮影開始
            instance.isRecording_ = true;

            // 機材制御
            Kayac.Lobi.SDK.LobiRecBridge.StartCapturing();

            instance.showNowRecording_();

            response(true);
            yield break;
        }

        static public bool StopCapturing()
        {
            instance.isRecordReservation_ = false;

            // 撮影中じゃない
            if (!instance.isRecording_) return false;

            // 撮影終了
            instance.isRecording_ = false;

            // 機材制御
            SysLobiRec.StopCapturing();

            instance.hideNowRecording_();

            // 撮影完了、ポスト準備
            instance.isCaptured_ = true;
            Save();

            return true;
        }


        static public string meta
        {
            get { return instance.meta_; }
            set { instance.meta_ = value; }
        }


        static public bool PresentLobiPost()
        {
            return instance.presentLobiPost_();
        }

        static public void PresentLobiPlay(string metaJson = "{}")
        {
            SysLobiRec.PresentLobiPlay(string.Empty, string.Empty, false, metaJson);

            // 実績
            var achieve = new SimSeqHttpRequestClientAchieve();
            achieve.achievementId = 106;
        }

        static public void Save()
        {
            instance.saveSetting_();
        }


        //
        //----- private -----
        //
        public static void Setup()
        {
            instance.setup_();
        }

        UnityEngine.GameObject prefabRecording_;
        UnityEngine.GameObject prefabUpload_;

        private void setup_()
        {
            prefabRecording_ = (SysResourceLoader.LoadImmediate("Assets/Common Assets/Interfaces/Prefabs/Lobi/SimLobiNowRecording.prefab").asset) as GameObject;
            prefabUpload_ = (SysResourceLoader.LoadImmediate("Assets/Common Assets/Interfaces/Prefabs/Lobi/SimLobiUploadInfo.prefab").asset) as GameObject;

            // コールバック登録
            SysLobiRec.onMicEnableError += OnMicEnableError;
            SysLobiRec.onDryingUpInStorage += OnDryingUpInStorage;
            SysLobiRec.onMovieCreated += OnMovieCreated;
            SysLobiRec.onMovieCreatedError += OnMovieCreatedError;
            SysLobiRec.onMovieUploaded += OnMovieUploaded;
            SysLobiRec.onUploadedError += OnUploadedError;
            SysLobiRec.onDismissingPostVideoView += OnDismissingPostVideoView;


            loadSetting_();

        }

        protected override void OnSingletonDestroy()
        {
            // 撮影中なら終了
            if (isRecording_)
            {
                SysLobiRec.StopCapturing();
            }

            // コールバック登録削除
            SysLobiRec.onMicEnableError -= OnMicEnableError;
            SysLobiRec.onDryingUpInStorage -= OnDryingUpInStorage;
            SysLobiRec.onMovieCreated -= OnMovieCreated;
            SysLobiRec.onMovieCreatedError -= OnMovieCreatedError;
            SysLobiRec.onMovieUploaded -= OnMovieUploaded;
            SysLobiRec.onUploadedError -= OnUploadedError;
            SysLobiRec.onDismissingPostVideoView -= OnDismissingPostVideoView;


            // 表示物あれば表示を消す
            if (goRecording_ != null)
            {
                GameObject.Destroy(goRecording_);
                goRecording_ = null;
            }
            if (uploadInfo_ != null)
            {
                GameObject.Destroy(uploadInfo_.gameObject);
                uploadInfo_ = null;
            }

            saveSetting_();
        }

        System.Action onResume_ = () => { };


        //--- member field ---
        GameObject goRecording_;
        SimUILobiUploadInfo uploadInfo_;

        bool isRecording_ = false;
        bool isRecordReservation_ = false;
        bool isCaptured_ = false;

        LobiRecordingType type_ = LobiRecordingType.Quest;
        LobiRecordingType reserved_type_ = LobiRecordingType.Quest;
        string param_ = string.Empty;
        string reserved_param_ = string.Empty;

        string meta_ = "{}";

        bool[] setting_ = new bool[(int)LobiSettingType.Num];
        readonly bool[] DefaultValue = new bool[(int)LobiSettingType.Num]
        {
            false, // UseRecord
            true, // RecordQuest
            true, // RecordGacha
            false, // UseMic
            false, // UseWipe
            true, // Preview
            false, // Confirm
        };



        private void loadSetting_()
        {
            for (int idx = 0; idx < setting_.Length; ++idx)
            {
                LobiSettingType type = (LobiSettingType)idx;
                this.setting_[idx] = (SysUserSaveData.GetInt("Lobi" + type.ToString(), this.DefaultValue[idx] ? 1 : 0) != 0);
            }
            type_ = (LobiRecordingType)SysUserSaveData.GetInt("LobiLastRecording_Type", 0);
            param_ = SysUserSaveData.GetString("LobiLastRecording_Param", string.Empty);

            reserved_type_ = (LobiRecordingType)SysUserSaveData.GetInt("LobiLastRecording_ReservedType", 0);
            reserved_param_ = SysUserSaveData.GetString("LobiLastRecording_ReservedParam", string.Empty);

            meta_ = SysUserSaveData.GetString("LobiLastRecording_Meta", "{}");

            // 設定の反映
            useMic = SimLobiSetting.useMic;
            useWipe = SimLobiSetting.useWipe;
        }

        private void saveSetting_()
        {
            for (int idx = 0; idx < setting_.Length; ++idx)
            {
                LobiSettingType type = (LobiSettingType)idx;
                SysUserSaveData.SetInt("Lobi" + type.ToString(), this.setting_[idx] ? 1 : 0);
            }
            SysUserSaveData.SetInt("LobiLastRecording_ReservedType", (int)reserved_type_);
            SysUserSaveData.SetString("LobiLastRecording_ReservedParam", reserved_param_);

            SysUserSaveData.SetString("LobiLastRecording_Meta", meta_);

            SysUserSaveData.Save();
        }

        private void showNowRecording_()
        {
            if (goRecording_ == null)
            {
                goRecording_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.System, SysUIAnchorType.TopLeft, prefabRecording_);
            }
        }

        private void hideNowRecording_()
        {
            if (goRecording_ != null)
            {
                GameObject.Destroy(goRecording_);
                goRecording_ = null;
            }
        }


        bool presentLobiPost_()
        {
            if (!SysLobiRec.isSupported) return false;

            var hashtag = SysTextData.GetText("lobi_tag_mongear") + param_;

            switch (type_)
            {
                case LobiRecordingType.Gacha:
                    SysLobiRec.PresentLobiPost(hashtag, string.Empty, 0, "POTATO_GACHA", meta_);
                    break;
                case LobiRecordingType.Quest:
                    SysLobiRec.PresentLobiPost(hashtag, string.Empty, 0, "POTATO_QUEST", meta_);
                    break;
                case LobiRecordingType.Compe:
                    SysLobiRec.PresentLobiPost(hashtag, string.Empty, 0, "POTATO_KYUGIKAI", meta_);
                    break;
                default:
                    return false;
            }

            return true;
        }


        #region コールバック
        void OnMicEnableError(string message)
        {
            if (useMic)
            {
                useMic = false;
                SetMicEnable(false);
                // マイクエラー
                SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("lobi_error_mic_enable"), SysUIPanelId.System);
            }
        }
        void OnDryingUpInStorage(string message)
        {
            // 録画終了
            if (isRecording_)
            {
                // 容量がいっぱいでエラー
                SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("lobi_error_drying_storage"), SysUIPanelId.System);

                StopCapturing();
            }
        }
        void OnMovieCreated(string message)
        {
            if (uploadInfo_ == null)
            {
                GameObject clone = SysUIPanelManager.Instantiate2d(SysUIPanelId.System, SysUIAnchorType.Top, prefabUpload_);
                uploadInfo_ = clone.GetComponent<SimUILobiUploadInfo>();
                uploadInfo_.Show();
            }
        }
        void OnMovieCreatedError(string message)
        {
            // 録画ファイル生成エラー
            if (isRecording_ || isCaptured_)
            {
                SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("lobi_error_create"), SysUIPanelId.System);

                StopCapturing();
                isCaptured_ = false;
            }

            if (uploadInfo_ != null)
            {
                uploadInfo_.Fail();
                uploadInfo_ = null;
            }
        }
        void OnMovieUploaded(string message)
        {
            if (uploadInfo_ != null)
            {
                uploadInfo_.Success();
                uploadInfo_ = null;
            }

            // 実績
            var achieve = new SimSeqHttpRequestClientAchieve();
            achieve.achievementId = 105;
        }
        void OnUploadedError(string message)
        {
            // アップロードエラー
            if (uploadInfo_ != null)
            {
                SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("lobi_error_upload"), SysUIPanelId.System);

                uploadInfo_.Fail();
                uploadInfo_ = null;
            }
        }

        void OnDismissingPostVideoView(string message)
        {
        }

        void OnIsMicEnabled(string message)
        {
        }
        #endregion


        void OnApplicationPause(bool isPause)
        {
            if (!isPause) onResume_();

            // ON:ゲーム開始時に準備(startRecording:true)せず、onApplicationPause による suspend で挿入ダイアログを表示する
            if (Kayac.Lobi.SDK.LobiRecBridge.ShouldUseRecAfterNougat())
            {
                return;
            }

            if (isRecording_)
            {
                // ポーズ時に撮影を終了
                SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("lobi_suspend_message"), SysUIPanelId.System);
                StopCapturing();
            }
        }
    }
}
