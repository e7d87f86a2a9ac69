/*
 * A component that, one step per frame, starts an asynchronous load of a text resource, polls the
 * returned request until it reports done, then logs the loaded text once and idles. The phase
 * counter picks each frame's step, and the request is kept between frames.
 */
namespace Test
{
    using DRAROTEC;
    using UnityEngine;

    public class TestResourceLoad : MonoBehaviour
    {
        /// <summary>
        /// Values mean: 0 starts the load, 1 waits, 2 logs, 3 and above do nothing.
        /// </summary>
        private int phase_ = 0;
        private SysResourceRequest request_ = null;

        public TestResourceLoad()
        {
            return;
        }

        private void OnDestroy()
        {
            return;
        }

        private void Update()
        {
            switch (this.phase_)
            {
                case 0:
                {
                    this.request_ = SysResourceLoader.LoadAsync("Assets/Resources/AssetBundleSetting.txt", false);
                    this.phase_ =  (this.phase_ + 1);
                    break;
                }
                case 1:
                {
                    this.phase_ = 1;
                    // Returning here keeps the phase at 1, so the asset is read only after the
                    // request completes.
                    if (!this.request_.isDone)
                    {
                        break;
                    }
                    this.phase_ =  (this.phase_ + 1);
                    break;
                }
                case 2:
                {
                    TextAsset asset = this.request_.asset as TextAsset;
                    SysDebug.Log("{0}", asset.text);
                    // Moving to phase 3 makes the log happen only once.
                    this.phase_ =  (this.phase_ + 1);
                    break;
                }
                case 3:
                {
                    break;
                }
                default:
                {
                    break;
                }
            }
            return;
        }
    }
}
