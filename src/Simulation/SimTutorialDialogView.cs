/*
 * Loads one tutorial texture prefab asynchronously and places it on this view's panel as a
 * SimUITutorialDialog, hidden until something activates it. cmdCreate issues the load in phase 0
 * and polls it in phase 1, finishing once the instance exists. The panel property exposes the
 * panel, so a window can change its drawing depth. release_ destroys the instance and unloads the
 * request; each step checks for null, so running it from both cmdRelease and OnDestroy does no
 * extra work.
 */
using UnityEngine;

namespace Simulation
{
    public class SimTutorialDialogView : SimPanelView
    {
        private enum ResourceType
        {
            Dialog,
            Num
        }

        private DRAROTEC.SysResourceRequest[]        requests_;
        private SimUITutorialDialog             tutorialDialog_;
        private string[] ResourceNames = new string[(int)ResourceType.Num]
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Tutorial/SimTutorialTexture.prefab"
        };
        public SimUITutorialDialog tutorialDialog
        {
            get
            {
                return tutorialDialog_;
            }
        }
        /// <summary>
        /// このビューのパネル (描画順の変更に使う)
        /// </summary>
        public UIPanel panel
        {
            get
            {
                return DRAROTEC.SysUIPanelManager.GetPanel(panelId).panel;
            }
        }


        ////////////////////////////////
        // コマンド
        ////////////////////////////////
        public override void cmdCreate()
        {
            switch (phase)
            {
            case 0:
                requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    requests_[i] = DRAROTEC.SysResourceLoader.Load(this.ResourceNames[i], DRAROTEC.SysResourceLoadType.Async);
                }
                ++phase;
                break;

            case 1:
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    // Returns while loading, so phase 1 repeats on later calls.
                    if (requests_[i].isDone == false)
                    {
                        return;
                    }
                }

                tutorialDialog_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Dialog].prefab).GetComponent<SimUITutorialDialog>();
                // Created inactive; showing it is left to the caller.
                tutorialDialog_.gameObject.SetActive(false);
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
            if (tutorialDialog_ != null)
            {
                Object.Destroy(tutorialDialog_.gameObject);
                tutorialDialog_ = null;
            }

            if (requests_ != null)
            {
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    requests_[i].UnloadAsset();
                }
                requests_ = null;
            }
        }
    }
}
