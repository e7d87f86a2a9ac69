/*
 * Loads the hunter-name prefab asynchronously over repeated cmdCreate calls and instantiates it
 * once loading finishes. It dresses the preview model in the initial gear with the player's
 * current gender and face. release_ tears down the instance and the loaded assets.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimHunterNameView : SimPanelView
    {
        private string[] ResourceNames = new string[]
            {
                "Assets/Sim Assets/Interfaces/Prefabs/Tutorial/SimUserName.prefab",
            };

        /// <summary>
        /// Values index ResourceNames and requests_, so their order must match; Num bounds both
        /// loops.
        /// </summary>
        private enum ResourceType
        {
            HunterName,
            Num,
        };

        private SysResourceRequest[]    requests_   = null;
        private SimUIHunterName         hunterName_ = null;

        public SimUIHunterName hunterName { get { return hunterName_; } }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    requests_ = new SysResourceRequest[(int)ResourceType.Num];
                    for (int i = 0; i < (int)ResourceType.Num; i++)
                        requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
                    phase++;
                    break;
                case 1:
                    for (int i = 0; i < (int)ResourceType.Num; i++)
                        if (!requests_[i].isDone) return;
            
                    // Reached only after every request reports done; index 0 is the single
                    // HunterName entry.
                    hunterName_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[0].prefab).GetComponent<SimUIHunterName>();
                    
                    hunterName_.hunterModel.SetupFaceSelect(GameDef.GEAR_INITIAL_WEAPON_LEADER,
                        GameDef.GEAR_INITIAL_HEAD, GameDef.GEAR_INITIAL_BODY, GameDef.GEAR_INITIAL_ARM,
                        SimParamManager.jsonPlayerData.hunter.gender,
                        SimParamManager.jsonPlayerData.hunter.face,
                        SimHunterUtil.GetCullingLayerName(0));

                    // The preview camera's culling mask is taken from the model's layer mask, so
                    // it draws the layer the model was placed on.
                    hunterName_.hunterCamera.cullingMask = hunterName_.hunterModel.layerMask;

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
        /// Shared by cmdRelease and OnDestroy; clearing each field after cleanup makes the second
        /// call a no-op.
        /// </summary>
        protected void release_()
        {
            if (hunterName_ != null)
            {
                Destroy(hunterName_.gameObject);
                hunterName_ = null;
            }

            if (requests_ != null)
            {
                for (int i = 0; i < (int)ResourceType.Num; i++)
                    requests_[i].UnloadAsset();
                requests_ = null;
            }
        }
    }
}
