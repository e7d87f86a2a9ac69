// Stand-in for the Lobi REC SDK bridges (Kayac.Lobi.SDK.LobiRecBridge, LobiCoreAPIBridge): screen
// recording is not supported on this machine; the settings are kept and read back, nothing is
// recorded, posted or shown, and no notification is ever sent.
namespace Kayac.Lobi.SDK
{
	public static class LobiRecBridge
	{
		public enum LiveWipeStatus
		{
			LiveWipeDisabled,
			LiveWipeEnabled,
		}

		static bool prepared_;
		static bool capturing_;
		static float gameSoundVolume_ = 1f;
		static float afterRecordingVolume_ = 1f;
		static float micVolume_ = 1f;
		static bool micEnable_;
		static bool preventSpoiler_;
		static bool hideFaceOnPreview_;
		static int capturePerFrame_ = 1;

		public static bool IsSupported() { return false; }
		public static bool ShouldUseRecAfterNougat() { return false; }
		public static bool HasMovie() { return false; }
		public static bool IsPrepareRecording() { return prepared_; }
		public static bool IsCapturing() { return capturing_; }
		public static bool IsPaused() { return false; }

		// Recording needs the device's recorder, which is not there: nothing gets prepared.
		public static void Prepare() { }
		public static void Reset() { prepared_ = false; capturing_ = false; }
		public static void StartCapturing() { capturing_ = prepared_; }
		public static void StopCapturing() { capturing_ = false; }

		public static void PresentLobiPlay() { }
		public static void PresentLobiPlay(string userExid, string category, bool letsplay, string metaJson) { }
		public static void PresentLobiPost(string title, string postDescription, long postScore, string postCategory) { }
		public static void PresentLobiPost(string title, string postDescription, long postScore, string postCategory, string postMetadata) { }
		public static void ShowDownloadLobiDialog() { }

		public static float GetGameSoundVolume() { return gameSoundVolume_; }
		public static void SetGameSoundVolume(float value) { gameSoundVolume_ = value; }
		public static float GetAfterRecordingVolume() { return afterRecordingVolume_; }
		public static void SetAfterRecordingVolume(float value) { afterRecordingVolume_ = value; }
		public static float GetMicVolume() { return micVolume_; }
		public static void SetMicVolume(float value) { micVolume_ = value; }
		public static bool GetMicEnable() { return micEnable_; }
		public static void SetMicEnable(bool value) { micEnable_ = value; }
		public static bool GetPreventSpoiler() { return preventSpoiler_; }
		public static void SetPreventSpoiler(bool value) { preventSpoiler_ = value; }
		public static bool GetHideFaceOnPreview() { return hideFaceOnPreview_; }
		public static void SetHideFaceOnPreview(bool value) { hideFaceOnPreview_ = value; }
		public static int GetCapturePerFrame() { return capturePerFrame_; }
		public static void SetCapturePerFrame(int value) { capturePerFrame_ = value; }

		// The wipe (face camera overlay) is never drawn here.
		public static void SetLiveWipeStatus(LiveWipeStatus status) { }
		public static void SetWipePositionX(float x) { }
		public static void SetWipePositionY(float y) { }
		public static void SetWipeSquareSize(float size) { }

		public static void RegisterMicEnableErrorObserver(string gameObjectName, string methodName) { }
		public static void RegisterDryingUpInStorageObserver(string gameObjectName, string methodName) { }
		public static void RegisterMovieCreatedNotification(string gameObjectName, string methodName) { }
		public static void RegisterMovieCreatedErrorNotification(string gameObjectName, string methodName) { }
		public static void RegisterMovieUploadedNotification(string gameObjectName, string methodName) { }
		public static void RegisterMovieUploadedErrorNotification(string gameObjectName, string methodName) { }
		public static void RegisterDismissingPostVideoViewNotification(string gameObjectName, string methodName) { }
		public static void UnregisterMicEnableErrorObserver() { }
		public static void UnregisterDryingUpInStorageObserver() { }
		public static void UnregisterMovieCreatedNotification() { }
		public static void UnregisterMovieCreatedErrorNotification() { }
		public static void UnregisterMovieUploadedNotification() { }
		public static void UnregisterMovieUploadedErrorNotification() { }
		public static void UnregisterDismissingPostVideoViewNotification() { }
	}

	public static class LobiCoreAPIBridge
	{
		// There is no Lobi account here to rename.
		public static void UpdateUserName(string gameObjectName, string callbackMethodName, string userName) { }
	}
}
