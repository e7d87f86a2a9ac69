/*
 * Loads the GvG quest select panel prefab asynchronously, instantiates it as a centred 2D panel
 * and fills it with the quest list passed as the first create argument. Show and hide play the
 * panel's window animation, forward or in reverse, only for one specific argument value. For any
 * other value they defer to the base behaviour. The loaded asset and the instance are freed by
 * release_, which runs on both explicit release and destroy.
 */
using System;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    public class SimGvGQuestSelectView : SimPanelView
    {
        /// <summary>
        /// Each enum name doubles as its prefab file name, and Num sizes the request array.
        /// </summary>
        enum ResourceType
        {
            SimGvGQuestSelect,
            Num,
        };
        SimJsonGvGQuestList jsonData_;
        private SysResourceRequest[] requests_;

        SimUIGvGQuestSelect dialog_;
        public SimUIGvGQuestSelect dialog { get { return dialog_; } }

        public override void cmdCreate()
        {
            switch (phase)
            {
            case 0:
                jsonData_ = (SimJsonGvGQuestList)args[0];
                SetDepth(-1);
                requests_ = new SysResourceRequest[(int)ResourceType.Num];
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    requests_[i] = SysResourceLoader.Load(
                        "Assets/Sim Assets/Interfaces/Prefabs/Guild/Quest/"
                        + ((ResourceType)i).ToString() + ".prefab",
                        SysResourceLoadType.Async);
                }
                phase++;
                break;
            case 1:
                // Phase 1 returns until every request is done, so it is polled across frames.
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    if (!requests_[i].isDone) { return; }
                }
                dialog_ = SysUIPanelManager.Instantiate2d(panelId, 
                                                        SysUIAnchorType.CenterScale,
                                                        requests_[(int)ResourceType.SimGvGQuestSelect].prefab)
                    .GetComponent<SimUIGvGQuestSelect>();
                dialog_.Setup(jsonData_);

                Done();
                break;
            }
        }

        public override void cmdShow()
        {
            switch (phase)
            {
            case 0:
                // Only an argument of 7 plays this panel's own open animation; any other value
                // uses the base show.
                if((int)args[0] != 7)
                {
                    SelfCommand(base.cmdShow, args);
                    Done();
                    return;
                }
                ShowPanel();
                dialog.gameObject.SetActive(true);
                dialog.anime.PlayForward("common_window_01");
                phase++;
                break;
            case 1:
                // Returning keeps the command in phase 1 until the open animation ends.
                if (dialog.anime.IsAnimating("common_window_01")){ return; }
                Done();
                break;
            }
        }

        public override void cmdHide()
        {
            switch (phase)
            {
            case 0:
                // Likewise, only an argument of 8 plays the reverse animation here.
                if((int)args[0] != 8)
                {
                    SelfCommand(base.cmdHide, args);
                    Done();
                    return;
                }
                dialog.anime.PlayReverse("common_window_01");
                phase++;
                break;
            case 1:
                if (dialog.anime.IsAnimating("common_window_01")) { return; }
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
        /// <summary>
        /// Null checks, plus clearing each field afterwards, mean that running from both cmdRelease
        /// and OnDestroy destroys and unloads only once.
        /// </summary>
        protected void release_()
        {
            if (dialog_ != null)
            {
                UnityEngine.Object.Destroy(dialog_.gameObject);
                dialog_ = null;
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
