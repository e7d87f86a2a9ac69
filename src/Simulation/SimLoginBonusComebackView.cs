/*
 * Builds and animates the comeback login-bonus panel as a phased command object. Each cmd* method
 * is called repeatedly: it advances the inherited phase counter and calls Done() when its step is
 * complete. cmdCreate takes the bonus data from args[0], loads the panel prefab asynchronously and
 * waits for it, then instantiates the panel and fills today's reward icons and tomorrow's reward
 * labels. cmdShow and cmdHide play the open clip forward or in reverse and wait for it to stop.
 * cmdRelease and OnDestroy both use release_, which nulls base_, so a second run does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimLoginBonusComebackView : SimPanelView
    {
        private const int Phase0 = 0;
        private const int Phase1 = 1;
        private const int Phase2 = 2;
        //List
        private enum ResourceType
        {
            Base,
            Num,
        }

        /// <summary>
        /// Indexed by ResourceType, so each path must sit at the same position as its enum entry,
        /// and every entry before Num needs a path.
        /// </summary>
        string[] ResourceNames =
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Login/SimLoginBonusComeback.prefab",
        };

        /// <summary>
        /// One request per ResourceType entry, created in Phase0 and polled in Phase1.
        /// </summary>
        private SysResourceRequest[] requests_ = null;
        private SimUILoginBonusComeback base_ = null;
        private SimJsonComebackLoginBonusData loginBonus_ = null;

        /// <summary>
        /// Read by the owning window once cmdCreate has finished. It is null before Phase1
        /// instantiates the panel and after release_.
        /// </summary>
        public SimUILoginBonusComeback Base { get { return base_; } }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case Phase0:
                    // The window passes its SimJsonComebackLoginBonusData as the first WaitCommand
                    // argument, which arrives here as args[0].
                    loginBonus_ = (SimJsonComebackLoginBonusData)args[0];

                    SetDepth(10);

                    requests_ = new SysResourceRequest[(int)ResourceType.Num];
                    for (var i = 0; i < (int)ResourceType.Num; ++i)
                    {
                        requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
                    }
                    ++phase;
                    break;

                case Phase1:
                    for (var i = 0; i < (int)ResourceType.Num; ++i)
                    {
                        // Returning without advancing phase makes the next call check again, so
                        // the panel is built only after every request reports isDone.
                        if (!requests_[i].isDone)
                            return;
                    }
                    base_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Base].prefab).GetComponent<SimUILoginBonusComeback>();

                    // Slots beyond the reward count are hidden. With 4 icon slots and 2 rewards,
                    // slots 0–1 get icons and slots 2–3 are deactivated. Rewards beyond the slot
                    // count are not shown.
                    for (var i = 0; i < base_.todayBonus.Length; ++i)
                    {
                        if (i < loginBonus_.todayRewards.Length)
                        {
                            base_.todayBonus[i].SetupIcon(loginBonus_.todayRewards[i].itemId, loginBonus_.todayRewards[i].num, loginBonus_.todayRewards[i].itemParameter);
                        }
                        else
                        {
                            base_.todayBonus[i].gameObject.SetActive(false);
                        }
                    }
                    // Each used label reads the item name, a space, then the formatted count.
                    // Spare labels are blanked rather than deactivated.
                    for (var i = 0; i < base_.labelTomorrow.Length; ++i)
                    {
                        if (i < loginBonus_.tomorrowRewards.Length)
                        {
                            base_.labelTomorrow[i].text = SimItemUtil.GetItemName(loginBonus_.tomorrowRewards[i].itemId) + " " + SimItemUtil.GetItemNum(loginBonus_.tomorrowRewards[i].itemId, loginBonus_.tomorrowRewards[i].num);
                        }
                        else
                        {
                            base_.labelTomorrow[i].text = string.Empty;
                        }
                    }

                    ++phase;
                    break;

                // One extra call after setup, so Done() comes on the call after the panel is
                // filled.
                case Phase2:
                    Done();
                    break;
            }
        }

        public override void cmdShow()
        {
            switch (phase)
            {
                case Phase0:
                    // Only an args[0] of 7 runs this panel's own animated show. Any other value is
                    // handed to base.cmdShow through SelfCommand, and this command finishes at
                    // once.
                    if ((int)args[0] != 7)
                    {
                        SelfCommand(base.cmdShow, args); // 横取り
                        Done();
                        return;
                    }

                    ShowPanel();

                    base_.gameObject.SetActive(true);
                    // Needs base_, so cmdCreate must have completed before the panel is shown.
                    base_.animeOpen.PlayForward("common_window_01");
                    ++phase;
                    break;

                case Phase1:
                    // Stays in Phase1 and returns on every call while the clip plays. Done() comes
                    // only once it stops.
                    if (base_.animeOpen.IsAnimating("common_window_01"))
                        break;

                    Done();
                    break;
            }
        }

        public override void cmdHide()
        {
            switch (phase)
            {
                case Phase0:
                    // Same interception as cmdShow, but only a value of 8 plays this panel's
                    // closing animation.
                    if ((int)args[0] != 8)
                    {
                        SelfCommand(base.cmdHide, args); // 横取り
                        Done();
                        return;
                    }

                    // Plays the opening clip backwards to close the window. The panel object
                    // itself is left active.
                    base_.animeOpen.PlayReverse("common_window_01");
                    ++phase;
                    break;

                case Phase1:
                    if (base_.animeOpen.IsAnimating("common_window_01"))
                        break;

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
        /// Releases each today-bonus icon's data before destroying the panel object that holds
        /// them.
        /// </summary>
        protected void release_()
        {
            if (null != base_)
            {
                for (var i = 0; i < base_.todayBonus.Length; ++i)
                {
                    base_.todayBonus[i].releaseData_();
                }

                Destroy(base_.gameObject);
                base_ = null;
            }
        }
        
    }
}
