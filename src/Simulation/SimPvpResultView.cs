/*
 * Loads the PvP result panel prefab and a result background prefab asynchronously, instantiates
 * both on the main UI panel, and exposes the panel, the background's texture loader and an icon
 * list for the result window to fill. cmdCreate is a phase machine. Phase 0 starts the loads,
 * phase 1 polls until every request is done, and phase 2 instantiates both objects and finishes.
 * release_ destroys both instantiated objects, and both cmdRelease and OnDestroy call it.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimPvpResultView : SimPanelView
    {

        SysResourceRequest[] requests_ = null;
        SimUIPvpResult pvpResult_ = null;
        GameObject goBgResult_ = null;
        /// <summary>
        /// Taken from the background object, so it stays null until cmdCreate reaches phase 2.
        /// </summary>
        SimUITextureLoader texLoader_ = null;


        List<SimUICommonIcon> monsterIcon_ = new List<SimUICommonIcon>();

        /// <summary>
        /// Indexed by ResourceType, so the order here must match the enum.
        /// </summary>
        string[] ResourceNames = new string[]
        {
	        "Assets/Sim Assets/Interfaces/Prefabs/Pvp/SimPVPResult.prefab",	// Ui Result
	        "Assets/Sim Assets/Interfaces/Prefabs/Result/SimBgResult.prefab",	// Ui BG

        };

        enum ResourceType
        {
            PvpResult,
            BgResult,

            Num
        }

        // プロパティ
        public SimUIPvpResult pvpResult { get { return pvpResult_; } }
        public SimUITextureLoader texLoader { get { return texLoader_; } }
        public List<SimUICommonIcon> monsterIcon { get { return monsterIcon_; } }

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
                        // Returns while any request is pending; phase stays at 1 and the check
                        // repeats on the next call.
                        if (!requests_[i].isDone)
                        {
                            return;
                        }
                    }
                    phase++;
                    break;
                case 2:
                    // パネルインスタンス化
                    pvpResult_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.PvpResult].prefab).GetComponent<SimUIPvpResult>();
                    goBgResult_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Center, requests_[(int)ResourceType.BgResult].prefab);
                    texLoader_ = goBgResult_.GetComponent<SimUITextureLoader>();
                    Done();
                    break;
            }
        }

        protected override void OnDestroy()
        {
            release_();
            base.OnDestroy();
        }

        //----------------------------------------------------------------------
        /*!
		@brief	削除
		*/
        public override void cmdRelease()
        {
            release_();
            Done();
        }

        //------------------------------------------------------------
        // その他メソッド
        //------------------------------------------------------------

        //----------------------------------------------------------------------
        /*!
		@brief	解放
		*/
        protected void release_()
        {
            // The null checks and field resets let this run from both cmdRelease and OnDestroy
            // without destroying an object twice.
            if (pvpResult_ != null)
            {
                GameObject.Destroy(pvpResult_.gameObject);
                pvpResult_ = null;
            }

            if (goBgResult_ != null)
            {
                GameObject.Destroy(goBgResult_);
                goBgResult_ = null;
            }
            // Only empties the list and does not null it, so the monsterIcon property stays
            // usable.
            monsterIcon_.Clear();
        }
    }
}
