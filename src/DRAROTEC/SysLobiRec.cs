/*
 * Wraps a static recording bridge in a singleton component. Static properties read settings from
 * the bridge and write them through to it, static methods start and stop capture and open the play
 * and post screens, and static events relay the bridge's callbacks to listeners. On awake the
 * component renames its object, registers each callback by object and method name, then pushes its
 * serialized inspector values through applyParameters_. Most setters also copy the new value into
 * the matching serialized field, so that a later applyParameters_, which OnValidate runs during
 * play, does not revert it. On destroy, every callback registered on awake is unregistered.
 */
using UnityEngine;
using System; 

namespace DRAROTEC
{ 
    public class SysLobiRec : SysSingletonBase<SysLobiRec> 
    {
        /// <summary>
        /// Each event receives the message string the bridge passes to the matching On* handler
        /// below. The events are static, so listeners can subscribe without holding the instance.
        /// </summary>
        public static event Action<string> onMicEnableError;
        public static event Action<string> onDryingUpInStorage;
        public static event Action<string> onMovieCreated;
        public static event Action<String> onMovieCreatedError;
        public static event Action<string> onMovieUploaded;
        public static event Action<string> onUploadedError;
        public static event Action<string> onDismissingPostVideoView;

        /// <summary>
        /// Serves both as the object's name and as the target name handed to the bridge, so
        /// callbacks are addressed to an object carrying this name.
        /// </summary>
        private const string CLASS_NAME = "SysLobiRec";

        [SerializeField]
        private Kayac.Lobi.SDK.LobiRecBridge.LiveWipeStatus _liveWipeStatus; 
        [SerializeField]
        private bool   _preventSpoiler; 
        [SerializeField]
        private float  _wipePositionX         = 100f; 
        [SerializeField]
        private float  _wipePositionY         = 100f; 
        [SerializeField]
        private float  _wipeSquareSize        = 100f; 
        [SerializeField]
        private float  _gameSoundVolume       =  0.2f; 
        [SerializeField]
        private float  _micVolume             = 1.0f; 
        [SerializeField]
        private bool   _micEnable             = true; 
        [SerializeField]
        private bool   _hideFaceOnPreview     = true; 
        [SerializeField]
        private int    _capturePerFrame       = 2; 
        [SerializeField]
        private string _accountBaseName       = string.Empty;
         

        public static bool isCapturing { get { return Kayac.Lobi.SDK.LobiRecBridge.IsCapturing(); } } 
        /// <summary>
        /// The wipe settings are plain static storage. Reading or setting them does not touch the
        /// bridge or the serialized _wipe* fields, and applyParameters_ sends only the serialized
        /// fields.
        /// </summary>
        public static Kayac.Lobi.SDK.LobiRecBridge.LiveWipeStatus liveWipeStatus 
        { 
            get; 
            set; 
        } 
        public static float wipePositionX 
        { 
            get; 
            set; 
        } 
        public static float wipePositionY 
        { 
            get; 
            set; 
        } 
        public static float wipeSquareSize 
        { 
            get; 
            set; 
        } 
        /// <summary>
        /// Fixed to false on every platform.
        /// </summary>
        public static bool isWipeSupported { get { return false; } } 
        public static float gameSoundVolume 
        { 
            get { return Kayac.Lobi.SDK.LobiRecBridge.GetGameSoundVolume(); } 
            set 
            { 
                Kayac.Lobi.SDK.LobiRecBridge.SetGameSoundVolume(value);
                // Stored on the instance too, so a later reapplication from OnValidate keeps this
                // value instead of the old inspector value.
                instance._gameSoundVolume = value;
            } 
        } 
        /// <summary>
        /// Not mirrored to a serialized field, so applyParameters_ never overwrites it.
        /// </summary>
        public static float afterRecordingVolume 
        { 
            get { return Kayac.Lobi.SDK.LobiRecBridge.GetAfterRecordingVolume(); } 
            set { Kayac.Lobi.SDK.LobiRecBridge.SetAfterRecordingVolume(value); } 
        } 
        public static float micVolume 
        { 
            get { return Kayac.Lobi.SDK.LobiRecBridge.GetMicVolume(); } 
            set 
            { 
                Kayac.Lobi.SDK.LobiRecBridge.SetMicVolume(value);
                instance._micVolume = value;
            } 
        } 
        public static bool micEnable 
        { 
            get { return Kayac.Lobi.SDK.LobiRecBridge.GetMicEnable(); } 
            set 
            { 
                Kayac.Lobi.SDK.LobiRecBridge.SetMicEnable(value);
                instance._micEnable = value;
            } 
        } 
        public static bool preventSpoiler 
        { 
            get { return Kayac.Lobi.SDK.LobiRecBridge.GetPreventSpoiler(); } 
            set 
            { 
                Kayac.Lobi.SDK.LobiRecBridge.SetPreventSpoiler(value);
                instance._preventSpoiler = value;
            } 
        } 
        public static bool hideFaceOnPreview 
        { 
            get { return Kayac.Lobi.SDK.LobiRecBridge.GetHideFaceOnPreview(); } 
            set 
            { 
                Kayac.Lobi.SDK.LobiRecBridge.SetHideFaceOnPreview(value);
                instance._hideFaceOnPreview = value;
            } 
        } 
        public static int capturePerFrame 
        { 
            get { return Kayac.Lobi.SDK.LobiRecBridge.GetCapturePerFrame(); } 
            set 
            { 
                Kayac.Lobi.SDK.LobiRecBridge.SetCapturePerFrame(value);
                instance._capturePerFrame = value;
            } 
        } 
        public static bool hasMovie {  get { return Kayac.Lobi.SDK.LobiRecBridge.HasMovie(); } } 
        /// <summary>
        /// The debug flag forces true, which lets recording paths run where the bridge reports no
        /// support.
        /// </summary>
        public static bool isSupported { get { return SysDebugFlag.GetFlag(SysDebugFlagType.SysLobiCheck) || Kayac.Lobi.SDK.LobiRecBridge.IsSupported(); } } 
        public static string accountBaseName 
        { 
            set 
            { 
                // Null or empty names and a repeat of the current name are skipped, so the bridge
                // is asked only on a real change. The reply is addressed to a method named
                // OnUpdateUserName on this object.
                if (!value.IsNullOrEmpty() && instance._accountBaseName != value) 
                { 
                    Kayac.Lobi.SDK.LobiCoreAPIBridge.UpdateUserName(CLASS_NAME, "OnUpdateUserName", value); 
                    instance._accountBaseName = value; 
                } 
            } 
        } 
        
        public static void StartCapturing()
        {
            // Prepares first when the bridge is not already prepared, so callers need no separate
            // prepare step before starting capture.
            if (!Kayac.Lobi.SDK.LobiRecBridge.IsPrepareRecording())
            {
                Kayac.Lobi.SDK.LobiRecBridge.Prepare();
            }

            Kayac.Lobi.SDK.LobiRecBridge.StartCapturing();
        }

        public static void StopCapturing()
        {
            // Capture is stopped first, then the bridge is reset.
            Kayac.Lobi.SDK.LobiRecBridge.StopCapturing();
            Kayac.Lobi.SDK.LobiRecBridge.Reset();
        }

        public static void PresentLobiPlay() 
        {
            Kayac.Lobi.SDK.LobiRecBridge.PresentLobiPlay();
        }

        public static void PresentLobiPlay(string userExid, string category, bool letsplay, string metaJson) 
        {
            Kayac.Lobi.SDK.LobiRecBridge.PresentLobiPlay(userExid, category, letsplay, metaJson);
        }

        public static void PresentLobiPost(string title, string postDescription, long postScore, string postCategory)
        {
            Kayac.Lobi.SDK.LobiRecBridge.PresentLobiPost(title, postDescription, postScore, postCategory);
        }

        public static void PresentLobiPost(string title, string postDescription, long postScore, string postCategory, string postMetadata)
        {
            Kayac.Lobi.SDK.LobiRecBridge.PresentLobiPost(title, postDescription, postScore, postCategory, postMetadata);
        }
        
        protected override void OnSingletonAwake()
        {
            // The object is renamed before registering because each registration names this object
            // and one of its methods as the callback target.
            base.name = CLASS_NAME; 
            Kayac.Lobi.SDK.LobiRecBridge.RegisterMicEnableErrorObserver(CLASS_NAME, "OnMicEnableError"); 
            Kayac.Lobi.SDK.LobiRecBridge.RegisterDryingUpInStorageObserver(CLASS_NAME, "OnDryingUpInStorage"); 
            Kayac.Lobi.SDK.LobiRecBridge.RegisterMovieCreatedNotification(CLASS_NAME, "OnMovieCreated");
            Kayac.Lobi.SDK.LobiRecBridge.RegisterMovieCreatedErrorNotification(CLASS_NAME, "OnMovieCreatedError"); 
            Kayac.Lobi.SDK.LobiRecBridge.RegisterMovieUploadedNotification(CLASS_NAME, "OnMovieUploaded"); 
            Kayac.Lobi.SDK.LobiRecBridge.RegisterMovieUploadedErrorNotification(CLASS_NAME, "OnUploadedError");
            Kayac.Lobi.SDK.LobiRecBridge.RegisterDismissingPostVideoViewNotification(CLASS_NAME, "OnDismissingPostVideoView"); 
            // Runs after the registrations so the bridge starts from the inspector values.
            applyParameters_(); 
        } 

        /// <summary>
        /// Unity calls this when inspector values change. During play it resends every serialized
        /// field so edits take effect live; outside play it does nothing.
        /// </summary>
        void OnValidate()
        {
            if (Application.isPlaying)
            {
                applyParameters_(); 
            }
        } 

        /// <summary>
        /// Sends all ten serialized settings. The static wipe properties and _accountBaseName are
        /// not sent here.
        /// </summary>
        private void applyParameters_() 
        { 
            Kayac.Lobi.SDK.LobiRecBridge.SetMicEnable(_micEnable);
            Kayac.Lobi.SDK.LobiRecBridge.SetMicVolume(_micVolume);
            Kayac.Lobi.SDK.LobiRecBridge.SetGameSoundVolume(_gameSoundVolume);
            Kayac.Lobi.SDK.LobiRecBridge.SetLiveWipeStatus(_liveWipeStatus);
            Kayac.Lobi.SDK.LobiRecBridge.SetWipePositionX(_wipePositionX);
            Kayac.Lobi.SDK.LobiRecBridge.SetWipePositionY(_wipePositionY);
            Kayac.Lobi.SDK.LobiRecBridge.SetWipeSquareSize(_wipeSquareSize);
            Kayac.Lobi.SDK.LobiRecBridge.SetPreventSpoiler(_preventSpoiler);
            Kayac.Lobi.SDK.LobiRecBridge.SetHideFaceOnPreview(_hideFaceOnPreview);
            Kayac.Lobi.SDK.LobiRecBridge.SetCapturePerFrame(_capturePerFrame);
        } 

        protected override void OnSingletonDestroy()
        { 
            // Undoes the seven registrations made in OnSingletonAwake.
            Kayac.Lobi.SDK.LobiRecBridge.UnregisterMicEnableErrorObserver(); 
            Kayac.Lobi.SDK.LobiRecBridge.UnregisterDryingUpInStorageObserver(); 
            Kayac.Lobi.SDK.LobiRecBridge.UnregisterMovieCreatedNotification(); 
            Kayac.Lobi.SDK.LobiRecBridge.UnregisterMovieCreatedErrorNotification(); 
            Kayac.Lobi.SDK.LobiRecBridge.UnregisterMovieUploadedNotification(); 
            Kayac.Lobi.SDK.LobiRecBridge.UnregisterMovieUploadedErrorNotification();
            Kayac.Lobi.SDK.LobiRecBridge.UnregisterDismissingPostVideoViewNotification();
        }

        /// <summary>
        /// The bridge calls these handlers by name, so each name must match the string given at
        /// registration. Each handler forwards the message only when its event has a listener,
        /// because invoking a null event would throw.
        /// </summary>
        void OnMicEnableError(string message)
        {
            if(onMicEnableError != null)
            {
                onMicEnableError(message);
            }
        }

        void OnDryingUpInStorage(string message) 
        {
            if(onDryingUpInStorage != null)
            {
                onDryingUpInStorage(message);
            }
        }
        void OnMovieCreated(string message)
        {
            if(onMovieCreated != null)
            {
                onMovieCreated(message);
            }
        }
        void OnMovieCreatedError(string message)
        {
            if(onMovieCreatedError != null)
            {
                onMovieCreatedError(message);
            }
        }
        void OnMovieUploaded(string message)
        {
            if(onMovieUploaded != null)
            {
                onMovieUploaded(message);
            }
        }
        void OnUploadedError(string message)
        {
            if(onUploadedError != null)
            {
                onUploadedError(message);
            }
        }
        void OnDismissingPostVideoView(string message)
        {
            if(onDismissingPostVideoView != null)
            {
                onDismissingPostVideoView(message);
            }
        }
    }
}
