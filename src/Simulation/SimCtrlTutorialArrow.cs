/*
 * Creates a single tutorial arrow from a prefab loaded asynchronously and keeps at most one
 * instance. cmdCreate places it on the Dialog UI panel at an anchor and position taken from args.
 * cmdCreateAsChild parents it to a given transform and offsets it locally. Both commands can add a
 * rotation from a fourth argument, and both finish at once if an arrow already exists. isDisplay
 * shows or hides the instance, and Release, cmdDestroy and OnDestroy all destroy it and unload the
 * request.
 */
using UnityEngine;

using DRAROTEC;
namespace Simulation
{
    public class SimCtrlTutorialArrow : SysCommandExecuter
    {
        private SysResourceRequest resRequest_;
        private GameObject goResources_;
        private bool isDisplay_;
        /// <summary>
        /// Before an instance exists only the flag is kept; each create command applies it at its
        /// end.
        /// </summary>
        public bool isDisplay
        {
            get
            {
                return isDisplay_;
            }
            set
            {
                isDisplay_ = value;
                if (goResources_ != null)
                {
                    goResources_.SetActive(isDisplay_);
                }
            }
        }

        public void Release()
        {
            release_();
        }

        /// <summary>
        /// Args are an anchor type as int, a position Vector2, an optional display flag at index 2
        /// and an optional rotation at index 3. Phase 0 issues the load and phase 1 polls it until
        /// it is done.
        /// </summary>
        public void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    if (goResources_ != null)
                    {
                        Done();
                        return;
                    }
                    if (args.Length > 2)
                    {
                        isDisplay_ = (bool)args[2];
                    }
                    else
                    {
                        isDisplay_ = true;
                    }
                    resRequest_ = SysResourceLoader.Load("Assets/Sim Assets/Interfaces/Prefabs/Tutorial/SimTutorialArrow.prefab", SysResourceLoadType.Async);
                    ++phase;
                    break;
                case 1:
                    if (resRequest_.isDone == false)
                    {
                        return;
                    }
                    // args[0] is unboxed to int before the enum cast, so it must hold a boxed int.
                    SysUIAnchorType anchorType = (SysUIAnchorType)(int)args[0];
                    Vector2 vec = (Vector2)args[1];
                  
                    goResources_ =  SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, anchorType, resRequest_.prefab, vec);
                    if(args.Length > 3)
                    {
                        // Only the x, y and z components of the two quaternions are summed and
                        // passed on as Euler angles; w is not used.
                        Quaternion vecQuat = (Quaternion)args[3];
                        Quaternion qu = goResources_.transform.localRotation;
                        goResources_.transform.SetEulerAngles(qu.x + vecQuat.x ,qu.y + vecQuat.y, qu.z+ vecQuat.z);
                    }
                    isDisplay = isDisplay_;
                    Done();
                    break;
            }
        }

        /// <summary>
        /// Args are parent transform, optional display flag, optional offset Vector2 and optional
        /// rotation. Phase 0 waits on isDone of the async Load request before reading .prefab.
        /// </summary>
        public void cmdCreateAsChild()
        {
            switch (phase)
            {
                case 0:
                    if (goResources_ != null)
                    {
                        Done();
                        return;
                    }
                    Transform trans = (Transform)args[0];
                    if (args.Length > 1)
                    {
                        isDisplay_ = (bool)args[1];
                    }
                    else
                    {
                        isDisplay_ = true;
                    }
                    // The request is stored, so release_ can unload this asset.
                    if (resRequest_ == null)
                    {
                        resRequest_ = SysResourceLoader.Load("Assets/Sim Assets/Interfaces/Prefabs/Tutorial/SimTutorialArrow.prefab", SysResourceLoadType.Async);
                    }
                    // Phase stays 0 until loading finishes, so this block reruns on each call; the
                    // null check above keeps it to a single load request.
                    if (resRequest_.isDone == false)
                    {
                        return;
                    }
                    GameObject prefabObj = resRequest_.prefab;
             
                    goResources_ = prefabObj.InstantiateAsChild(trans);
                    if (args.Length > 2)
                    {
                        Vector2 vec = (Vector2)args[2];
                        // The offset moves only x and y, and z is kept.
                        Vector3 pos = goResources_.transform.localPosition;
                        goResources_.transform.SetLocalPosition(pos.x + vec.x, pos.y + vec.y, pos.z);
                    }
                    if (args.Length > 3)
                    {
                        Quaternion vecQuat = (Quaternion)args[3];
                        Quaternion qu = goResources_.transform.localRotation;
                        goResources_.transform.SetEulerAngles(qu.x + vecQuat.x, qu.y + vecQuat.y, qu.z + vecQuat.z);
                    }
                    prefabObj = null;
                    // The display flag is applied one call later, in phase 1.
                    ++phase;
                    break;

                case 1:
                    isDisplay = isDisplay_;
                    Done();
                    break;
            }
        }
        //破棄
        public void cmdDestroy()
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
        /// Each field is checked for null, so a second call, e.g. OnDestroy after cmdDestroy, does
        /// nothing.
        /// </summary>
        private void release_()
        {
            if (goResources_ != null)
            {
                Object.Destroy(goResources_);
                goResources_ = null;
            }

            if (resRequest_ != null)
            {
                resRequest_.UnloadAsset();
                resRequest_ = null;
            }
        }
    }
}
