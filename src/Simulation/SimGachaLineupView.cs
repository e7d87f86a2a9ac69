/*
 * Builds a scrolling lineup of the gacha's prizes in phases driven by repeated cmdCreate calls. It
 * loads four prefabs, waits until every load is done, then adds one cell per entry in the gacha
 * data's feature list, and finally one probability cell. The created cell components are kept in
 * lineups, items and the probability cell so callers can reach them, including the single and
 * multi buttons. Callers should read those buttons only after creation has passed the build phase.
 * release_ destroys the created objects and unloads the prefabs, and it runs from both cmdRelease
 * and OnDestroy.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation {
    /// <summary>
    /// ガチャの排出アイテムリスト
    /// </summary>
    public class SimGachaLineupView : SimPanelView
    {
        /// <summary>
        /// Each entry is an index into ResourceNames and requests_, and Num sizes both arrays, so
        /// entries must stay in the same order as the prefab paths.
        /// </summary>
        private enum ResourceType
        {
            ScrollView,           // スクロールビュー
            GachaSoubiList_new,   // 装備リストUI共通部品:最新3種ガチャ
            GachaSoubiListProbability,   // 装備リストUI共通部品:確率
            GachaItemList,        // アイテムリストUI共通部品
            Num,
        }
        private string[] ResourceNames = new string[ (int)ResourceType.Num ]{
              // スクロールビュー
              "Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab"
              // 装備リストUI共通部品:最新3種ガチャ
            , "Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaSoubiList_new.prefab"
              // 装備リストUI共通部品:確率
            , "Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaSoubiListProbability.prefab"
              // アイテムリストUI共通部品
            , "Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaItemList.prefab"
        };

        // ロードしたリソース
        private SysResourceRequest[] requests_ = null;
        // スクロールビュー
        private GameObject goScrollView_ = null;
        /// <summary>
        /// Component on goScrollView_; every list cell is added to it with AddCell, and cells
        /// appear in the order they are added.
        /// </summary>
        private SimUIScrollView scrollView_;
        // リストアイテムの表示に使うデータ
        private SimJsonGachaData gachaData_;

        /// <summary>
        /// Filled in phase 1 with one component per feature whose cell value is not 3, in feature
        /// order.
        /// </summary>
        private System.Collections.Generic.List<SimUIGachaSoubiList> lineups_ = new System.Collections.Generic.List<SimUIGachaSoubiList>();
        public System.Collections.Generic.List<SimUIGachaSoubiList> lineups { get { return lineups_; } }

        /// <summary>
        /// Filled in phase 1 with one component per feature whose cell value is 3, in feature
        /// order.
        /// </summary>
        private System.Collections.Generic.List<SimUIGachaItemList> items_ = new System.Collections.Generic.List<SimUIGachaItemList>();
        public System.Collections.Generic.List<SimUIGachaItemList> items { get { return items_; } }

        SimUIGachaLineupProbability probability_;

        /// <summary>
        /// Both buttons come from the probability cell, so probability_ must already exist when
        /// these are read, which is only after cmdCreate has finished phase 1.
        /// </summary>
        public SimUIButton buttonSingle { get { return probability_.buttonSingle; } }
        public SimUIButton buttonMulti { get { return probability_.buttonMulti; } }

        public SimGachaLineupView(SimJsonGachaData gachaData)
        {
            gachaData_ = gachaData;
        }

        /// <summary>
        /// Phase 0 starts every load, phase 1 builds the cells once every load is done, and phase 2
        /// resets the scroll position and reports completion with Done.
        /// </summary>
        public override void cmdCreate()
        {
            switch( phase ) {
                case 0:
                    // ロード
                    requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
                    for( int i = 0; i < (int)ResourceType.Num; ++i ) {
                        requests_[i] = SysResourceLoader.Load(ResourceNames[i]);
                    }
                    phase++;
                    break;

                case 1:
                    // すべてロードされるのを待つ
                    for( int i = 0; i < (int)ResourceType.Num; ++i ) {
                        // Returning without incrementing phase keeps the command in phase 1, so
                        // the check runs again on the next call until all four loads are done.
                        if( requests_[i].isDone == false ) {
                            return;
                        }
                    }
                    // ロード完了
                    // スクロールビュー
                    goScrollView_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab );
                    scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();
                    // The cell spacing is set before any cell is added.
                    scrollView_.cellPadding = 10.0f;
                    scrollView_.SetAnchor( SysUIPanelManager.GetPanel( panelId ).transform, SimUIScrollView.AnchorType.Normal );

                    SimUICell cell;
                    // Only list cells advance this counter. For example, features with cell values
                    // 1, 3 and 2 give lineup indexes 0 and 1, and the item-list cell in between
                    // takes no index.
                    int lineupIndex_ = 0;
                    foreach( var feature in gachaData_.feature ) {
                        // A cell value of 3 selects the item-list prefab. Any other value selects
                        // the newest-three equipment list.
                        if ( feature.cell == 3 ) {
                            // ひとまとめ以上のアイテムリスト
                            cell = requests_[(int)ResourceType.GachaItemList].prefab.InstantiateAsChild( goScrollView_.transform ).GetComponent<SimUICell>();
                            scrollView_.AddCell( cell );
                            var Item = cell.GetComponent<SimUIGachaItemList>();
                            Item.Setup( feature );
                            items_.Add( Item );
                        } else {
                            // 新最新3種のアイテムリスト
                            cell = requests_[(int)ResourceType.GachaSoubiList_new].prefab.InstantiateAsChild( goScrollView_.transform ).GetComponent<SimUICell>();
                            scrollView_.AddCell( cell );
                            var Lineup = cell.GetComponent<SimUIGachaSoubiList>();
                            Lineup.SetupGachaFeature( feature, lineupIndex_ );
                            lineups_.Add( Lineup );
                            lineupIndex_++;
                        }
                    }

                    // The probability cell is added after the loop, so it always sits below every
                    // feature cell.
                    cell = requests_[(int)ResourceType.GachaSoubiListProbability].prefab.InstantiateAsChild( goScrollView_.transform ).GetComponent<SimUICell>();
                    scrollView_.AddCell( cell );
                    probability_ = cell.GetComponent<SimUIGachaLineupProbability>();
                    probability_.Setup( gachaData_ );

                    phase++;
                    break;

                case 2:
                    // The scroll position is reset one phase after the cells are added, once the
                    // view holds its full content.
                    scrollView_.ResetPosition();
                    Done( null );
                    break;
            }
        }

        public override void cmdRelease()
        {
            release_();
            Done( null );
        }

        protected override void OnDestroy() {
            release_();
            base.OnDestroy();
        }

        /// <summary>
        /// Each step checks for null and then clears its field, so a second call, for example
        /// OnDestroy after cmdRelease, does nothing.
        /// </summary>
        protected void release_() {

            if( goScrollView_ != null ) {
                GameObject.Destroy( goScrollView_ );
                goScrollView_ = null;
            }
            if( probability_ != null ) {
                GameObject.Destroy( probability_.gameObject );
                probability_ = null;
            }

            // Each prefab request is unloaded after the objects made from it have been destroyed.
            if( requests_ != null ) {
                for( int i = 0; i < (int)ResourceType.Num; ++i ) {
                    requests_[i].UnloadAsset();
                }
                requests_ = null;
            }
        }
    }
} // namespace
