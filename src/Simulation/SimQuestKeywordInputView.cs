/*
 * Builds and animates the keyword entry dialog. cmdCreate loads one prefab whose path is built
 * from the enum member's name, instantiates it on this panel and calls Setup with the input type,
 * lock flag and keyword given to the constructor. cmdShow raises the panel and plays the window
 * animation forward, cmdHide plays it in reverse, and each waits for the animation to stop.
 * Windows reach the dialog's buttons and input text through the dialog property once cmdCreate has
 * finished.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// クエストキーワード入力 ビュー
    /// </summary>
    public class SimQuestKeywordInputView : SimPanelView
    {
        /// <summary>
        /// リソースタイプ
        /// </summary>
        private enum ResourceType
        {
            /// <summary>ダイアログ</summary>
            SimQuestKeywordInputDialog,
            /// <summary>最大数</summary>
            Num,
        }

        /// <summary>リソースリクエスト</summary>
        private SysResourceRequest[] requests_;
        /// <summary>キーワード入力ダイアログ</summary>
        private SimUIQuestKeywordInputDialog dialog_;

        /// <summary>入力タイプ</summary>
        private SimQuestKeywordInputType inputType_;
        /// <summary>リストにロックされているか</summary>
        private bool isLocked_;
        /// <summary>合言葉</summary>
        private int keyword_;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="inputType">入力タイプ</param>
        /// <param name="isLocked">ロックされているか</param>
        /// <param name="keyword">合言葉</param>
        public SimQuestKeywordInputView(SimQuestKeywordInputType inputType, bool isLocked, int keyword = 0)
        {
            inputType_ = inputType;
            isLocked_  = isLocked;
            keyword_   = keyword;
        }

        /// <summary>
        /// キーワード入力ダイアログ
        /// </summary>
        public SimUIQuestKeywordInputDialog dialog
        {
            get { return dialog_; }
        }

        /// <summary>
        /// 生成時の処理
        /// </summary>
        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    int length = (int)ResourceType.Num;
                    requests_ = new SysResourceRequest[length];
                    for (int i = 0; i < length; ++i)
                    {
                        // The path uses the ResourceType member's name, so each enum member must
                        // be spelled exactly like its prefab file.
                        requests_[i] = SysResourceLoader.Load("Assets/Sim Assets/Interfaces/Prefabs/Quest/" + ((ResourceType)i).ToString() + ".prefab");
                    }
                    phase++;
                    break;

                case 1:
                    // ロード完了待ち
                    int count = (int)ResourceType.Num;
                    for (int i = 0; i < count; ++i)
                    {
                        if (!requests_[i].isDone)
                        {
                            // Returning without Done keeps phase 1, so the load check repeats on
                            // the next pass.
                            return;
                        }
                    }
                    dialog_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.SimQuestKeywordInputDialog].prefab).GetComponent<SimUIQuestKeywordInputDialog>();
                    // Setup receives the constructor's values, and keyword is 0 when the caller
                    // omits it.
                    dialog_.Setup(inputType_, isLocked_, keyword_);

                    Done(null);
                    break;
            }
        }

        /// <summary>
        /// 表示コマンド
        /// </summary>
        public override void cmdShow()
        {
            switch (phase)
            {
                case 0:
                    ShowPanel();

                    // 表示位置変更
                    UIPanel panel = SysUIPanelManager.GetPanel(panelId).panel;
                    // Depth 100 orders this NGUI panel above panels with lower depth, and the z
                    // offset moves its transform as well.
                    panel.depth = 100;
                    panel.transform.SetLocalPositionZ(-1200);

                    dialog_.gameObject.SetActive(true);

                    dialog_.anime.PlayForward("common_window_01");
                    phase++;
                    break;

                case 1:
                    // Polls until the clip stops. Hiding plays the same clip in reverse and waits
                    // the same way.
                    if (dialog_.anime.IsAnimating("common_window_01"))
                    {
                        break;
                    }

                    Done(null);
                    break;
            }
        }

        /// <summary>
        /// 非表示コマンド
        /// </summary>
        public override void cmdHide()
        {
            switch (phase)
            {
                case 0:
                    dialog_.anime.PlayReverse("common_window_01");
                    phase++;
                    break;

                case 1:
                    if (dialog_.anime.IsAnimating("common_window_01"))
                    {
                        break;
                    }

                    Done(null);
                    break;
            }
        }

        /// <summary>解放コマンド</summary>
        public override void cmdRelease()
        {
            release_();
            Done(null);
        }

        /// <summary>
        /// 破棄時
        /// </summary>
        protected override void OnDestroy()
        {
            release_();
            base.OnDestroy();
        }

        /// <summary>
        /// 解放
        /// </summary>
        protected void release_()
        {
            // The null checks and resets let the second of cmdRelease and OnDestroy pass through
            // without freeing anything twice.
            if (dialog_ != null)
            {
                UnityEngine.Object.Destroy(dialog_.gameObject);
                dialog_ = null;
            }

            if (requests_ != null)
            {
                int count = (int)ResourceType.Num;
                for (int i = 0; i < count; ++i)
                {
                    requests_[i].UnloadAsset();
                }
                requests_ = null;
            }
        }
    }
}
