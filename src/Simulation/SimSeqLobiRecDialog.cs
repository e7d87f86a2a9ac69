using UnityEngine;
using DRAROTEC;
using AnimationOrTween;

namespace Simulation
{
    public class SimSeqLobiRecDialog : SysSequenceBase
    {
        enum ResourceType
        {
            Dialog,
            Num,
        }

        string[] ResourceNames = new string[(int)ResourceType.Num]
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Lobi/SimRecWindow.prefab",
        };

        public SimSeqLobiRecDialog()
        {
            SysUIPanelManager.PushRaycastPriority(SysUILayerId.Dialog);
        }

        protected override void OnDestroy()
        {
            SysUIPanelManager.PopRaycastPriority(SysUILayerId.Dialog);

            release_();
        }
        DRAROTEC.SysResourceRequest[] requests_;

        SimUILobiRecDialog dialog_;
        SimLobiRecDialogResult result_;

        protected override void cmdEntry()
        {
            switch (phase)
            {
                case 0:
                    {
                        requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];

                        for (int i = 0; i < (int)ResourceType.Num; ++i)
                        {
                            requests_[i] = DRAROTEC.SysResourceLoader.Load(ResourceNames[i]);
                        }

                        phase++;
                    }
                    break;
                case 1:
                    {
                        for (int i = 0; i < (int)ResourceType.Num; ++i)
                        {
                            if (!requests_[i].isDone) { return; }

                        }

                        dialog_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)(ResourceType.Dialog)].prefab).GetComponent<SimUILobiRecDialog>();
                        dialog_.toggleMic = SimLobiSetting.useMic;
#if UNITY_ANDROID
                        if (Kayac.Lobi.SDK.LobiRecBridge.ShouldUseRecAfterNougat())
                        {
                            dialog_.buttonMic.isEnable = false;
                            dialog_.toggleMic = true;
                        }
#endif
                        dialog_.anime.PlayForward();

                        phase++;
                    }
                    break;
                case 2:
                    {
                        if (dialog_.anime.IsAnimating()) return;

                        addCallback_();
                        phase++;
                    }
                    break;

                case 3:
                    {
                        if (result_ == SimLobiRecDialogResult.None)
                        {
                            break;
                        }

                        removeCallback_();

                        dialog_.anime.PlayReverse();
                        phase++;
                    }
                    break;
                case 4:
                    {
                        if (dialog_.anime.IsAnimating())
                            break;

                        release_();
                        Done(result_);
                    }
                    break;
            }

        }

        void release_()
        {
            if (dialog_ != null)
            {
                GameObject.Destroy(dialog_.gameObject);
            }

            dialog_ = null;
        }

        void addCallback_()
        {
            dialog_.buttonOK.onPressOn += OnPressOK;
            dialog_.buttonCancel.onPressOn += OnPressCancel;
            dialog_.buttonMic.onPressOn += OnPressMic;
        }

        void removeCallback_()
        {
            dialog_.buttonOK.onPressOn -= OnPressOK;
            dialog_.buttonCancel.onPressOn -= OnPressCancel;
            dialog_.buttonMic.onPressOn -= OnPressMic;
        }

        void OnPressOK(int index)
        {
            result_ = dialog_.toggleMic ? SimLobiRecDialogResult.RecordMic : SimLobiRecDialogResult.Record;
        }
        void OnPressCancel(int index)
        {
            result_ = SimLobiRecDialogResult.Cancel;
        }
        void OnPressMic(int index)
        {
            // トグル反転
            dialog_.toggleMic = !dialog_.toggleMic;
        }
    }
}
