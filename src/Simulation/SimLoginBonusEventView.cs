/*
 * Builds and animates an event login-bonus panel. cmdCreate takes the reward array from args[0]
 * and the current login day from args[1], loads four prefabs asynchronously and waits until all
 * are loaded. It then instantiates the panel and one reward cell per slot, and puts a hidden stamp
 * on the cell whose day matches the login day. The owning window fills each cell's state through
 * Cell and reveals the stamp through Stamp. cmdShow and cmdHide play the open clip forward or in
 * reverse and finish when it stops. cmdRelease and OnDestroy share release_.
 */
using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimLoginBonusEventView : SimPanelView
    {
        private const int Phase0 = 0;
        private const int Phase1 = 1;
        private const int Phase2 = 2;
        //List
        private enum ResourceType
        {
            Base,
            Stamp,
            Cell,
            GearIcon,
            Num,
        }

        /// <summary>
        /// Order must match ResourceType, which indexes both this array and requests_.
        /// </summary>
        string[] ResourceNames =
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Login/SimLoginBonusEvent.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Login/SimLoginBonusStamp.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellLoginBonus.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab",
        };

        private SysResourceRequest[] requests_ = null;
        private SimUILoginBonusEvent base_ = null;
        private SimUILoginBonusStamp stamp_ = null;
        private SimJsonLoginBonusRewardData[] rewards_ = null;
        private int dayLogin_ = 0;
        /// <summary>
        /// Cells are added in reward order, so cell_[i] belongs to rewards_[i]. The window relies
        /// on that when labelling them.
        /// </summary>
        private List<SimUICellLoginBonus> cell_ = new List<SimUICellLoginBonus>();

        public SimUILoginBonusEvent Base { get { return base_; } }
        public List<SimUICellLoginBonus> Cell { get { return cell_; } }
        public SimUILoginBonusStamp Stamp { get { return stamp_; } }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case Phase0:
                    // The window passes the rewards first and the login day second, in that
                    // argument order.
                    rewards_ = (SimJsonLoginBonusRewardData[])args[0];
                    dayLogin_ = (int)args[1];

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
                        // Any unfinished request makes this call return with phase unchanged, so
                        // the check repeats on the next call.
                        if (!requests_[i].isDone)
                            return;
                    }
                    base_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Base].prefab).GetComponent<SimUILoginBonusEvent>();
                    // The cell count is the smaller of rewards and slots. With 7 rewards and 5
                    // slots, 5 cells are built and the last 2 rewards get none.
                    for (int i = 0, max = System.Math.Min(rewards_.Length, base_.posCell.Length); i < max; ++i)
                    {
                        var cell = requests_[(int)ResourceType.Cell].prefab.InstantiateAsChild(base_.posCell[i]).GetComponent<SimUICellLoginBonus>();
                        // Only the first reward entry of each day is shown on its cell.
                        cell.SetupIcon(rewards_[i].rewards[0].itemId, rewards_[i].rewards[0].num, rewards_[i].rewards[0].itemParameter);
                        cell_.Add(cell);
                        // If no reward day equals the login day, stamp_ stays null.
                        if (dayLogin_ == rewards_[i].day)
                        {
                            stamp_ = requests_[(int)ResourceType.Stamp].prefab.InstantiateAsChild(base_.posCell[i]).GetComponent<SimUILoginBonusStamp>();
                            // The stamp is created hidden. The window shows it later, after a
                            // delay.
                            stamp_.gameObject.SetActive(false);
                        }
                    }

                    ++phase;
                    break;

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
                    // Only an args[0] of 7 plays this panel's show animation. Any other value goes
                    // to base.cmdShow through SelfCommand, and this command finishes immediately.
                    if ((int)args[0] != 7)
                    {
                        SelfCommand(base.cmdShow, args); // 横取り
                        Done();
                        return;
                    }

                    ShowPanel();

                    base_.gameObject.SetActive(true);
                    base_.animeOpen.PlayForward("common_window_01");
                    ++phase;
                    break;

                case Phase1:
                    // Returns with phase unchanged while the clip plays, so Done() waits for it to
                    // end.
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
                    // As in cmdShow, but only a value of 8 runs the reverse animation here.
                    if ((int)args[0] != 8)
                    {
                        SelfCommand(base.cmdHide, args); // 横取り
                        Done();
                        return;
                    }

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
        /// Each object is nulled after it is destroyed, and the cell list is cleared after release.
        /// This lets cmdRelease and OnDestroy both call release_ without acting twice.
        /// </summary>
        protected void release_()
        {
            if (null != base_)
            {
                Destroy(base_.gameObject);
                base_ = null;
            }

            if (null != stamp_)
            {
                Destroy(stamp_.gameObject);
                stamp_ = null;
            }

            foreach (var cell in cell_)
            {
                cell.releaseData_();
            }
            cell_.Clear();
        }
    }
}
