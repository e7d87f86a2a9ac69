/*
 * Runs a startup reset one phase per Update call. It fixes the frame rate and time scale, loads
 * build settings, then destroys the resident and UI singletons one per frame. It can also delete
 * cached files before loading the first scene in SceneNames.
 */
using UnityEngine;
using DRAROTEC;
using System.IO;
using Simulation;

namespace Rpg
{
    public class RpgBootstrap : MonoBehaviour
    {
        private readonly string[] SceneNames = {
            "Title",
        };

        public static bool cacheClear { get; set; }

        private AsyncOperation ar_;

        /// <summary>
        /// Cases 1 to 3 fall through with goto when nothing is left to destroy. After the scene
        /// load, phase rests at 201, which no case handles, so Update then does nothing.
        /// </summary>
        private int phase_ = 0;

        private void Update()
        {
            switch (phase_)
            {
            case 0:
                Application.targetFrameRate = 30;
                Time.timeScale = 1f;
                ++phase_;
                break;

            case 1:
                if (!SysBuildSetting.isBuildSettingFileDisable)
                {
                    SysBuildSettingUtil.LoadBuildSetting();
                    SmartBeat.SmartBeat.addExtraData("内部バージョン", SysBuildSetting.romName);
                }

                if (SysSingletonBase<SysUIRoot>.instance != null)
                {
                    SysSingletonBase<SysUIRoot>.instance.gameObject.SetActive(false);
                }

                if (SysSingletonBase<SysResidentManager>.instance != null)
                {
                    Destroy(SysSingletonBase<SysResidentManager>.instance.gameObject);
                    // Destroy takes effect only at the end of the frame, so the sequence pauses
                    // here and resumes at case 2 on the next Update.
                    ++phase_;
                    break;
                }

                goto case 2;

            case 2:
                phase_ = 2;

                if (SysSingletonBase<SysUIRoot>.instance != null)
                {
                    Destroy(SysSingletonBase<SysUIRoot>.instance.gameObject);
                    ++phase_;
                    break;
                }

                goto case 3;

            case 3:
                phase_ = 3;

                // The flag is static, so it outlives the scene change. Resetting it keeps a later
                // bootstrap from wiping the cache again.
                if (cacheClear)
                {
                    clearCache_();
                    cacheClear = false;
                }

                goto case 200;

            case 200:
                phase_ = 200;
                Application.LoadLevel(SceneNames[0]);
                ++phase_;
                break;
            }
        }
        private void clearCache_()
        {
            // Only files directly in the folder are removed, not subfolders. A file that fails to
            // delete is skipped so the rest still go.
            foreach (var path in Directory.GetFiles(SysBuildSettingUtil.installTargetPath))
            {
                try
                {
                    File.Delete(path);
                }
                catch (System.Exception)
                {
                }
            }

            SimOptionDownloadUtil.ClearComplete();
            SysSaveData.instance.Save();
        }
    }
}
