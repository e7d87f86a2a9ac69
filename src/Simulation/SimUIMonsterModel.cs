/*
 * Loads and shows a monster model for gacha, banner and book views. Each Setup variant turns an
 * item id into a monster id and picks an animation name. setupCoreAsync_ then clears the previous
 * model and starts asynchronous loads of the base model and skin. UpdateLoading, called directly
 * and through a SimMonsterModelUpdator handed to SimResourceLoadManager, waits for both loads,
 * then builds the model, applies layer, outline and renderer settings, and starts the animation. A
 * static frame counter shared by all instances allows one model creation per frame.
 */
using Rpg.Battle.Data;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// Small handle handed to SimResourceLoadManager in place of the component; it forwards
    /// UpdateLoading to the model it was built with.
    /// </summary>
    public class SimMonsterModelUpdator
    {
        SimUIMonsterModel monsterModel_;

        public SimMonsterModelUpdator(SimUIMonsterModel monsterModel)
        {
            this.monsterModel_ = monsterModel;
        }

        #region Function

        public void UpdateLoading()
        {
            if (this.monsterModel_ != null)
            {
                monsterModel_.UpdateLoading();
            }
        }

        #endregion
    }

    public class SimUIMonsterModel : MonoBehaviour
    {
        #region UnitName

        /// <summary>
        /// Slot indexes into requests_; Num is the slot count that sizes that array.
        /// </summary>
        enum ResourceType
        {
            BaseModel,
            Skin,
            Animation,

            Num,
        }

		#endregion

		#region Variable

		[SerializeField]
        float _outlineWidth = 0.0002f;

        GameObject goMonster_;
        string animationName_;
        bool isBusy_;
        SysResourceRequest[] requests_ = new SysResourceRequest[(int)ResourceType.Num];

        [SerializeField]
        string _layerName = string.Empty;
        public string layerName { get { return _layerName; } set { _layerName = value; } }

        /// <summary>
        /// Gives -1 when no layer name is set; LayerMask.NameToLayer also gives -1 for an unknown
        /// name, and UpdateLoading skips layer assignment for negative values.
        /// </summary>
        public int layerId { get { return _layerName.IsNullOrEmpty() ? -1 : LayerMask.NameToLayer(_layerName); } }

        /// <summary>
        /// Bit mask for the layer, so layer 8 gives 256.
        /// </summary>
        public int layerMask { get { return (1 << layerId); } }

        #endregion

        #region Function

        /// <summary>
        /// モンスター作成.
        /// </summary>
        public void Setup(int itemId, string layerName = null)
        {
            // Gear and BreedMonster ids map to the monster id in their base data; any other id is
            // used as the monster id itself.
            if(SimItemUtil.GetItemType(itemId) == SimItemType.Gear)
                monsterId_ = SimBaseDataUtil.GetGearBaseData(itemId).monsterId;
            else if (SimItemUtil.GetItemType(itemId) == SimItemType.BreedMonster)
                monsterId_ = SimBaseDataUtil.GetBreedMonsterBaseData(itemId).monsterId;
            else
                monsterId_ = itemId;

            animationName_ = SimMonsterUtil.GetAnimationName(monsterId, "idle_gacha"); 
            setupCoreAsync_(
                SimMonsterUtil.GetBaseModelName(monsterId_),
                SimMonsterUtil.GetModelName(monsterId_),
                animationName_,
                layerName
            );
        }

        /// <summary>
        /// モンスター作(バナー用)成.
        /// </summary>
        public void SetupBanner(int itemId, string layerName = null)
        {
            if (SimItemUtil.GetItemType(itemId) == SimItemType.Gear)
                monsterId_ = SimBaseDataUtil.GetGearBaseData(itemId).monsterId;
            else if (SimItemUtil.GetItemType(itemId) == SimItemType.BreedMonster)
                monsterId_ = SimBaseDataUtil.GetBreedMonsterBaseData(itemId).monsterId;
            else
                monsterId_ = itemId;

            animationName_ = SimMonsterUtil.GetAnimationName(monsterId, "idle_banner");
            setupCoreAsync_(
                SimMonsterUtil.GetBaseModelName(monsterId_),
                SimMonsterUtil.GetModelName(monsterId_),
                animationName_,
                layerName
            );
        }

        /// <summary>
        /// モンスター作成.
        /// </summary>
        public void SetupBook(int itemId, string layerName = null)
        {
            if (SimItemUtil.GetItemType(itemId) == SimItemType.Gear)
                monsterId_ = SimBaseDataUtil.GetGearBaseData(itemId).monsterId;
            else if (SimItemUtil.GetItemType(itemId) == SimItemType.BreedMonster)
                monsterId_ = SimBaseDataUtil.GetBreedMonsterBaseData(itemId).monsterId;
            else
                monsterId_ = itemId;

            animationName_ = SimMonsterUtil.GetAnimationName(monsterId, "idle_sim");
            setupCoreAsync_(
                SimMonsterUtil.GetBaseModelName(monsterId_),
                SimMonsterUtil.GetModelName(monsterId_),
                animationName_,
                layerName
            );
        }

        public bool isBusy { get { return isBusy_; } }

        private int monsterId_;
        public int monsterId { get { return monsterId_; } }

        void setupCoreAsync_(string baseModel, string skin, string animationName, string layerName)
        {
            // A null or empty argument keeps the current layer name instead of clearing it.
            if (!layerName.IsNullOrEmpty())
            {
                this.layerName = layerName;
            }

            // Releases the previous model and pending requests before new ones replace them in
            // requests_.
            Clear();

            requests_[(int)ResourceType.BaseModel] = SysResourceLoader.LoadAsync(BattleResources.MonsterModelPath(baseModel), false);
            requests_[(int)ResourceType.Skin] = SysResourceLoader.LoadAsync(BattleResources.MonsterModelPath(skin), false);

            isBusy_ = true;

            // Polls once right away. resist_ checks updator_, so calling it after Awake registers
            // only once. It also registers the model when Awake has not run yet because the object
            // is inactive.
            UpdateLoading();
            resist_();
        }

        /// <summary>
        /// Destroys the built model, unloads every outstanding request and clears isBusy, so later
        /// UpdateLoading calls do nothing until a new setup.
        /// </summary>
        public void Clear()
        {
            if (goMonster_ != null)
            {
                GameObject.Destroy(goMonster_);
                goMonster_ = null;
            }

            for (int i = 0; i < requests_.Length; ++i)
            {
                if (requests_[i] != null)
                {
                    requests_[i].UnloadAsset();
                    requests_[i] = null;
                }
            }

            isBusy_ = false;
        }

        bool initial_;
        /// <summary>
        /// The outline is applied once on the first call and again after the model is created,
        /// because the new model's renderers did not exist on the first pass.
        /// </summary>
        public void UpdateLoading()
        {
            if (!initial_)
            {
                updateOutline_();
                initial_ = true;
            }
            updateVisibility_();


            if (!isBusy_)
            {
                return;
            }

            // Any unfinished request keeps the component busy; the next call checks again.
            for (int i = 0; i < requests_.Length; ++i)
            {
                if (requests_[i] != null && !requests_[i].isDone)
                {
                    isBusy_ = true;
                    return;
                }
            }
            long frameCount = SysTime.frameCountSinceStartup;
            // lastCreateFrameCount_ is static. If two models finish loading in frame 100, the
            // first creates its model and records 100, and the second returns still busy and
            // builds on a call in a later frame.
            if (lastCreateFrameCount_ == frameCount)
            {
                return;
            }
            lastCreateFrameCount_ = frameCount;
            goMonster_ = CreateMonsterModel(transform, requests_[(int)ResourceType.BaseModel] != null ? requests_[(int)ResourceType.BaseModel].prefab : null, requests_[(int)ResourceType.Skin] != null ? requests_[(int)ResourceType.Skin].prefab : null);

            if (goMonster_ == null)
            {
                return;
            }

            Transform[] components = goMonster_.transform.GetComponentsInChildren<Transform>();
            foreach (var tr in components)
            {
                if (tr.name == "shadow_grid")
                    tr.gameObject.SetActive(false);
            }

            foreach (var skin in goMonster_.GetComponentsInChildren<SkinnedMeshRenderer>(true))
            {
                skin.updateWhenOffscreen = true;
            }
            // Searches from this component, so the new child model is included; reading material
            // gives each renderer its own material instance before the value is set.
            foreach (var render in GetComponentsInChildren<Renderer>(true))
            {
                render.material.SetFloat("_HiddenHeight", -100);
            }

            if (layerId >= 0)
            {
                goMonster_.SetLayerRecursively(layerId, true);
            }

            updateOutline_();
            updateVisibility_();

            playAnimation_();

            isBusy_ = false;
        }

        /// <summary>
        /// Returns null when there is no base prefab. Otherwise it instantiates the base under
        /// parent and, if a skin prefab is given, swaps the skin across all its transforms,
        /// inactive ones included. It then sets the instance's local scale to the prefab's.
        /// </summary>
        public static GameObject CreateMonsterModel(Transform parent, GameObject baseModel, GameObject skin)
        {
            if (baseModel == null)
            {
                return null;
            }

            var go = baseModel.InstantiateAsChild(parent);

            var components = go.GetComponentsInChildren<Transform>(true);

            if (skin != null)
            {
                Rpg.ModelUtils.SwapSkin(components, skin, parent);
            }

            var tran = go.transform;
            tran.localScale = baseModel.transform.localScale;
            return go;
        }

        void Awake()
        {
            resist_();
        }

        void OnDestroy()
        {
            unresist_();
        }

        /// <summary>
        /// playAnimation_ does nothing while the model is inactive in the hierarchy, so re-enabling
        /// the object starts the animation again.
        /// </summary>
        void OnEnable()
        {

            playAnimation_();
        }

        SimMonsterModelUpdator updator_;

        void resist_()
        {
            if (updator_ == null)
            {
                updator_ = new SimMonsterModelUpdator(this);

                SimResourceLoadManager.RegistMonsterModel(updator_);
            }
        }

        void unresist_()
        {
            if (updator_ != null)
            {
                SimResourceLoadManager.UnRegistMonsterModel(updator_);

                updator_ = null;
            }
        }

        /// <summary>
        /// Needs a built, active model and a non-empty animation name; the model root is expected
        /// to carry an Animation component.
        /// </summary>
        void playAnimation_()
        {
            if (this.goMonster_ == null)
            {
                return;
            }

            if (this.goMonster_.activeInHierarchy == false)
            {
                return;
            }

            if (animationName_.IsNullOrEmpty())
            {
                return;
            }

            var anim = goMonster_.GetComponent<Animation>();
            anim.Play(animationName_);
        }
        
        /// <summary>
        /// Writes _outlineWidth into every renderer under this object, inactive ones included.
        /// </summary>
        void updateOutline_()
        {
            Renderer[] components = GetComponentsInChildren<Renderer>(true);
            foreach (var r in components)
            {
                r.material.SetFloat("_OutlineWidth", _outlineWidth);
            }
        }

        void updateVisibility_()
        {
        }

        static long lastCreateFrameCount_;
        #endregion
    }
}
