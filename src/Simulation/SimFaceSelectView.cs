/*
 * Builds the face-selection panel over repeated cmdCreate calls. It starts async loads of every
 * listed prefab and waits until all of them finish. It then instantiates either the tutorial
 * window or the profile window and fills it with face cells made from the shared hunter-model
 * prefab. The face list must be assigned through faceList before the load step completes, because
 * Setup reads it at that point. Teardown goes through release_, which destroys the instance and
 * unloads every loaded asset.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimFaceSelectView : SimPanelView
    {
        private string[] ResourceNames = new string[]
            {
                "Assets/Sim Assets/Interfaces/Prefabs/Tutorial/SimFaceChangeWindow.prefab",
                "Assets/Sim Assets/Interfaces/Prefabs/Tutorial/SimFaceHunterModel.prefab",
                "Assets/Sim Assets/Interfaces/Prefabs/Option/SimFaceChangeWindowProfile.prefab",
            };

        /// <summary>
        /// Values index both ResourceNames and requests_, so their order must match the array
        /// entries; Num is the count used to size the array and bound the loops.
        /// </summary>
        private enum ResourceType
        {
            FaceChange,
            FaceModel,
            FaceChangeProfile,
            Num,
        };

        private SysResourceRequest[]    requests_   = null;
        private SimUIFaceChange         faceChange_ = null;
        private SimJsonFaceData[]       faceList_   = null;
        private bool                    isTutorial_ = false;

        public SimUIFaceChange faceChange { get { return faceChange_; } }

        public SimJsonFaceData[] faceList { set { faceList_ = value; } get { return faceList_; } }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    // A nonzero next tutorial id marks tutorial mode, which decides both the
                    // window prefab and how the face cells start.
                    isTutorial_ = (SimParamManager.jsonLoginData.nextTutorialId != 0);

                    requests_   = new SysResourceRequest[(int)ResourceType.Num];
                    for (int i = 0; i < (int)ResourceType.Num; i++)
                        requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
                    phase++;
                    break;
                case 1:
                    for (int i = 0; i < (int)ResourceType.Num; i++)
                        if (!requests_[i].isDone) return;

                    faceChange_ = isTutorial_ ? SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.FaceChange].prefab).GetComponent<SimUIFaceChange>() :
                                                SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.FaceChangeProfile].prefab).GetComponent<SimUIFaceChange>();

                    // Tutorial mode passes -1, so the carousel starts at the first face in the
                    // list. Otherwise it starts on the player's current face and then shows the
                    // model for the player's gender.
                    if (isTutorial_)
                    {   
                        faceChange_.Setup(requests_[(int)ResourceType.FaceModel].prefab, faceList_, -1);
                        faceChange_.ModelSetup();
                    }
                    else
                    {   
                        faceChange_.Setup(requests_[(int)ResourceType.FaceModel].prefab, faceList_, SimParamManager.jsonPlayerData.hunter.face);
                        faceChange_.ModelSetup();
                        faceChange_.ModelChange(SimParamManager.jsonPlayerData.hunter.gender);
                    }

                    phase++;
                    break;
                case 2:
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
        /// Runs from both cmdRelease and OnDestroy; each field is nulled after cleanup, so a second
        /// call does nothing.
        /// </summary>
        protected void release_()
        {
            if (faceChange_ != null)
            {   
                Destroy(faceChange_.gameObject);
                faceChange_ = null;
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
