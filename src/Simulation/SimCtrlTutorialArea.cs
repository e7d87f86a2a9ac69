/*
 * Shows rectangular highlight areas for a tutorial, all copied from one prefab that cmdCreate
 * loads asynchronously. Callers first store up to five slots with setSave; each slot holds a
 * parent transform, a width, a height and an offset. SetupArea then replaces every existing area
 * with one copy built from a slot, and AddArea appends further copies. Each copy is parented to
 * its slot's transform, sized through its SimUITutorialArea sprite and shifted by the slot offset.
 * AeraDisplay toggles one copy by its list position, and cmdDestroy or OnDestroy destroy the
 * copies and unload the request.
 */
using UnityEngine;
using System.Collections.Generic;

using DRAROTEC;
namespace Simulation
{
    public class SimCtrlTutorialArea : SysCommandExecuter
    {
        /// <summary>
        /// Async load request, kept until release_ so the asset can be unloaded there.
        /// </summary>
        private SysResourceRequest resRequest_;
        private GameObject goResources_;
        /// <summary>
        /// Copies made by SetupArea and AddArea, in creation order, which is the order AeraDisplay
        /// indexes. release_ sets it to null and SetupArea builds a new list.
        /// </summary>
        private List<GameObject> areaObject_ = new List<GameObject>();
        /// <summary>
        /// Five save slots indexed by the idx passed to setSave, SetupArea and AddArea; an idx
        /// outside 0–4 throws IndexOutOfRangeException.
        /// </summary>
        private Transform[] saveTransform_ = new Transform[5];
        private int[] saveWidth_ = new int[5];
        private int[] saveHeight_ = new int[5];
        private Vector2[] saveVec_ = new Vector2[5];
        private bool isDisplay_;
        /// <summary>
        /// The setter always stores the flag but applies SetActive only once the prefab is held;
        /// before that, cmdCreate applies the stored value after loading.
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
        /// <summary>
        /// Phase 0 starts the async load and phase 1 waits for it. A second create while resources
        /// exist completes at once.
        /// </summary>
        public void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    // Already loaded, so finish without issuing a second load.
                    if (goResources_ != null)
                    {
                        Done();
                        return;
                    }
                    if (args.Length > 2)
                    {
                        isDisplay_ = (bool)args[1];
                    }
                    else
                    {
                        isDisplay_ = true;
                    }
                    resRequest_ = SysResourceLoader.Load("Assets/Sim Assets/Interfaces/Prefabs/Tutorial/SimTutorialArea.prefab", SysResourceLoadType.Async);
                    // Later calls land in phase 1 and poll the request.
                    ++phase;
                    break;
                case 1:
                    // Returning without Done keeps the command in phase 1, so it is polled again
                    // on the next call.
                    if (resRequest_.isDone == false)
                    {
                        return;
                    }
                    GameObject prefabObject = resRequest_.prefab;
                    goResources_ = prefabObject;
                    // Assigning through the property applies the flag chosen in phase 0 to the
                    // loaded object.
                    isDisplay = isDisplay_;
                    Done();
                    break;
            }
        }
        //初期化
        public void setSave(int idx, Transform trans, int width, int height, Vector2 vec)
        {
            saveTransform_[idx] = trans;
            saveWidth_[idx] = width;
            saveHeight_[idx] = height;
            saveVec_[idx] = vec;
            // Saving any slot turns the display flag on, even if cmdCreate was given false.
            isDisplay = true;
        }

        //エリアをセットアップ
        public void SetupArea(int idx)
        {
            // Nothing can be copied until cmdCreate has finished loading.
            if(goResources_ == null)
            {
                return;
            }

            // Areas created earlier are destroyed before the old list is emptied.
            if (areaObject_ != null)
            {
                foreach (GameObject old in areaObject_)
                {
                    Object.Destroy(old);
                }
                areaObject_.Clear();
                areaObject_ = new List<GameObject>();
            }
            if (areaObject_ == null)
            {
                areaObject_ = new List<GameObject>();
            }
            //prefabコピー
            areaObject_.Add(goResources_.InstantiateAsChild(saveTransform_[idx]));
            // The new copy is the only element, so index 0 addresses it.
            areaObject_[0].GetComponent<SimUITutorialArea>().areaSprite.SetDimensions(saveWidth_[idx], saveHeight_[idx]);
            // A zero offset keeps the prefab's own local position; otherwise x and y are added,
            // e.g. local (10, 20) with offset (5, -3) becomes (15, 17).
            if(saveVec_[idx] != Vector2.zero)
            {
                Vector3 posVec = areaObject_[0].transform.localPosition;
                areaObject_[0].transform.SetLocalPosition(posVec.x + saveVec_[idx].x, posVec.y + saveVec_[idx].y);
            }
        }
        //エリアの追加
        public void AddArea(int idx)
        {
            if(goResources_ == null)
            {
                return;
            }

            //prefabコピー
            areaObject_.Add(goResources_.InstantiateAsChild(saveTransform_[idx]));
            // The copy just added is the last element, at Count - 1.
            areaObject_[areaObject_.Count - 1].GetComponent<SimUITutorialArea>().areaSprite.SetDimensions(saveWidth_[idx], saveHeight_[idx]);
            if (saveVec_[idx] != Vector2.zero)
            {
                Vector3 posVec = areaObject_[areaObject_.Count - 1].transform.localPosition;
                areaObject_[areaObject_.Count - 1].transform.SetLocalPosition(posVec.x + saveVec_[idx].x, posVec.y + saveVec_[idx].y);
            }
        }

        //表示非表示
        public void AeraDisplay(int idx, bool value)
        {
            if(goResources_ == null)
            {
                return;
            }
            // idx is a position in areaObject_ (creation order), not a save slot number, and must
            // be below the number of copies.
            areaObject_[idx].gameObject.SetActive(value);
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
        /// Destroys every copy, drops the list and unloads the asset; because goResources_ is
        /// cleared, SetupArea, AddArea and AeraDisplay return early until cmdCreate loads again.
        /// </summary>
        private void release_()
        {
            if (goResources_ != null)
            {
                goResources_ = null;
            }

            if (areaObject_ != null)
            {
                foreach (GameObject key in areaObject_)
                {
                    Object.Destroy(key.gameObject);
                }

                areaObject_.Clear();
                areaObject_ = null;
            }

            if (resRequest_ != null)
            {
                resRequest_.UnloadAsset();
                resRequest_ = null;
            }
        }
    }
}
