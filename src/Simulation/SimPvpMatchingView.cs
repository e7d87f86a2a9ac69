/*
 * Builds the PvP matching screen. It loads a search panel and a sub-menu button asynchronously,
 * places them in this view's panel and sets up the search panel with the battle-hunter data passed
 * in. Release unloads the loaded assets and destroys the created objects; it runs both on
 * cmdRelease and on destroy.
 */
namespace Simulation
{
    using UnityEngine;
    using DRAROTEC;

    /// <summary>
    /// PvPマッチングのビュー
    /// </summary>
    public class SimPvpMatchingView : SimPanelView
    {
        /// <summary>
        /// Indexes both requests_ and ResourceNames, so entry order must match; Num is the resource
        /// count, here 2.
        /// </summary>
        private enum ResourceType
        {
            Search,
            MenuSub,
            Num,
        }

        private SysResourceRequest[] requests_;

        private GameObject goSearch_;
        private SimUIPvpSearch pvpSearch_;

        private SimJsonPvPData jsonPvpData_;
        private SimJsonPvPBattleHunter jsonPvpBattleHunter_;

        private SimUIButton buttonMenuSub_;

        private string[] ResourceNames = new[]
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Pvp/SimPVPSearch.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Pvp/Formation/SimMenuSubFormation.prefab",
        };

        public SimUIPvpSearch pvpSearch
        {
            get { return  pvpSearch_; }
        }

        public SimUIButton buttonMenuSub
        {
            get { return buttonMenuSub_;  }
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    // args[0] and args[1] must be of exactly these types, or the casts throw.
                    jsonPvpData_ = (SimJsonPvPData)args[0];
                    jsonPvpBattleHunter_ = (SimJsonPvPBattleHunter)args[1];
                    requests_ = new SysResourceRequest[(int)ResourceType.Num];
                    for (var i = 0; i < (int)ResourceType.Num; ++i)
                    {
                        requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
                    }
                    ++phase;
                    break;

                case 1:
                    for (var i = 0; i < (int)ResourceType.Num; ++i)
                    {
                        // Returns while any load is pending; phase stays 1, so every load is
                        // checked again on the next call.
                        if (requests_[i].isDone == false)
                        {
                            return;
                        }
                    }
                    // The search panel is anchored centre-scale and the sub-menu button top-right;
                    // each component is read from the instantiated root object.
                    goSearch_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Search].prefab);
                    pvpSearch_ = goSearch_.GetComponent<SimUIPvpSearch>();
                    buttonMenuSub_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.MenuSub].prefab).GetComponent<SimUIButton>();
                    ++phase;
                    break;

                case 2:
                    // Setup runs one phase after instantiation.
                    pvpSearch_.Setup(jsonPvpBattleHunter_);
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

        protected void release_()
        {
            // Null checks and nulling each field make a second call, from cmdRelease and then
            // OnDestroy, do nothing.
            if (requests_ != null)
            {
                for (var i = 0; i < (int)ResourceType.Num; ++i)
                {
                    requests_[i].UnloadAsset();
                }
                requests_ = null;
            }

            if (goSearch_ != null)
            {
                UnityEngine.Object.Destroy(goSearch_);
                goSearch_ = null;
            }
            if (pvpSearch_ != null)
            {
                UnityEngine.Object.Destroy(pvpSearch_.gameObject);
                pvpSearch_ = null;
            }
            if (buttonMenuSub_ != null)
            {
                UnityEngine.Object.Destroy(buttonMenuSub_.gameObject);
                buttonMenuSub_ = null;
            }
        }
    }
}
