/*
 * Builds the exploration detail panel. cmdCreate takes the explore data from its first argument,
 * loads two prefabs asynchronously and waits until both are done. It then places a detail panel
 * filled from that data and a breed button. cmdShow and cmdHide play the window animation forward
 * or in reverse only for Open and Close changes, and other change types go to the base show or
 * hide. release_ destroys both objects, unloads the loaded assets, and runs from both cmdRelease
 * and OnDestroy.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    public class SimExploreDetailView : SimPanelView
    {
        /// <summary>
        /// Order matches ResourceNames; Num (2) sizes the request array.
        /// </summary>
        private enum ResourceType
        {
            SimExploreDetail,
            SimExploreBreedButton,
            Num,
        }
        private string[] ResourceNames = new string[]
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Explore/SimExploreDetail.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Explore/SimExploreBreedButton.prefab",
        };
        private SimJsonExploreData exploreData_;
        private SysResourceRequest[] requests_;
        private SimUIExploreDetail exploreDetail_;
        private SimUIButton buttonBreed_;
        public SimUIExploreDetail exploreDetail { get { return exploreDetail_; } }

        public SimUIButton buttonBreed { get { return buttonBreed_; } }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    if (args.Length >= 1)
                    {
                        exploreData_ = (SimJsonExploreData)args[0];
                    }
                    requests_ = new SysResourceRequest[(int)ResourceType.Num];
                    for (int i = 0; i < (int)ResourceType.Num; i++)
                    {
                        requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
                    }
                    ++phase;
                    break;
                // Returns on each pass until both loads are done, and phase stays 1 meanwhile.
                case 1:
                    for (int i = 0; i < (int)ResourceType.Num; i++)
                    {
                        if (!requests_[i].isDone)
                        {
                            return;
                        }
                    }
                    exploreDetail_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.SimExploreDetail].prefab)
                        .GetComponent<SimUIExploreDetail>();
                    exploreDetail_.Setup(exploreData_);
                    buttonBreed_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.SimExploreBreedButton].prefab)
                        .GetComponent<SimUIButton>();
                    Done();
                    break;
            }
        }
        public override void cmdShow()
        {
            switch (phase)
            {
                case 0:
                    // args[0] holds the window change type as an int; only Open plays the opening
                    // animation.
                    if ((int)args[0] != (int)SimWindowChangeType.Open)
                    {
                        SelfCommand(base.cmdShow, args);
                        Done();
                        break;
                    }
                    ShowPanel();
                    exploreDetail_.gameObject.SetActive(true);
                    exploreDetail_.anime.PlayForward("common_window_01");
                    ++phase;
                    break;
                // Polled on each pass; the command finishes once the opening animation stops.
                case 1:
                    if (exploreDetail_.anime.IsAnimating("common_window_01"))
                    {
                        break;
                    }
                    Done();
                    break;
            }
        }
        public override void cmdHide()
        {
            switch (phase)
            {
                case 0:
                    // Only Close plays the closing animation; other change types hide through the
                    // base.
                    if ((int)args[0] != (int)SimWindowChangeType.Close)
                    {
                        SelfCommand(base.cmdHide, args);
                        Done();
                        break;
                    }
                    exploreDetail_.anime.PlayReverse("common_window_01");
                    ++phase;
                    break;
                // The panel is deactivated only after the reverse animation ends, so it stays
                // visible while closing.
                case 1:
                    if (exploreDetail_.anime.IsAnimating("common_window_01"))
                    {
                        break;
                    }
                    exploreDetail_.gameObject.SetActive(false);
                    Done();
                    break;
            }
        }

        public override void cmdRelease()
        {
            release_();
            Done();
        }
        protected override void OnDestroy()
        {
            release_();
            base.OnDestroy();
        }
        protected void release_()
        {
            if (exploreDetail_ != null) { GameObject.Destroy(exploreDetail_.gameObject); exploreDetail_ = null; }
            if (buttonBreed_ != null) { GameObject.Destroy(buttonBreed_.gameObject); buttonBreed_ = null; }
            // Assets are unloaded after the objects using them are destroyed, and nulling
            // requests_ makes a second call skip this.
            if (requests_ != null)
            {
                for (int i = 0; i < (int)ResourceType.Num; i++)
                {
                    requests_[i].UnloadAsset();
                }
                requests_ = null;
            }
        }
    }
}
