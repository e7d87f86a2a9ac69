/*
 * Builds and maintains the guild board's scrolling list of log cells. cmdCreate is re-entered
 * phase by phase: it loads seven prefabs asynchronously, creates the comment bar and scroll view,
 * and then queues cmdAddCell with the initial log. cmdAddCell and cmdRemoveCell grow and shrink
 * both the scroll view and cells_, which keeps cells in the order they were added. SetupStamp
 * rebuilds the stamp icon grid inside the comment bar. Update turns off cells that are outside the
 * clip region, and release_ frees the instances and prefab requests on release or destroy.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DRAROTEC;

namespace Simulation
{
    public class SimGuildBoardView : SimPanelView
    {

        #region Type

        /// <summary>
        /// Each value indexes both ResourceNames and requests_, and Num is the count, so the
        /// members must stay in the same order as ResourceNames.
        /// </summary>
        enum ResourceType
        {
            ScrollView,
            Comment,
            Information,
            BoardLeft,
            BoardRight,
            StampLeft,
            StampRight,

            Num,
        };

        #endregion


        #region Variable

        /// <summary>
        /// Holds one async load request per ResourceType. It is filled in phase 0 of cmdCreate and
        /// unloaded in release_.
        /// </summary>
        private SysResourceRequest[] requests_;

        private GameObject goScrollView_;
        private SimUIScrollView scrollView_;
        private SimUIBoardComment comment_;

        /// <summary>
        /// Holds the log passed as args[0] at creation. It is used only to seed the first
        /// cmdAddCell.
        /// </summary>
        private SimJsonGuildLogInfo logInfo_;

        /// <summary>
        /// Cells in the order they were added. The window's addCallback_ uses a cell's position
        /// here as its buttonNo, and cmdRemoveCell takes the same index.
        /// </summary>
        private List<SimUICellBoard> cells_ = new List<SimUICellBoard>();
        /// <summary>
        /// Starts empty, so the first SetupStamp call has no icons to destroy.
        /// </summary>
        private SimUIItemIcon[] stamps_ = new SimUIItemIcon[0];

        /// <summary>
        /// Prefab paths, indexed by ResourceType; their order must match the enum.
        /// </summary>
        private string[] ResourceNames =
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Guild/Board/SimBoardComment.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Guild/Board/SimBoardInfomation.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Guild/Board/SimBoardCommentLeft.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Guild/Board/SimBoardCommentRight.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Guild/Board/SimBoardStampLeft.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Guild/Board/SimBoardStampRight.prefab",
        };

        #endregion

        #region Property

        public SimUIBoardComment comment { get { return comment_; } }
        public List<SimUICellBoard> cells { get { return cells_; } }
        public SimUIItemIcon[] stamps { get { return stamps_; } }

        #endregion

        #region Funciton

        /// <summary>
        /// Shows the "all" button while the history set is displayed and the "history" button
        /// otherwise, so only one of the two toggles is visible at a time.
        /// </summary>
        public void SetStampHistory(bool isHistory)
        {
            comment.buttonAll.isDisplay = isHistory;
            comment.buttonHistory.isDisplay = !isHistory;
        }

        #endregion

        #region SimPanelView

        /// <summary>
        /// Phase 1 returns without advancing until every request has finished, so the caller
        /// re-enters this method until loading completes.
        /// </summary>
        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    // パラメータ
                    logInfo_ = (SimJsonGuildLogInfo)args[0];
                    // リソースのリクエスト
                    requests_ = new SysResourceRequest[(int)ResourceType.Num];
                    for (int i = 0; i < (int)ResourceType.Num; i++)
                        requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
                    ++phase;
                    break;

                case 1:
                    // リソースのロード待ち
                    for (int i = 0; i < (int)ResourceType.Num; i++)
                    {
                        // Returning here keeps phase at 1, so the next call checks the requests
                        // again.
                        if (!requests_[i].isDone)
                            return;
                    }
                    // プレハブのインスタンス作成、パラメータ初期化
                    comment_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Bottom, requests_[(int)ResourceType.Comment].prefab).GetComponent<SimUIBoardComment>();
                    goScrollView_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab);
                    scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();
                    scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.GuildBoard);
                    // Lets the list be dragged even when its content fits inside the view.
                    scrollView_.scrollView.disableDragIfFits = false;
                    scrollView_.cellPadding = 20;
                    // Passing false as the animation flag makes the initial list jump to scroll
                    // bar value 1 and skip the show animations.
                    SelfCommand(cmdAddCell, logInfo_, false);
                    ++phase;
                    break;

                case 2:
                    // 終了処理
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
        /// Each field is null-checked and then cleared, so this can run twice (from cmdRelease and
        /// again from OnDestroy) without destroying or unloading anything a second time.
        /// </summary>
        protected void release_()
        {
            if (goScrollView_ != null)
            {
                Destroy(goScrollView_);
                goScrollView_ = null;
            }

            // Setting cells_ to null makes Update return early from now on.
            cells_ = null;
            if (comment_ != null)
            {
                Destroy(comment_.gameObject);
                comment_ = null;
            }
            if (requests_ != null)
            {
                for (int i = 0; i < (int)ResourceType.Num; i++)
                    requests_[i].UnloadAsset();
                requests_ = null;
            }
        }

        /// <summary>
        /// Destroys the current icons, then creates one icon per id in a four-column grid. Index 5
        /// gives column 1 and row 1, so x = 150 - 220 = -70 and y = -146 + 246 = 100. Index 0 sits
        /// at (-220, 246). Each icon's button number is set to its stamp id, so a click handler
        /// receives the id itself.
        /// </summary>
        public void SetupStamp(int[] stampIds)
        {
            foreach (var item in stamps_) Destroy(item.gameObject);
            stamps_ = stampIds.Select((stampId, index) =>
            {
                const float pitch = 150f;
                const float offsetX = 220f;
                const float offsetY = 246f;
                float x = (index % 4) * pitch - offsetX;
                float y = (index / 4) * -146 + offsetY;
                var instances = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIItemIcon.prefab");
                var stampIcon = instances.InstantiateAsChild(comment_.scrollView.scrollView.transform).GetComponent<SimUIItemIcon>();
                stampIcon.transform.SetLocalPosition(x, y);
                stampIcon.transform.SetLocalScale(1.4f, 1.4f);
                stampIcon.Setup(stampId);
                stampIcon.button.buttonNo = stampId;
                return stampIcon;
            }).ToArray();
            // Sets the stamp scroll bar to 0 and refreshes it, so each newly built set starts from
            // the same position.
            comment_.scrollView.scrollView.verticalScrollBar.value = 0f;
            comment_.scrollView.scrollView.UpdateScrollbars();
        }

        /// <summary>
        /// args[0] is the log and args[1] is an optional animation flag that defaults to true.
        /// Entries are added in reverse array order. Category 1 makes a comment cell and 10 makes a
        /// stamp cell; anything else makes an information cell. The player's own entries use the
        /// right-side prefab with delete enabled. Other players' entries use the left-side prefab,
        /// and delete is enabled only when myPosition is 1 or 2.
        /// </summary>
        public void cmdAddCell()
        {
            var jsonClassData = (SimJsonGuildLogInfo)args[0];
            bool animation = (args.Length >= 2) ? (bool)args[1] : true;

            // データがなければ終了
            if (jsonClassData.log.Length == 0)
            {
                foreach (SimUICellBoard cell in cells_)
                    cell.UpdateTime();

                Done();
                return;
            }

            // Saves the scroll bar value and the content size before cells are added, so the
            // position can be rescaled once the content grows.
            float verticalScrollBarValue = scrollView_.scrollView.verticalScrollBar.value;
            float pitch = scrollView_.cellTotalSize;
            for (int i = jsonClassData.log.Length - 1; i >= 0; i--)
            {
                switch (jsonClassData.log[i].category)
                {
                    case 1:
                        {
                            // コメント
                            bool myComment = jsonClassData.log[i].userId == SimParamManager.jsonPlayerData.userId;
                            // Enables deletion of other players' comments only for guild positions
                            // 1 and 2.
                            bool isLeaderComment = (SimParamManager.jsonGuildHome.myPosition == 1) || (SimParamManager.jsonGuildHome.myPosition == 2);

                            SimUICellBoardComment simUICellBoardComment;
                            if (myComment)
                            {
                                // 自分のコメント
                                simUICellBoardComment = requests_[(int)ResourceType.BoardRight].prefab.InstantiateAsChild(scrollView_.transform).GetComponent<SimUICellBoardComment>();
                                simUICellBoardComment.Setup(jsonClassData.log[i], true);
                            }
                            else
                            {
                                // 他のユーザーのコメント
                                simUICellBoardComment = requests_[(int)ResourceType.BoardLeft].prefab.InstantiateAsChild(scrollView_.transform).GetComponent<SimUICellBoardComment>();
                                simUICellBoardComment.Setup(jsonClassData.log[i], isLeaderComment);
                            }

                            scrollView_.AddCell(simUICellBoardComment);
                            cells_.Add(simUICellBoardComment);
                            break;
                        }
                    case 10:
                        {
                            // スタンプ
                            bool mystamp = jsonClassData.log[i].userId == SimParamManager.jsonPlayerData.userId;
                            // Same position rule as for comments: only positions 1 and 2 may
                            // delete other players' stamps.
                            bool isLeaderstamp = (SimParamManager.jsonGuildHome.myPosition == 1) || (SimParamManager.jsonGuildHome.myPosition == 2);

                            SimUICellBoardStamp simUICellBoardStamp;
                            if (mystamp)
                            {
                                // 自分のスタンプ
                                simUICellBoardStamp = requests_[(int)ResourceType.StampRight].prefab.InstantiateAsChild(scrollView_.transform).GetComponent<SimUICellBoardStamp>();
                                simUICellBoardStamp.Setup(jsonClassData.log[i], true);
                            }
                            else
                            {
                                // 他のユーザーのスタンプ
                                simUICellBoardStamp = requests_[(int)ResourceType.StampLeft].prefab.InstantiateAsChild(scrollView_.transform).GetComponent<SimUICellBoardStamp>();
                                simUICellBoardStamp.Setup(jsonClassData.log[i], isLeaderstamp);
                            }
                            scrollView_.AddCell(simUICellBoardStamp);
                            cells_.Add(simUICellBoardStamp);
                            break;
                        }
                    // Any category other than 1 and 10 is shown as plain information text.
                    default:
                        {
                            // インフォメーション
                            SimUICellBoardInformation simUICellBoardInformation = requests_[(int)ResourceType.Information].prefab.InstantiateAsChild(scrollView_.transform).GetComponent<SimUICellBoardInformation>();
                            simUICellBoardInformation.Setup(jsonClassData.log[i]);
                            scrollView_.AddCell(simUICellBoardInformation);
                            cells_.Add(simUICellBoardInformation);
                            break;
                        }
                }

            }

            foreach (SimUICellBoard cell in cells_)
                cell.UpdateTime();

            // Resets the layout after the additions, then rescales the saved scroll value by old
            // size over new size. For example, an old size of 1000, a value of 0.5 and a new size
            // of 2000 give 0.25.
            scrollView_.ResetPosition(false);
            scrollView_.SetupDummyWidget();
            scrollView_.scrollView.verticalScrollBar.value = pitch / scrollView_.cellTotalSize * verticalScrollBarValue;

            if (animation)
            {
                // Each log entry adds exactly one cell, so the last log.Length entries of cells_
                // are the ones just added, and only those play their show animation.
                int startIndex = jsonClassData.log.Length;
                for (int i = 0; i < startIndex; i++)
                {
                    cells_[cells_.Count - 1 - i].animeShow.Play();
                }
                // Tweens the scroll bar from its rescaled value to 1 over 0.1 seconds.
                TweenScrollBar.Begin(scrollView_.scrollView.verticalScrollBar.gameObject, 0.1f, scrollView_.scrollView.verticalScrollBar.value, 1f);
            }
            else
            {
                // Without animation, the scroll bar jumps straight to 1.
                scrollView_.scrollView.verticalScrollBar.value = 1;
            }

            Done();
            return;
        }

        /// <summary>
        /// args[0] is an index into cells_. Later cells shift down by one, so button numbers
        /// assigned earlier are off until the window re-adds its callbacks, which reassigns them
        /// from current positions.
        /// </summary>
        public void cmdRemoveCell()
        {
            var index = (int)args[0];

            scrollView_.RemoveCell(cells_[index]);
            cells_.RemoveAt(index);

            foreach (SimUICellBoard cell in cells_)
                cell.UpdateTime();

            scrollView_.ResetPosition(false);
            scrollView_.SetupDummyWidget();
            Done();
        }

        /// <summary>
        /// Activates only the cells that overlap the clip region, with one cell height of margin.
        /// Take a clip y of 0, a height w of 800 and a panel y of 400: this gives clipTop 0 and
        /// clipBottom 800. A cell at local y -900 with height 120 has top 900; 1020 &gt;= 0 and 780
        /// &lt;= 800, so it stays active.
        /// </summary>
        public override void Update()
        {

            // The scroll view is still null before cmdCreate reaches phase 1, and cells_ is null
            // after release_, so both cases skip the culling.
            if (scrollView_ == null)
                return;
            if (cells_ == null)
                return;

            var panel = scrollView_.panel;
            Vector4 clip = panel.baseClipRegion;
            float clipTop = clip.y - clip.w * 0.5f + panel.transform.localPosition.y;
            float clipBottom = clip.y + clip.w * 0.5f + panel.transform.localPosition.y;

            foreach (SimUICellBoard cell in cells_)
            {
                float celllocalposTop = -cell.transform.localPosition.y;


                bool active = (celllocalposTop + cell.height >= clipTop && celllocalposTop - cell.height <= clipBottom);

                // SetActive is called only when the state actually changes.
                if (cell.gameObject.activeSelf != active)
                {

                    cell.gameObject.SetActive(active);
                }
            }
        }
        #endregion
    }
}
