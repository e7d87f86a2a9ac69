/*
 * Confirmation panel for swapping one gear or orb for another. The constructor stores the left and
 * right gear and the window type. cmdCreate is polled through phases: it loads both window prefabs
 * asynchronously, then instantiates and sets up the one that matches the type. The instance and
 * both gear records are exposed read-only so that callers such as SimEquipGearChangeWindow can
 * wire up its buttons once creation finishes. release_ destroys the instance and can run from both
 * cmdRelease and OnDestroy.
 */
using UnityEngine;
using DRAROTEC;
namespace Simulation
{
    /// <summary>
    /// ギア変更確認シーン.
    /// </summary>
    public class SimEquipGearChangeView : SimPanelView
    {
        /// <summary>
        /// Each value is also the index into ResourceNames and requests_, and Num sizes both loops,
        /// so a new entry must be added here and in ResourceNames at the same position.
        /// </summary>
        private enum ResourceType
        {
            EquipGearChange,        //!< ギア変更確認.
            EquipOrbChange,         //!< オーブ変更確認.
            Num,                                                /// 取得するリソースの数
        }
        
        private string[] ResourceNames = 
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/SimEquipGearChangeWindow.prefab",               //!< ギア変更確認.
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/Orb/SimEquipOrbChangeWindow.prefab",            //!< オーブ変更確認.
        };    
        
        /// <summary>
        /// Filled in phase 0 of cmdCreate and polled in phase 1, with one slot per ResourceType
        /// value.
        /// </summary>
        private SysResourceRequest[] requests_;                 //!< リクエスト.
        private SimUIEquipGearChangeWindow gearEquipChange_;    //!< ギア交換ウインドウ.
        private SimJsonGearData leftGearData_;
        private SimJsonGearData rightGearData_;
        private EquipChangeWindowType windowType_;              //!< 装備変更確認ウィンドウの種類.

        public SimJsonGearData leftGearData { get { return leftGearData_; } }
        public SimJsonGearData rightGearData { get { return rightGearData_; } }
        /// <summary>
        /// Null until cmdCreate phase 1 has instantiated the window, and null again after release_.
        /// </summary>
        public SimUIEquipGearChangeWindow gearEquipChange { get { return gearEquipChange_; } }

        //===============================================================
        /**
         * @brief コマンド生成.
         */
        //---------------------------------------------------------------    
        public override void cmdCreate()
        {
            switch(phase)
            {
            case 0:
                // リソース取得.
                requests_ = new SysResourceRequest[(int)ResourceType.Num];
                for(int i=0; i<(int)ResourceType.Num; i++)
                {
                    requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
                }
                phase++;
                break;
                
            case 1:
                // ロード待ち
                for(int i=0; i<(int)ResourceType.Num; i++)
                {
                    // Returning keeps phase at 1, so the next poll checks every request again;
                    // instantiation is reached only once all of them are done.
                    if (!requests_[i].isDone) return;
                }
                
                // 画面を生成.
                if (windowType_ == EquipChangeWindowType.Gear)
                {
                    // ギア装備確認.
                    gearEquipChange_ = SysUIPanelManager.Instantiate2d(
                        panelId, SysUIAnchorType.CenterScale, requests_[0].prefab)
                        .GetComponent<SimUIEquipGearChangeWindow>();
                    gearEquipChange_.Setup(leftGearData_, rightGearData_);
                }
                else
                {
                    // オーブ装備確認.
                    gearEquipChange_ = SysUIPanelManager.Instantiate2d(
                        panelId, SysUIAnchorType.CenterScale, requests_[1].prefab)
                            .GetComponent<SimUIEquipGearChangeWindow>();
                    gearEquipChange_.SetupOrb(leftGearData_, rightGearData_);
                }   
                
                // コマンド完了.
                Done();
                break;
            }
        }
        
        //===============================================================
        /**
         * @brief コマンド解放.
         */
        //---------------------------------------------------------------    
        public override void cmdRelease()
        {
            release_();
            Done();
        }
        
        //===============================================================
        /**
         * @brief dispose処理.
         */
        //---------------------------------------------------------------    
        protected override void OnDestroy()
        {
            release_();
            base.OnDestroy();
        }
        
        //===============================================================
        /**
         * @brief 画面の解放を行う関数.
         */
        //---------------------------------------------------------------    
        protected void release_()
        {        
            // 画面を削除.
            if (gearEquipChange_ != null)
            {
                Object.Destroy(gearEquipChange_.gameObject);
                // Clearing the field makes a second call a no-op, which matters because cmdRelease
                // and OnDestroy both call release_.
                gearEquipChange_ = null;
            }
        }
        
        private void setupTabs_()
        {
            
        }
        
        /// <summary>
        /// Only stores its arguments; cmdCreate builds the window later and passes these gear
        /// records to Setup or SetupOrb.
        /// </summary>
        public SimEquipGearChangeView(SimJsonGearData leftGear, SimJsonGearData rightGear,
            EquipChangeWindowType windowType = EquipChangeWindowType.Gear)
        { 
            leftGearData_ = leftGear;
            rightGearData_ = rightGear;
            windowType_ = windowType;
        }
    }
}
