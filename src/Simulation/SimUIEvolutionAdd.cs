/*
 * Shows the icon for one recipe entry of a gear's first evolution step in the lower strip of the
 * evolution window. Setup either hides slot num when the recipe has no item there, or activates it
 * and instantiates a gear or soul icon under that slot's root, depending on the recipe item's
 * type. All of the slot arrays are indexed by the same num.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// 武器屋_武具進化 武具進化ウィンドウ
    /// 下段に表示される進化素材の構成
    /// </summary>
    public class SimUIEvolutionAdd : MonoBehaviour
    {
        [SerializeField]
        private Animation _animation;
        public Animation addAnimation
        {
            get { return _animation; }
            set { _animation = value; }
        }

        /// <summary>
        /// Hold the icon created for each slot; Setup keeps at most one of the two non-null for a
        /// slot.
        /// </summary>
        private SimUISoulIcon[] soulIcon_ = new SimUISoulIcon[6];
        private SimUIGearIcon[] gearIcon_ = new SimUIGearIcon[6];

        [SerializeField]
        private Animation[] _iconAnimation;
        [SerializeField]
        private GameObject[] _addRoot;
        [SerializeField]
        private Transform[] _iconRoot = new Transform[6];
        [SerializeField]
        private GameObject[] _goIcon = new GameObject[6];

        /// <summary>
        /// 進化素材Icon
        /// </summary>
        public void Setup(int num, SimJsonGearData gearData)
        {
            SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData(gearData);

            // A slot at or past the recipe length is hidden entirely. For example, with a 2-item
            // recipe, slots 2 through 5 are hidden.
            if (baseData.evolution[0].recipe.Length <= num)
            {
                _goIcon[num].gameObject.SetActive(false);
                _iconAnimation[num].gameObject.SetActive(false);
                _addRoot[num].SetActive(false);
                return;
            }

            // The slot's objects are activated for any recipe item; an item that is neither gear
            // nor soul gets no icon.
            _goIcon[num].gameObject.SetActive(true);
            _iconAnimation[num].gameObject.SetActive(true);
            _addRoot[num].SetActive(true);

            // 装備品か判定
            if (SimItemUtil.GetItemType(baseData.evolution[0].recipe[num].itemId) == SimItemType.Gear)
            {
                // 武具
                gearIcon_[num] = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab").InstantiateAsChild(_iconRoot[num]).GetComponent<SimUIGearIcon>();
                gearIcon_[num].Setup(baseData.evolution[0].recipe[num].itemId);
                // The soul entry for this slot is cleared so that only the gear icon is
                // referenced.
                soulIcon_[num] = null;
            }
            else if (SimItemUtil.GetItemType(baseData.evolution[0].recipe[num].itemId) == SimItemType.Soul)
            {
                // 護石
                soulIcon_[num] = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUISoulIcon.prefab").InstantiateAsChild(_iconRoot[num]).GetComponent<SimUISoulIcon>();
                soulIcon_[num].Setup(baseData.evolution[0].recipe[num].itemId);
                // The gear entry is cleared so that only the soul icon is referenced.
                gearIcon_[num] = null;
            }
        }
    }
}
