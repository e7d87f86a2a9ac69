/*
 * Drives a loading screen as a phase-numbered state machine. cmdEntry is called repeatedly, and
 * each phase either waits (returning or breaking without advancing) or moves on by incrementing
 * phase or jumping with goto case. It loads five UI prefabs, can play an opening movie, and runs a
 * one-off ThreadCovert130to140 task on the thread pool. It then gathers each content downloader
 * that still needs creating or downloading into downloaders_, showing a progress bar and, for Tips
 * and License types, a tip panel until they finish. At the end it tears down the UI, loads label
 * text and calls Done, and OnDestroy restores the lock, thread priority and sleep setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using UnityEngine;
using DRAROTEC;
using System.Runtime.CompilerServices;

namespace Simulation
{
	public class SimSeqLoadingProgress : SysSequenceBase
	{
		/// <summary>
		/// Values index ResourceNames and requests_ as Progress 0, Movie 1, Skip 2, Tips 3, Pending
		/// 4. Num is 5, matching both array sizes and the loops in phases 1 and 2.
		/// </summary>
		private enum ResourceType
		{
			Progress,
			Movie,
			Skip,
			Tips,
			Pending,
			Num
		}

		private string[] ResourceNames = new string[5]
		{
			"Assets/Common Assets/Interfaces/Prefabs/Loading/Common_Loading_Progress.prefab",
			"Assets/Common Assets/Interfaces/Prefabs/Loading/OpeningMovieMP4.prefab",
			"Assets/Common Assets/Interfaces/Prefabs/Loading/OpeningMovieSkip.prefab",
			"Assets/Common Assets/Interfaces/Prefabs/Loading/Common_Loading_Tips.prefab",
			"Assets/Common Assets/Interfaces/Prefabs/Loading/Pending_Loading_Tips.prefab"
		};

		/// <summary>
		/// Holds the thread-pool priority from construction time. Movie loading drops the pool to
		/// Lowest, and OnDestroy writes this value back.
		/// </summary>
		private ThreadPriority org_priority_;

		private string[] assetFiles_;

		private string[] singleFiles_;

		private string[] tags_;

		private string[] preloadTags_;

		private string[] preloadSingleFiles_;

		/// <summary>
		/// Locked in phase 0 and unlocked at the end of phase 4. OnDestroy unlocks it too, so a
		/// teardown before phase 4 does not leave it held.
		/// </summary>
		private SimLoadingAccess loading_ = new SimLoadingAccess(false);

		/// <summary>
		/// Filled in phase 1 in ResourceType order and unloaded in OnDestroy.
		/// </summary>
		private SysResourceRequest[] requests_;

		private SimUILoadingProgress progress_;

		private SimUIMP4Movie movie_;

		private GameObject goSkip_;

		private SimUIButton buttonSkip_;

		/// <summary>
		/// Holds only the downloaders that were still below their target state after one
		/// synchronous Update. Their states drive both the progress bar and the finish check.
		/// </summary>
		private List<SysContentsDownloader> downloaders_ = new List<SysContentsDownloader>();

		private bool skip_;

		private SimLoadingType loadingType_;

		private GameObject goTips_;

		private SimUILoadingTips tips_;

		private SimJsonTipsBaseData[] tipsBaseDatas_;

		private int tipsIndex_;

		/// <summary>
		/// Seconds the skip button stays visible after a touch.
		/// </summary>
		private float counter_;

		private ThreadCovert130to140 convert130to140_;

		/// <summary>
		/// In this form tags_ and preloadTags_ stay null, so phase 4 skips the tag loops. A
		/// sleepTimeout of -1 is Unity's NeverSleep, which keeps the screen on until OnDestroy sets
		/// -2 (SystemSetting).
		/// </summary>
		public SimSeqLoadingProgress(string[] assetFiles, string[] singleFiles, SimLoadingType loadingType, string[] preloadSingleFiles = null)
			: base()
		{
			assetFiles_ = assetFiles;
			singleFiles_ = singleFiles;
			preloadSingleFiles_ = preloadSingleFiles;
			loadingType_ = loadingType;
			org_priority_ = SysThreadPool.priority;
			if (loadingType_ == SimLoadingType.Movie)
			{
				SysThreadPool.priority = ThreadPriority.Lowest;
			}
			Screen.sleepTimeout = -1;
		}

		/// <summary>
		/// Same setup as the other constructor, plus tags whose downloaders must be created (tags_)
		/// or fully downloaded (preloadTags_).
		/// </summary>
		public SimSeqLoadingProgress(string[] tags, string[] preloadTags, string[] assetFiles, string[] singleFiles, SimLoadingType loadingType, string[] preloadSingleFiles = null)
			: base()
		{
			tags_ = tags;
			preloadTags_ = preloadTags;
			assetFiles_ = assetFiles;
			singleFiles_ = singleFiles;
			preloadSingleFiles_ = preloadSingleFiles;
			loadingType_ = loadingType;
			org_priority_ = SysThreadPool.priority;
			if (loadingType_ == SimLoadingType.Movie)
			{
				SysThreadPool.priority = ThreadPriority.Lowest;
			}
			Screen.sleepTimeout = -1;
		}

		/// <summary>
		/// Each UI object is destroyed only if still set, because phases 7 and 200 may already have
		/// destroyed and nulled it. requests_ is still null if destruction comes before phase 1.
		/// </summary>
		protected override void OnDestroy()
		{
			if (progress_ != null)
			{
				UnityEngine.Object.Destroy(progress_.transform.gameObject);
				progress_ = null;
			}
			if (movie_ != null)
			{
				UnityEngine.Object.Destroy(movie_.transform.gameObject);
				movie_ = null;
			}
			if (goSkip_ != null)
			{
				UnityEngine.Object.Destroy(goSkip_);
				goSkip_ = null;
			}
			if (goTips_ != null)
			{
				UnityEngine.Object.Destroy(goTips_);
				goTips_ = null;
			}
			if (requests_ != null)
			{
				foreach (SysResourceRequest sysResourceRequest in requests_)
				{
					sysResourceRequest.UnloadAsset();
				}
				requests_ = null;
			}
			loading_.Unlock();
			SysThreadPool.priority = org_priority_;
			base.OnDestroy();
			Screen.sleepTimeout = -2;
		}

		/// <summary>
		/// Runs one step per call, and a return or break that leaves phase unchanged repeats that
		/// phase on the next call. goto case chains run several phases in one call, so cases 100
		/// and 200 set phase themselves.
		/// </summary>
		protected override void cmdEntry()
		{
			switch (phase)
			{
			case 0:
				loading_.Lock(true);
				WaitSequence(new SimSeqInitAssetBundle());
				WaitSequence(new SysSeqFadeBlackImmediate());
				phase++;
				break;
			case 1:
			{
				// Starts all five loads at once; phase 2 polls them.
				requests_ = new SysResourceRequest[5];
				for (int j = 0; j < 5; j++)
				{
					requests_[j] = SysResourceLoader.Load(ResourceNames[j]);
				}
				phase++;
				break;
			}
			case 2:
			{
				// One request that is not yet done is enough to return and retry on the next call.
				for (int i = 0; i < 5; i++)
				{
					if (!requests_[i].isDone)
					{
						return;
					}
				}
				if (loadingType_ == SimLoadingType.Movie)
				{
					movie_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.CenterScale, requests_[1].prefab).GetComponent<SimUIMP4Movie>();
					SysAudioPlayer.StopBGM();
				}
				WaitSequence(new SysSeqFadeClear(0.2f));
				if (!SysBuildSetting.isAssetBundleDisable)
				{
					SysSingletonBase<SysContentsManager>.instance.LoadListFile();
				}
				else if (loadingType_ != SimLoadingType.Movie)
				{
					Done(null);
					return;
				}
				phase++;
				break;
			}
			case 3:
				// Waits until the contents manager reports enable. With asset bundles disabled
				// this wait is skipped.
				if (!SysBuildSetting.isAssetBundleDisable && !SysSingletonBase<SysContentsManager>.instance.enable)
				{
					break;
				}
				// The save key works as a one-time flag. A value of 0 starts the task, and phase 4
				// stores 1 once it finishes, so later runs skip the conversion.
				if (SysGlobalSaveData.GetInt("Convert130to140") == 0)
				{
					SysStopwatch.Start("Asset Convert 1.3.0 To 1.4.0");
					convert130to140_ = new ThreadCovert130to140();
					SysThreadPool.AddTask(convert130to140_);
				}
				phase++;
				break;
			case 4:
				// The field is null when no conversion was started, so the wait is skipped.
				if (convert130to140_ != null)
				{
					if (!convert130to140_.isDone)
					{
						break;
					}
					convert130to140_ = null;
					SysGlobalSaveData.SetInt("Convert130to140", 1);
					SysStopwatch.Stop("Asset Convert 1.3.0 To 1.4.0");
				}
				SysStopwatch.Start("Load File Check");
				SysDownloader.InitializeDownloadFileInfo(SysBuildSettingUtil.installTargetPath);
				// An entry that reaches Created within one synchronous Update is done and is not
				// tracked. Only entries still below Created go into downloaders_, and each source
				// below follows the same pattern.
				if (assetFiles_ != null)
				{
					foreach (string filename in assetFiles_)
					{
						SysContentsDownloader downloadInfo = SysSingletonBase<SysContentsManager>.instance.GetDownloadInfo(filename);
						if (downloadInfo != null && downloadInfo.state < SysContentsDownloader.State.Created)
						{
							downloadInfo.requestCreate = true;
							downloadInfo.Update();
							if (downloadInfo.state < SysContentsDownloader.State.Created)
							{
								downloaders_.Add(downloadInfo);
							}
						}
					}
				}
				if (singleFiles_ != null)
				{
					foreach (string filename in singleFiles_)
					{
						SysContentsDownloader downloader = SysSingletonBase<SysContentsManager>.instance.FindDownloader(filename);
						if (downloader != null && downloader.state < SysContentsDownloader.State.Created)
						{
							downloader.requestCreate = true;
							downloader.Update();
							if (downloader.state < SysContentsDownloader.State.Created)
							{
								downloaders_.Add(downloader);
							}
						}
					}
				}
				// Each preload name is matched against the bind filename of a downloader, and
				// names with no match are skipped. Every file in that bind's fileInfos is asked to
				// download, not only to be created, and tracked until it reaches Downloaded.
				if (preloadSingleFiles_ != null)
				{
					foreach (string preloadFile in preloadSingleFiles_)
					{
						string filename = preloadFile;
						SysContentsDownloader bindDownloader = SysSingletonBase<SysContentsManager>.instance.downloaders.Find((SysContentsDownloader p) => p.bindfileInfo.bindFilename == filename);
						if (bindDownloader == null)
						{
							continue;
						}
						foreach (SysContentsFileInfo fileInfo in bindDownloader.bindfileInfo.fileInfos)
						{
							SysContentsDownloader downloader = SysSingletonBase<SysContentsManager>.instance.FindDownloader(fileInfo.filename);
							if (downloader != null && downloader.state < SysContentsDownloader.State.Downloaded)
							{
								downloader.requestDownload = true;
								downloader.Update();
								if (downloader.state < SysContentsDownloader.State.Downloaded)
								{
									downloaders_.Add(downloader);
								}
							}
						}
					}
				}
				if (tags_ != null)
				{
					foreach (string tag in tags_)
					{
						if (tag.IsNullOrEmpty())
						{
							continue;
						}
						SysContentsDownloader[] downloadersByTag = SysContentsManager.GetDownloadersByTag(tag).ToArray();
						foreach (SysContentsDownloader downloader in downloadersByTag)
						{
							if (downloader != null && downloader.state < SysContentsDownloader.State.Created)
							{
								downloader.requestCreate = true;
								downloader.Update();
								if (downloader.state < SysContentsDownloader.State.Created)
								{
									downloaders_.Add(downloader);
								}
							}
						}
					}
				}
				// Works like the tags_ loop, but these downloaders must reach Downloaded rather
				// than Created.
				if (preloadTags_ != null)
				{
					foreach (string tag in preloadTags_)
					{
						if (tag.IsNullOrEmpty())
						{
							continue;
						}
						SysContentsDownloader[] downloadersByTag = SysContentsManager.GetDownloadersByTag(tag).ToArray();
						foreach (SysContentsDownloader downloader in downloadersByTag)
						{
							if (downloader != null && downloader.state < SysContentsDownloader.State.Downloaded)
							{
								downloader.requestDownload = true;
								downloader.Update();
								if (downloader.state < SysContentsDownloader.State.Downloaded)
								{
									downloaders_.Add(downloader);
								}
							}
						}
					}
				}
				SysStopwatch.Stop("Load File Check");
				loading_.Unlock();
				SysStopwatch.Stop("Title To Loading");
				phase++;
				break;
			case 5:
				// With a movie, this waits for READY before playing. Without one it passes at
				// once.
				if (movie_ != null && movie_.GetStatus() != MediaPlayerCtrl.MEDIAPLAYER_STATE.READY)
				{
					return;
				}
				if (movie_ != null)
				{
					movie_.Play();
				}
				// isFinishDownload_ returns true for an empty downloaders_, so no progress UI
				// appears when nothing needs fetching.
				if (SysBuildSetting.isAssetBundleDisable || isFinishDownload_())
				{
					goto case 100;
				}
				SysStopwatch.Start("Loading");
				SimOptionDownloadUtil.ClearComplete();
				progress_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.BottomLeft, requests_[0].prefab).GetComponent<SimUILoadingProgress>();
				if (loadingType_ == SimLoadingType.Tips)
				{
					goTips_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.CenterScale, requests_[3].prefab);
					tips_ = goTips_.GetComponent<SimUILoadingTips>();
					// Tips loading uses tips with timing 1 in random order. License loading uses
					// timing 3 tips in list order and falls back to timing 1 when none exist.
					tipsBaseDatas_ = SimParamManager.jsonGameBaseData.tipsBaseData.Where((SimJsonTipsBaseData p) => p.timing == 1).ToArray();
					shuffleTips_();
				}
				else if (loadingType_ == SimLoadingType.License)
				{
					goTips_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.CenterScale, requests_[4].prefab);
					tips_ = goTips_.GetComponent<SimUILoadingTips>();
					tipsBaseDatas_ = SimParamManager.jsonGameBaseData.tipsBaseData.Where((SimJsonTipsBaseData p) => p.timing == 3).ToArray();
					if (tipsBaseDatas_.Length == 0)
					{
						tipsBaseDatas_ = SimParamManager.jsonGameBaseData.tipsBaseData.Where((SimJsonTipsBaseData p) => p.timing == 1).ToArray();
					}
				}
				// updateTips_ does nothing while tipsBaseDatas_ is null, as in Movie loading.
				// setProgress_ needs progress_, which is created just above.
				updateTips_(0);
				setProgress_(0f);
				phase++;
				break;
			case 6:
				updateProgress_();
				if (!isFinishDownload_())
				{
					break;
				}
				// Forces the bar to 100% and holds it for half a second before phase 7 removes it.
				setProgress_(1f);
				WaitSequence(new SimSeqWaitForSeconds(0.5f));
				phase++;
				break;
			case 7:
				if (progress_ != null)
				{
					UnityEngine.Object.Destroy(progress_.transform.gameObject);
					progress_ = null;
				}
				if (goTips_ != null)
				{
					UnityEngine.Object.Destroy(goTips_);
					goTips_ = null;
				}
				goto case 100;
			// Reached from phase 5 or phase 7.
			case 100:
				phase = 100;
				if (movie_ != null)
				{
					// The skip button starts hidden. Its click handler sets skip_, which phase 101
					// checks.
					goSkip_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.TopRight, requests_[2].prefab);
					buttonSkip_ = goSkip_.GetComponent<SimUIButton>();
					buttonSkip_.isDisplay = false;
					buttonSkip_.onClick += OnClickButton;
					counter_ = 0f;
					phase++;
					break;
				}
				goto case 200;
			case 101:
				if (movie_.GetStatus() == MediaPlayerCtrl.MEDIAPLAYER_STATE.END)
				{
					goto case 200;
				}
				if (skip_)
				{
					goto case 200;
				}
				// Each touch shows the button and restarts a 3-second countdown. Without touches,
				// deltaTime is subtracted each call until the count reaches 0 and the button hides
				// again.
				if (SimTouch.isTouchBegin)
				{
					buttonSkip_.isDisplay = true;
					counter_ = 3f;
				}
				else
				{
					counter_ -= Time.deltaTime;
					if (counter_ <= 0f)
					{
						buttonSkip_.isDisplay = false;
					}
				}
				break;
			case 200:
				{
					// Reached from phase 100 with no movie, or from phase 101 when the movie ends
					// or is skipped.
					phase = 200;
					SysStopwatch.Stop("Loading");
					SysStopwatch.Start("Loading To Home");
					if (movie_ != null)
					{
						UnityEngine.Object.Destroy(movie_.transform.gameObject);
						movie_ = null;
					}
					if (goSkip_ != null)
					{
						buttonSkip_.onClick -= OnClickButton;
						buttonSkip_ = null;
						UnityEngine.Object.Destroy(goSkip_);
						goSkip_ = null;
					}
					// The label text is loaded synchronously so that SysTextData is set before
					// Done is called.
					TextAsset textAsset = SysResourceLoader.LoadImmediate("Assets/Text/ui_label.ja.txt").asset as TextAsset;
					SysTextData.SetJson(textAsset.text);
					SysResourceRequestPool.GarbageCollect();
					Done(null);
					break;
				}
			}
		}

		private void OnClickButton(int i)
		{
			skip_ = true;
		}

		/// <summary>
		/// Each tracked downloader adds a 0–1 share: its request progress while Downloading, 1 from
		/// Downloaded onward, and 0 otherwise. With 4 tracked, one Downloading at 0.5, two Created
		/// and one not started, the bar shows 2.5 / 4 = 0.625. Phase 6 is reached only with a
		/// nonempty list, so the division is by at least 1.
		/// </summary>
		private void updateProgress_()
		{
			float num = downloaders_.Count;
			float progressSum = 0f;
			foreach (SysContentsDownloader downloader in downloaders_)
			{
				switch (downloader.state)
				{
				case SysContentsDownloader.State.Downloading:
					progressSum += Mathf.Clamp01(downloader.request.progress);
					break;
				case SysContentsDownloader.State.Downloaded:
				case SysContentsDownloader.State.Decompress:
				case SysContentsDownloader.State.Decompress2:
				case SysContentsDownloader.State.Created:
					progressSum += 1f;
					break;
				}
			}
			setProgress_(progressSum / num);
			// A touch during loading moves on to the next tip.
			if (SimTouch.isTouchBegin)
			{
				updateTips_(-1);
			}
		}

		/// <summary>
		/// The label truncates the percentage: a rate of 0.629 gives 62.9, shown as 62%.
		/// </summary>
		private void setProgress_(float rate)
		{
			progress_.progress.value = rate;
			progress_.labelPercent.text = ((int)(rate * 100f)).ToString() + "%";
		}

		/// <summary>
		/// The loop needs every entry to be at Downloaded or later, even entries that were only
		/// asked to be created, and a null entry counts as unfinished. An empty list returns true.
		/// </summary>
		private bool isFinishDownload_()
		{
			foreach (SysContentsDownloader downloader in downloaders_)
			{
				if (downloader == null)
				{
					return false;
				}
				if (downloader.state < SysContentsDownloader.State.Downloaded)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Swaps each slot i with a random slot j in [i, num-1], since NextDouble is below 1. For
		/// example, with num 4 and i 1, a draw of 0.5 gives 0.5 * 3 + 1 = 2.5, so j is 2.
		/// </summary>
		private void shuffleTips_()
		{
			if (tipsBaseDatas_ != null)
			{
				int num = tipsBaseDatas_.Length;
				System.Random random = new System.Random();
				for (int i = 0; i < num; i++)
				{
					int j = (int)(random.NextDouble() * (double)(num - i) + (double)i);
					if (i != j)
					{
						SimJsonTipsBaseData simJsonTipsBaseData = tipsBaseDatas_[i];
						tipsBaseDatas_[i] = tipsBaseDatas_[j];
						tipsBaseDatas_[j] = simJsonTipsBaseData;
					}
				}
			}
		}

		/// <summary>
		/// An index of 0 or more selects that tip. The default of -1 steps to the next one and
		/// wraps, so with 3 tips index 2 goes to 0. The tip's title, text and picture filename are
		/// all written to tips_.
		/// </summary>
		private void updateTips_(int index = -1)
		{
			if (tipsBaseDatas_ != null)
			{
				if (index >= 0)
				{
					tipsIndex_ = index;
				}
				else
				{
					tipsIndex_ = (tipsIndex_ + 1) % tipsBaseDatas_.Length;
				}
				tips_.labelTitle.text = tipsBaseDatas_[tipsIndex_].title;
				tips_.labelTips.text = tipsBaseDatas_[tipsIndex_].text;
				tips_.texLoader.filename = getTextureName_(loadingType_, tipsBaseDatas_[tipsIndex_].pictureId);
			}
		}

		private string getTextureName_(SimLoadingType loadingType, int pictureId)
		{
			// A pictureId of 0 means no picture, so the texture loader gets an empty filename.
			if (pictureId == 0)
			{
				return string.Empty;
			}
			if (loadingType == SimLoadingType.Tips)
			{
				// The id is padded to four digits, so 7 gives tips_0007.png. Every type other than
				// Tips uses the tutorial folder.
				return "Assets/DLC/2DTextures/Tips/tips_{0:d4}.png".FormatString(pictureId);
			}
			return "Assets/DLC/2DTextures/Tips_tutorial/tips_tutorial_{0:d4}.png".FormatString(pictureId);
		}
	}

	/// <summary>
	/// Started on the pool in phase 3 and polled through isDone in phase 4.
	/// </summary>
	public class ThreadCovert130to140 : SysThreadTask
	{
		private string installTargetPath_;

		private string temporaryCachePath_;

		/// <summary>
		/// Both paths are read when cmdEntry builds the task, so Execute on the pool thread uses
		/// the stored strings.
		/// </summary>
		public ThreadCovert130to140()
		{
			installTargetPath_ = SysBuildSettingUtil.installTargetPath;
			temporaryCachePath_ = Application.temporaryCachePath;
		}

		public override void Execute()
		{
			SysDownloader.ConvertHash130to140(installTargetPath_);
			// On every platform except iPhone, deletes each top-level file in the temporary cache
			// folder. A failed delete is ignored so the remaining files are still tried.
			if (Application.platform != RuntimePlatform.IPhonePlayer)
			{
				string[] files = Directory.GetFiles(temporaryCachePath_);
				foreach (string path in files)
				{
					try
					{
						File.Delete(path);
					}
					catch (Exception)
					{
					}
				}
			}
		}
	}
}
namespace Simulation
{
	/// <summary>
	/// Component on the progress prefab (ResourceType.Progress). setProgress_ writes both the bar
	/// value and the percent label.
	/// </summary>
	public class SimUILoadingProgress : MonoBehaviour
	{
		[SerializeField]
		private UILabel _labelPercent;

		[SerializeField]
		private UIProgressBar _progress;

		public UILabel labelPercent
		{
			get
			{
				return _labelPercent;
			}
		}

		public UIProgressBar progress
		{
			get
			{
				return _progress;
			}
		}
	}
}
namespace Simulation
{
	/// <summary>
	/// Component on the Tips and Pending prefabs. updateTips_ fills its title, text and texture
	/// filename.
	/// </summary>
	public class SimUILoadingTips : MonoBehaviour
	{
		[SerializeField]
		private UILabel _labelTitle;

		[SerializeField]
		private UILabel _labelTips;

		[SerializeField]
		private SimUITextureLoader _texLoader;

		[SerializeField]
		private Animation _anime;

		public UILabel labelTitle
		{
			get
			{
				return _labelTitle;
			}
		}

		public UILabel labelTips
		{
			get
			{
				return _labelTips;
			}
		}

		public SimUITextureLoader texLoader
		{
			get
			{
				return _texLoader;
			}
		}

		private Animation anime
		{
			get
			{
				return _anime;
			}
		}
	}
}
