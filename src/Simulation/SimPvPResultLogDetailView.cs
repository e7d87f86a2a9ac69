/*
 * Loads three UI prefabs asynchronously, builds a PvP record detail panel from the record assigned
 * through jsonPvPRecord, and fills its scroll view with one cell per wave. cmdCreate is a phase
 * machine that is called repeatedly. It starts the loads, polls them until all finish,
 * instantiates and sets up the detail panel, and then builds the cells through cmdScrollView.
 * jsonPvPRecord must be set before the panel setup runs. release_ frees the assets, the panel and
 * the cell list, and both cmdRelease and OnDestroy call it.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimPvPResultLogDetailView : SimPanelView
    {
        /// <summary>
        /// Record shown by this view. cmdCreate phase 1 reads its detail and cmdScrollView reads
        /// its wave list, so it must be assigned before creation gets that far.
        /// </summary>
        SimJsonPvPRecordDetail jsonPvPRecord_ = null;

        /// <summary>
        /// One request per ResourceType entry, indexed by the enum value; release_ nulls it after
        /// unloading the assets.
        /// </summary>
        SysResourceRequest[] requests_ = null;
        SimUIPvPResultDetail resultDetail_ = null;

        // スクロールビューにセルを登録する際に使用
        List<SimUIPvPResultDetailCell> cellList_ = new List<SimUIPvPResultDetailCell>();

        /// <summary>
        /// Passed unchanged to the detail panel's Setup; the constructor defaults it to true.
        /// </summary>
        bool isAttack_ = true;

        /// <summary>
        /// Paths are indexed by ResourceType, so their order here must match the enum order.
        /// </summary>
        string[] ResourceNames = new string[]
        {
	        "Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",	// スクロールビュー
            "Assets/Sim Assets/Interfaces/Prefabs/Pvp/RecordLog/SimPVPResultDetail.prefab",	// 詳細
            "Assets/Sim Assets/Interfaces/Prefabs/Pvp/RecordLog/SimPVPResultDetailCell.prefab",	// スクロールビューに配置されるセル
        };

        enum ResourceType
        {
            ScrollView,
            SimPVPResultDetail,
            SimPVPResultDetailCell,

            /// <summary>
            /// Count of entries, used both as the size of requests_ and as the loop bound over
            /// ResourceNames.
            /// </summary>
            Num
        }

        public SimPvPResultLogDetailView(bool isAttack = true)
        {
            isAttack_ = isAttack;
        }

        // 詳細
        public SimUIPvPResultDetail resultDetail { get { return resultDetail_; } }
        public List<SimUIPvPResultDetailCell> cellList { get { return cellList_; } }

        /// <summary>
        /// プロパティ 詳細
        /// </summary>
        public SimJsonPvPRecordDetail jsonPvPRecord
        {
            get
            {
                return jsonPvPRecord_;
            }
            set
            {
                jsonPvPRecord_ = value;
            }
        }

        //----------------------------------------------------------------------------
        // コマンド系処理
        //----------------------------------------------------------------------------

        //----------------------------------------------------------------------
        /*!
		@brief	作成
		*/
        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    // リソースロード開始
                    requests_ = new SysResourceRequest[(int)ResourceType.Num];
                    for (int i = 0; i < (int)ResourceType.Num; ++i)
                    {
                        requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
                    }
                    phase++;
                    break;

                case 1:
                    // リソースロード終了待ち
                    for (int i = 0; i < (int)ResourceType.Num; i++)
                    {
                        // Any unfinished request returns early and leaves phase at 1, so the whole
                        // check runs again on the next call.
                        if (!requests_[i].isDone)
                        {
                            return;
                        }
                    }

                    // インスタンス化処理 
                    resultDetail_ = SysUIPanelManager.Instantiate2d(
                        panelId,
                        SysUIAnchorType.CenterScale,
                        requests_[(int)ResourceType.SimPVPResultDetail].prefab).GetComponent<SimUIPvPResultDetail>();

                    // Reads the record's detail, so jsonPvPRecord has to be non-null by this
                    // point.
                    resultDetail_.Setup(jsonPvPRecord_.detail, isAttack_);

                    phase++;
                    break;

                case 2:
                    // The cell prefab loaded in phases 0 and 1 is what cmdScrollView instantiates
                    // for each wave.
                    cmdScrollView();
                    phase++;
                    break;

                case 3:
                    Done();
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the cells from scratch, so calling it again refreshes the list. Cells are
        /// numbered from 1 in wave order, so the third wave gets number 3. An empty wave list
        /// leaves the scroll view with no cells.
        /// </summary>
        public void cmdScrollView()
        {
            // 前回登録しているセルを消す
            resultDetail_.scrollView.ClearCells(true);
            cellList_.Clear();
            int i = 0;

            // セル情報生成登録
            foreach (SimJsonPvPRecordWaveData wave in jsonPvPRecord_.wave)
            {
                cellList_.Add(SysGameObjectExtension.InstantiateAsChild(requests_[(int)ResourceType.SimPVPResultDetailCell].prefab,
                    resultDetail_.scrollView.scrollView.transform).GetComponent<SimUIPvPResultDetailCell>());
                cellList_[i].Setup(wave, i + 1);

                // The scroll view registers the cell's SimUICell component, not the detail cell
                // script itself.
                SimUICell outSimUICell = cellList_[i].GetComponent<SimUICell>();
                resultDetail_.scrollView.AddCell(outSimUICell);
                i++;
            }

            // Position and anchor are reset only after every cell has been added.
            resultDetail_.scrollView.ResetPosition();
            resultDetail_.scrollView.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.Normal);
        }

        /**
        @brief  削除
        */
        public override void cmdRelease()
        {
            release_();

            Done();
        }

        /**
        @brief	コンポーネントが破棄される際に呼び出される(キャッシュ用リソース等の解放処理)
        */
        protected override void OnDestroy()
        {
            release_();

            base.OnDestroy();	// SimViewBaseのOnDestroyを呼び出す
        }

        /// <summary>
        /// Each block nulls its field after freeing it, so a second call, such as OnDestroy after
        /// cmdRelease, skips the work already done.
        /// </summary>
        protected void release_()
        {
            // リソース解放
            if (requests_ != null)
            {
                for (int i = 0; i < (int)ResourceType.Num; i++)
                {
                    requests_[i].UnloadAsset();
                }
                requests_ = null;
            }

            if (resultDetail_ != null)
            {
                GameObject.Destroy(resultDetail_.gameObject);
                resultDetail_ = null;
            }

            if (cellList_ != null)
            {
                cellList_.Clear();
                cellList_ = null;
            }
        }
    }
}
