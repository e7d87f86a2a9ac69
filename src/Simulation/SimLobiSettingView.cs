/*
 * Loads the recording-settings panel prefab and shows it as a 2D panel. cmdCreate is stepped
 * repeatedly by phase: phase 0 starts one load request per ResourceNames entry, and phase 1 waits
 * for all of them. It then instantiates the panel with CenterScale anchoring on this view's
 * panelId, calls Setup on its SimUILobiSetting component and signals Done. cmdRelease and
 * OnDestroy both go through release_, so teardown works whichever of them runs first.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimLobiSettingView : SimPanelView
    {
        enum ResourceType
        {
            LobiSetting,
            Num,
        }

        /// <summary>
        /// Indexed by ResourceType; the array length is fixed to ResourceType.Num, so each new enum
        /// entry needs a path at the same position.
        /// </summary>
        string[] ResourceNames = new string[(int)ResourceType.Num]
    {
        "Assets/Sim Assets/Interfaces/Prefabs/Lobi/SimLobiSetting.prefab",
    };

        public SimLobiSettingView()
        {
        }

        DRAROTEC.SysResourceRequest[] requests_;
        SimUILobiSetting lobiSetting_;

        public SimUILobiSetting lobiSetting { get { return lobiSetting_; } }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    {
                        requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];

                        for (int i = 0; i < (int)ResourceType.Num; ++i)
                        {
                            requests_[i] = DRAROTEC.SysResourceLoader.Load(ResourceNames[i]);
                        }

                        phase++;
                    }
                    break;
                case 1:
                    {
                        for (int i = 0; i < (int)ResourceType.Num; ++i)
                        {
                            // Returning keeps phase at 1, so the next step polls again; the panel
                            // is built only after every request has finished.
                            if (!requests_[i].isDone) { return; }

                        }

                        lobiSetting_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.CenterScale, requests_[(int)(ResourceType.LobiSetting)].prefab).GetComponent<SimUILobiSetting>();
                        lobiSetting_.Setup();

                        Done();
                    }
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
            // Both fields are nulled after cleanup, so a second call, such as OnDestroy after
            // cmdRelease, does nothing.
            if (lobiSetting_ != null)
            {
                GameObject.Destroy(lobiSetting_.gameObject);
                lobiSetting_ = null;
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
