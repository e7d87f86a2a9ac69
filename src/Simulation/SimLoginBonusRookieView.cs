/*
 * Builds and animates the rookie login-bonus panel. It works like the event panel, plus an
 * optional continuation-bonus cell. cmdCreate takes the rewards, the current login day and the
 * continuation data from args[0..2] and loads four prefabs asynchronously. After all loads finish
 * it instantiates the panel and one cell per slot, and places a hidden stamp on today's cell. When
 * the continuation reward has a nonzero item id, it adds a special cell at posBonusCell, with its
 * own hidden stamp when no days are left. cmdShow and cmdHide animate the open clip, and release_
 * serves cmdRelease and OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimLoginBonusRookieView : SimPanelView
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
            "Assets/Sim Assets/Interfaces/Prefabs/Login/SimLoginBonusRookie.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Login/SimLoginBonusStamp.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellLoginBonus.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab",
        };

        private SysResourceRequest[] requests_ = null;
        private SimUILoginBonusRookie base_ = null;
        private SimUILoginBonusStamp stamp_ = null;
        /// <summary>
        /// Exists only when a continuation reward is set and its days count is 0. It stays hidden
        /// until the window reveals it.
        /// </summary>
        private SimUILoginBonusStamp spStamp_ = null;
        private SimJsonLoginBonusRewardData[] rewards_ = null;
        private int dayLogin_ = 0;
        /// <summary>
        /// Supplies the special cell's reward and its remaining-days count.
        /// </summary>
        private SimJsonContinueLoginBonusData continuation_ = null;
        private List<SimUICellLoginBonus> cell_ = new List<SimUICellLoginBonus>();
        /// <summary>
        /// Null unless the continuation reward's itemId is nonzero. The window checks SpCell for
        /// null before labelling it.
        /// </summary>
        private SimUICellLoginBonus spCell_ = null;

        public SimUILoginBonusRookie Base { get { return base_; } }
        public List<SimUICellLoginBonus> Cell { get { return cell_; } }
        public SimUILoginBonusStamp Stamp { get { return stamp_; } }
        public SimUILoginBonusStamp SpStamp { get { return spStamp_; } }
        public SimUICellLoginBonus SpCell { get { return spCell_; } }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case Phase0:
                    rewards_ = (SimJsonLoginBonusRewardData[])args[0];
                    dayLogin_ = (int)args[1];
                    // Argument order is set by the window's WaitCommand call: rewards, then days,
                    // then continuation.
                    continuation_ = (SimJsonContinueLoginBonusData)args[2];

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
                        // Returns with phase unchanged until every request is done, so the panel
                        // is built on a later call.
                        if (!requests_[i].isDone)
                            return;
                    }
                    base_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Base].prefab).GetComponent<SimUILoginBonusRookie>();
                    // Builds min(rewards, slots) cells. With 10 rewards and 7 slots, 7 cells are
                    // built, and cell_[i] pairs with rewards_[i].
                    for (int i = 0, max = System.Math.Min(rewards_.Length, base_.posCell.Length); i < max; ++i)
                    {
                        var cell = requests_[(int)ResourceType.Cell].prefab.InstantiateAsChild(base_.posCell[i])
                            .GetComponent<SimUICellLoginBonus>();

                        cell.SetupIcon(rewards_[i].rewards[0].itemId, rewards_[i].rewards[0].num, rewards_[i].rewards[0].itemParameter);
                        cell_.Add(cell);
                        // If no reward day matches the login day, stamp_ stays null.
                        if (dayLogin_ == rewards_[i].day)
                        {
                            stamp_ = requests_[(int)ResourceType.Stamp].prefab.InstantiateAsChild(base_.posCell[i])
                            .GetComponent<SimUILoginBonusStamp>();
                            stamp_.gameObject.SetActive(false);
                        }
                    }
                    // An itemId of 0 means there is no continuation reward, so no special cell is
                    // built.
                    if (continuation_.reward.itemId != 0)
                    {
                        base_.numBonusDate = continuation_.days;
                        spCell_ = requests_[(int)ResourceType.Cell].prefab.InstantiateAsChild(base_.posBonusCell).GetComponent<SimUICellLoginBonus>();
                        spCell_.isGet = false;
                        spCell_.SetupIcon(continuation_.reward.itemId, continuation_.reward.num, continuation_.reward.itemParameter);

                        // A days value of 0 means the continuation reward is due now, so a stamp
                        // is prepared for it.
                        if (continuation_.days == 0)
                        {
                            spStamp_ = requests_[(int)ResourceType.Stamp].prefab.InstantiateAsChild(base_.posBonusCell)
                                .GetComponent<SimUILoginBonusStamp>();
                            spStamp_.gameObject.SetActive(false);
                        }

                        // Provisional label from days alone. The window replaces it with totalDays
                        // plus days: with 10 total and 3 left, the final label starts with "13".
                        spCell_.strDate = continuation_.days.ToString() + DRAROTEC.SysTextData.GetText("login_date");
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
                    // to base.cmdShow through SelfCommand, and the command finishes at once.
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
                    // As in cmdShow, but only a value of 8 plays the reverse animation here.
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
        /// Nulls each reference and clears the cell list, so a second call from OnDestroy after
        /// cmdRelease acts only on what remains.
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
