/*
 * Drives a premium gacha cell that plays a top animation and then each banner lineup's animation
 * in turn, looping back to the top. Setup puts everything on one culling layer and builds the
 * frame and lineups. It also starts an async load of the top prefab, which setupCore_ finishes
 * from Update. Once the top exists and Play has been called, Update advances the rotation frame by
 * frame. Each banner switch also updates the frame's new mark. Lineups are set up one step ahead
 * of being shown.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIGachaPremium : SimUICell
    {
        [SerializeField]
        private UIPanel _panel;

        [SerializeField]
        private GameObject _rootBanner;

        [SerializeField]
        private UIWidget _widgetFrame;

        [SerializeField]
        private SimUIClippingCamera _clippingCamera;

        /// <summary>
        /// -1 stands for the top animation; 0 and up index lineups_.
        /// </summary>
        private int activeBanner_ = -1;

        private SysResourceRequest request_;
        private GameObject prefabFrame_;
        private GameObject prefabLineup_;
        private SimJsonGachaData gachaData_;
        private SimUIGachaFrame frame_;
        private GameObject goTop_;
        private Animation animeTop_;
        private SimUIGachaBannerLineup[] lineups_;
        private bool isSetup_;
        private bool isPlay_;
        private bool isPlaying_;
        private int layer_;

        public SimUIGachaFrame frame { get { return frame_; } }

        public void Play()
        {
            isPlay_ = true;
        }

        public void Setup(int lineupId, bool isOpen, SimJsonGachaData gachaData,
            int cullingNo, UIWidget additionalClipping,
            GameObject prefabFrame, GameObject prefabLineup,
            string fileTop)
        {
            prefabFrame_ = prefabFrame;
            prefabLineup_ = prefabLineup;
            gachaData_ = gachaData;

            // Everything in this cell goes on one culling layer, and the clipping camera renders
            // only that layer. For layer 9, the mask is 1 << 9 = 512.
            layer_ = LayerMask.NameToLayer(SimHunterUtil.GetCullingLayerName(cullingNo));
            _panel.gameObject.layer = layer_;

            _clippingCamera.GetComponent<Camera>().cullingMask = (1 << layer_);
            _clippingCamera.widget = _widgetFrame;
            _clippingCamera.additionalWidgets.Add(additionalClipping);

            GameObject goFrame = prefabFrame_.InstantiateAsChild(transform);
            frame_ = goFrame.GetComponent<SimUIGachaFrame>();
            frame_.Setup(lineupId, isOpen, gachaData);
            frame_.panel.SetAnchor(additionalClipping.transform);

            // Every lineup is created inactive with deferred setup. Only the first is set up here.
            lineups_ = new SimUIGachaBannerLineup[gachaData.bannerData.Length];
            for (int i = 0; i < gachaData.bannerData.Length; ++i)
            {
                GameObject go = prefabLineup_.InstantiateAsChild(_rootBanner.transform);
                if (go != null)
                {
                    go.SetLayerRecursively(layer_, false);
                    lineups_[i] = go.GetComponent<SimUIGachaBannerLineup>();
                    lineups_[i].SetupLater(gachaData.bannerData[i], cullingNo, _widgetFrame);
                    go.SetActive(false);
                }
            }

            if (lineups_.Length > 0 && lineups_[0] != null)
            {
                lineups_[0].SetupNow();
            }

            // The top prefab loads asynchronously. setupCore_ is called here and again from every
            // Update until the load has finished.
            request_ = SysResourceLoader.Load(fileTop, SysResourceLoadType.Async, false);

            setupCore_();
        }

        /// <summary>
        /// Does nothing until the request is finished and has a prefab. It then builds the top on
        /// the culling layer and takes the first Animation in its children, inactive ones included.
        /// Clearing the request makes this run only once.
        /// </summary>
        public void setupCore_()
        {
            if (request_ != null && request_.isDone && request_.prefab != null)
            {
                goTop_ = request_.prefab.InstantiateAsChild(_rootBanner.transform);
                goTop_.SetLayerRecursively(layer_, false);

                animeTop_ = goTop_.GetComponentsInChildren<Animation>(true)[0];
                isSetup_ = true;
                request_ = null;
            }
        }

        /// <summary>
        /// Destroys the frame, top and lineup objects and clears isSetup_, so Update stops driving
        /// banners until setup completes again.
        /// </summary>
        private void release_()
        {
            prefabFrame_ = null;
            prefabLineup_ = null;

            if (frame_ != null)
            {
                Destroy(frame_.gameObject);
                frame_ = null;
            }

            if (goTop_ != null)
            {
                Destroy(goTop_.gameObject);
                goTop_ = null;
            }
            animeTop_ = null;

            if (lineups_ != null)
            {
                foreach (var lineup in lineups_)
                {
                    if (lineup != null)
                    {
                        Destroy(lineup.gameObject);
                    }
                }
                lineups_ = null;
            }

            isSetup_ = false;
        }

        /// <summary>
        /// Nothing plays until the top has loaded and Play has been called. The first playing frame
        /// restarts from the top animation; later frames advance the rotation.
        /// </summary>
        private void Update()
        {
            setupCore_();
            
            if (!isSetup_)
            {
                return;
            }
            
            if (isPlay_)
            {
                if (!isPlaying_)
                {
                    activeBanner_ = -1;
                    changeActiveBanner_(activeBanner_);
                    isPlaying_ = true;
                }
                updateActiveBanner_();
            }
        }
        
        /// <summary>
        /// Puts objects back on the culling layer and clears isPlaying_, so the next Update
        /// restarts the rotation from the top.
        /// </summary>
        private void OnEnable()
        {
            if (!isSetup_)
            {
                return;
            }
            
            goTop_.SetLayerRecursively(layer_, false);
            foreach (var lineup in lineups_)
            {
                lineup.gameObject.SetLayerRecursively(layer_, false);
            }
            
            isPlaying_ = false;
        }

        /// <summary>
        /// Moves on only when the current animation has stopped. After the last lineup it wraps to
        /// -1, the top. With three lineups, 2 goes to -1, then -1 goes to 0. If the target is busy,
        /// activeBanner_ stays and the switch is retried next frame. The banner after the target is
        /// prepared in advance, for example lineup 0 while switching to the top.
        /// </summary>
        private void updateActiveBanner_()
        {
            if (isFinishActiveBanner_(activeBanner_))
            {
                int next = activeBanner_ + 1;
                if (next >= lineups_.Length)
                {
                    next = -1;
                }

                if (changeActiveBanner_(next))
                {
                    activeBanner_ = next;
                }

                int next2 = next + 1;
                if (next2 < lineups_.Length)
                {
                    lineups_[next2].SetupNow();
                }
            }
        }

        /// <summary>
        /// -1 checks the top animation; any other value checks that lineup's animation.
        /// </summary>
        private bool isFinishActiveBanner_(int activeBanner)
        {
            if (activeBanner < 0)
            {
                return !animeTop_.IsAnimating();
            }
            else
            {
                return !lineups_[activeBanner].anime.IsAnimating();
            }
        }

        /// <summary>
        /// The top can always be shown, but a lineup only when it exists and is not busy; otherwise
        /// nothing changes and false is returned. On success it plays the target and sets the
        /// frame's new mark from that banner's isNew flag. It then leaves only the target's object
        /// active.
        /// </summary>
        private bool changeActiveBanner_(int activeBanner)
        {
            bool go = false;
            if (activeBanner < 0)
            {
                go = true;
            }
            else if (lineups_[activeBanner] != null)
            {
                go = !lineups_[activeBanner].isBusy;
            }
            if (!go)
            {
                return false;
            }

            // Active animation.

            if (activeBanner < 0)
            {
                animeTop_.Play();
                frame_.showNew = gachaData_.isNew != 0;
            }
            else
            {
                if (lineups_[activeBanner] != null)
                {
                    lineups_[activeBanner].anime.Play();
                }
                frame_.showNew = gachaData_.bannerData[activeBanner].isNew != 0;
            }

            // Active game objects.

            goTop_.SetActive(activeBanner < 0);

            for (int i = 0; i < lineups_.Length; ++i)
            {
                if (lineups_[i] != null)
                {
                    lineups_[i].gameObject.SetActive(i == activeBanner);
                }
            }

            return true;
        }
    }
}
