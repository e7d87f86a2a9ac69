/*
 * Builds the first page of guild scouting. It loads a scroll view prefab and a text cell prefab
 * asynchronously, instantiates the scroll view and adds three cells labelled by text keys derived
 * from SimGuildScoutTopCellType names. The cells are exposed so that a caller can attach handlers
 * and look one up by type. Anchoring and the position reset come in separate phases after the
 * cells are added. Release destroys the scroll view object and unloads both resource requests.
 */
using UnityEngine;
using DRAROTEC;
using System.Collections.Generic;

namespace Simulation
{
    /// <summary>
    /// ギルドスカウト一番最初のページ
    /// </summary>
    public class SimGuildScoutTopView : SimPanelView
    {
        #region Enum

        /// <summary>
        /// Num sizes requests_; ResourceNames must follow this member order.
        /// </summary>
        private enum ResourceType
        {
            ScrollView,
            Cell,

            Num
        }

        #endregion Enum

        #region Fields

        private string[] ResourceNames = new string[]{
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab"		,
			"Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellText.prefab"			,
		};

        private SysResourceRequest[] requests_;

        private GameObject goScrollView_;
        private SimUIScrollView scrollView_;
        /// <summary>
        /// Filled in creation order, so the list index equals both the cell's buttonNo and the enum
        /// value it was built for.
        /// </summary>
        private List<SimUICellText> cells_ = new List<SimUICellText>();

        #endregion Fields

        #region Properties

        public List<SimUICellText> cells
        {
            get
            {
                return cells_;
            }
        }

        #endregion Properties

        #region SimPanelView Method

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:

                    requests_ = new SysResourceRequest[(int)ResourceType.Num];
                    for (int i = 0; i < (int)ResourceType.Num; ++i)
                    {
                        requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
                    }
                    phase++;
                    break;

                case 1:

                    // Waits, frame by frame, until both prefabs have loaded.
                    for (int req = 0; req < (int)ResourceType.Num; ++req)
                    {
                        if (!requests_[req].isDone)
                        {
                            return;
                        }
                    }

                    goScrollView_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab);
                    scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();
                    scrollView_.autoCentering = true;
                    // Cell i is built for enum value i; a member named Friend gives the text key
                    // guild_scout_title_friend through ToString().ToLower().
                    for (int cellIndex = 0; cellIndex < 3; ++cellIndex)
                    {
                        SimUICellText cell = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.Cell].prefab).GetComponent<SimUICellText>();
                        cell.labelText.text = SysTextData.GetText("guild_scout_title_" + ((SimGuildScoutTopCellType)cellIndex).ToString().ToLower());
                        // The button number is the enum value, so a press handler can tell which
                        // type was chosen.
                        cell.button.buttonNo = cellIndex;
                        scrollView_.AddCell(cell);
                        cells_.Add(cell);
                    }

                    phase++;
                    break;

                case 2:

                    // Anchoring happens in its own phase, after all cells have been added in the
                    // previous one.
                    scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.Normal);

                    phase++;
                    break;

                case 3:

                    scrollView_.ResetPosition(true);
                    Done();
                    break;
            }
        }

        /// <summary>
        /// 後始末.
        /// </summary>
        public override void cmdRelease()
        {
            release_();
            Done();
        }

        /// <summary>
        /// リソースリクエストを破棄します。
        /// </summary>
        protected override void OnDestroy()
        {
            release_();

            base.OnDestroy();
        }

        protected void release_()
        {
            if (goScrollView_ != null)
            {
                Object.Destroy(goScrollView_);
                goScrollView_ = null;
            }
            // requests_ is null before cmdCreate runs and after a first release, so the loop is
            // skipped in those cases.
            if (requests_ != null)
            {
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    // Unloads after the scroll view instance has been destroyed above.
                    requests_[i].UnloadAsset();
                }
                requests_ = null;
            }
        }
        #endregion SimPanelView Method

        #region Public Method
        /// <summary>
		/// セルを取得.
		/// </summary>
		/// <returns>The cell.</returns>
		/// <param name="type">Type.</param>
		public SimUICellText GetCell(SimGuildScoutTopCellType type)
        {
            // Relies on cells_ order matching enum values; a value with no cell throws from the
            // List indexer.
            return cells[(int)type];
        }

        #endregion Public Method
    }
}
