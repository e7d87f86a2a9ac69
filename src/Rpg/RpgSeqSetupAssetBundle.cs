/*
 * Prepares battle assets as a sequence whose cmdEntry advances a phase counter. It initialises
 * bundles through a sub-sequence, loads the contents list, then requests creation of "Battle" and
 * download of "BattlePreload" bundles. It waits for any unfinished ones, then sets up two audio
 * ACB files and calls Done once both are ready.
 */
using UnityEngine;
using DRAROTEC;
using System.Collections.Generic;
using Simulation;

namespace Rpg
{
    public class RpgSeqSetupAssetBundle : SysSequenceBase
    {
        /// <summary>
        /// Holds only the downloaders still short of their target state after their first Update in
        /// case 2. Case 3 polls them.
        /// </summary>
        private List<SysContentsDownloader> downloaders_ = new List<SysContentsDownloader>();

        public RpgSeqSetupAssetBundle() : base()
        {
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        protected override void cmdEntry()
        {
            switch (phase)
            {
            case 0:
                WaitSequence(new SimSeqInitAssetBundle());
                ++phase;
                break;

            case 1:
                if (SysBuildSetting.isAssetBundleDisable)
                {
                    goto case 100;
                }

                SysSingletonBase<SysContentsManager>.instance.LoadListFile(false);
                ++phase;
                break;

            case 2:
                // Until the list file requested in case 1 is usable, this breaks without advancing
                // and retries on the next call.
                if (!SysSingletonBase<SysContentsManager>.instance.enable)
                {
                    break;
                }

                string[] tags = { "Battle" };

                foreach (var downloader in SysContentsManager.GetDownloadersByTag(tags))
                {
                    if (downloader != null && downloader.state < SysContentsDownloader.State.COMPLETED)
                    {
                        downloader.requestCreate = true;
                        // Update is called at once so that a downloader finishing immediately is
                        // not queued.
                        downloader.Update();

                        if (downloader.state < SysContentsDownloader.State.COMPLETED)
                        {
                            downloaders_.Add(downloader);
                        }
                    }
                }

                string[] tags2 = { "BattlePreload" };

                foreach (var downloader in SysContentsManager.GetDownloadersByTag(tags2))
                {
                    // Preload bundles are checked against DONE rather than COMPLETED and are asked
                    // to download rather than create.
                    if (downloader != null && downloader.state < SysContentsDownloader.State.DONE)
                    {
                        downloader.requestDownload = true;
                        downloader.Update();

                        if (downloader.state < SysContentsDownloader.State.DONE)
                        {
                            downloaders_.Add(downloader);
                        }
                    }
                }

                ++phase;
                break;

            case 3:
                foreach (var downloader in downloaders_)
                {
                    // Every queued downloader, Battle ones included, must reach DONE. One still
                    // below it makes cmdEntry return and retry.
                    if (downloader.state < SysContentsDownloader.State.DONE)
                    {
                        return;
                    }
                }

                goto case 100;

            case 100:
                // Reached straight from case 1 when bundles are disabled, so phase is set
                // explicitly before advancing to 101.
                phase = 100;

                SysAudioClipManager.SetupAcbFile("Bgm");
                SysAudioClipManager.SetupAcbFile("Battle");

                ++phase;
                break;

            case 101:
                if (!SysAudioClipManager.IsReadyAcbFile("Bgm"))
                {
                    break;
                }

                if (!SysAudioClipManager.IsReadyAcbFile("Battle"))
                {
                    break;
                }

                Done();
                break;
            }
        }
    }
}
