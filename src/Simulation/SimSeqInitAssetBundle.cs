/** @file
* @brief SimSeqInitAssetBundle 関連の定義.
*/
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// Advances one phase per cmdEntry call, returning early to poll again until bundles or audio
	/// are ready, and calls Done when finished.
	/// </summary>
	public class SimSeqInitAssetBundle : SysSequenceBase
	{
		/// <summary>
		/// Phase 2 loads every asset of "shaders.unity3d" from this list, so that name must stay in
		/// it.
		/// </summary>
		public static string[] FirstBuiltinFiles = { "shaders.unity3d", "fonts.unity3d" };
		public static string[] BuiltinFiles = { "common.unity3d" };
		//------------------------------------------------------
		/**
		*/
		public SimSeqInitAssetBundle()
		{
			loading_ = new SimLoadingAccess(false);
			// Keeps the screen awake during loading; OnDestroy restores the system setting.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}

		/**
		*/
		protected override void OnDestroy()
		{
			if(loading_ != null)
			{
				loading_.Unlock();
				loading_ = null;
			}

			base.OnDestroy();

			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}

		//------------------------------------------------------
		/**
		*/
		protected override void cmdEntry()
		{
			switch(phase)
			{
			case 0:
				// The flag is set before any loading, so any later run skips straight to phase
				// 200.
				if(SimParamManager.assetbundleInitialized)
				{
					goto case 200;
				}

				SimParamManager.assetbundleInitialized = true;

				// With asset bundles disabled, bundle phases 1–4 are skipped and only the audio
				// setup runs.
				if(SysBuildSetting.isAssetBundleDisable)
				{
					goto case 100;
				}

				SysContentsManager.instance.LoadListFile(true);
				phase++;
				break;

			case 1:
				// Polls each call until the content list file has loaded.
				if(!SysContentsManager.instance.enable)
				{
					return;
				}

				foreach(string assetBundleName in FirstBuiltinFiles)
				{
					SysContentsManager.instance.GetDownloadInfo(assetBundleName).requestCreate = true;
				}
				phase++;
				break;

			case 2:
				foreach(string assetBundleName in FirstBuiltinFiles)
				{
					// Waits until every first bundle reaches Created.
					if(SysContentsManager.instance.GetDownloadInfo(assetBundleName).state != SysContentsDownloader.State.Created)
					{
						return;
					}
				}

				SysContentsManager.instance.GetDownloadInfo("shaders.unity3d").assetBundle.LoadAllAssets();

				// Shader assets must be loaded first so the warmup covers them.
				Shader.WarmupAllShaders();

				phase++;
				break;

			case 3:
				foreach(string assetBundleName in BuiltinFiles)
				{
					SysContentsManager.instance.GetDownloadInfo(assetBundleName).requestCreate = true;
				}
				phase++;
				break;

			case 4:
				foreach(string assetBundleName in BuiltinFiles)
				{
					if(SysContentsManager.instance.GetDownloadInfo(assetBundleName).state != SysContentsDownloader.State.Created)
					{
						return;
					}
				}

				// The lock is held until phase 200 unlocks it.
				loading_.Lock(true);

				goto case 100;
			case 100:
				// Set explicitly because this case is entered by goto from phase 0 or 4.
				phase = 100;
				SimLoading.Setup();
				SysAudioClipManager.SetupAcbFile("Common");
				phase++;
				break;
			case 101:
				if (!SysAudioClipManager.IsReadyAcbFile("Common"))
				{
					break;
				}
				goto case 200;

			case 200:
				phase = 200;

				loading_.Unlock();

				Done();
				break;
			}
		}

		private SimLoadingAccess loading_;
	}
}
