/*
 * Displays the material rows of one evolution step. Setup hides all six rows, then fills one per
 * recipe item with name, needed count, possession and red or white sufficiency coloring, and
 * colors the gold cost against the player's gold. SetupIcon instantiates a gear or soul icon per
 * row. MaterialButtonDisplay shows the select button only on gear rows whose shared selectCount is
 * still below the recipe count.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// 武器屋_武具進化 武具進化ウィンドウ
    /// 進化に必要な素材を表示する
    /// </summary>
    public class SimUIEvolutionMaterial : MonoBehaviour
    {
        /// <summary>
        /// Number of rows cleared by Setup; recipe item i always uses element i of each serialized
        /// array.
        /// </summary>
        private const int MATERIAL_MAX = 6;

        private SimUISoulIcon[] _soulIcon;
        /// <summary>
        /// 素材
        /// </summary>
        private SimUIGearIcon[] _gearIcon;

        [SerializeField]
        private GameObject[] _materialObject;
        [SerializeField]
        private SimUIButton[] _materialButton;

        [SerializeField]
        private Transform[] _gearIconRoot;
        [SerializeField]
        private Transform[] _soulIconRoot;

        [SerializeField]
        private UILabel _needGoldLabel;

        [SerializeField]
        private UILabel[] _needNumLabel;
        [SerializeField]
        private UILabel[] _possessionLabel;
        [SerializeField]
        private UILabel[] _possessionNumLabel;
        [SerializeField]
        private UILabel[] _itemNameLabel;
        [SerializeField]
        private UILabel[] _gearCommentLabel;

        public SimUIButton[] materialButton
        {
            get { return _materialButton; }
        }

        /// <summary>
        /// 素材武具アイコン
        /// </summary>
        public SimUIGearIcon[] materialGearIcon
        {
            get { return _gearIcon; }
        }

        public void Setup(SimJsonGearEvolutionBaseData evolBaseData)
        {
            for (int i = 0; i < MATERIAL_MAX; i++)
            {
                _materialObject[i].SetActive(false);
            }

            // The gold cost is white when the player's gold covers it and red otherwise.
            if (evolBaseData.gold <= SimParamManager.jsonHome.userParam.gold)
            {
                _needGoldLabel.color = Color.white;
            }
            else
            {
                _needGoldLabel.color = Color.red;
            }
            _needGoldLabel.text = evolBaseData.gold.ToString();
            // The displayed count counts each matching gear once, while the sufficiency check
            // passes isLimit so each gear counts exceedLimit + 1. Example: two copies with
            // exceedLimit 0 and 2 display 2 but count as 4 against the recipe.
            int playerPossessionNum = 0;

            for (int i = 0; i < evolBaseData.recipe.Length; i++)
            {
                playerPossessionNum = PossessionNum(evolBaseData.recipe[i].itemId);
                _itemNameLabel[i].text = SimItemUtil.GetItemName(evolBaseData.recipe[i].itemId);
                _materialObject[i].SetActive(true);
                _needNumLabel[i].text = evolBaseData.recipe[i].num.ToString();

                if (PossessionNum(evolBaseData.recipe[i].itemId, true) >= evolBaseData.recipe[i].num)
                {
                    _possessionLabel[i].color = Color.white;
                    _possessionNumLabel[i].color = Color.white;

                    _gearCommentLabel[i].color = Color.white;
                    _gearCommentLabel[i].text = SysTextData.GetText("equip_material_select");
                }
                else
                {
                    _possessionLabel[i].color = Color.red;
                    _possessionNumLabel[i].color = Color.red;

                    _gearCommentLabel[i].color = Color.red;
                    _gearCommentLabel[i].text = SysTextData.GetText("equip_material_none");
                    // A row that cannot be satisfied has its button disabled; nothing in this
                    // method enables it again.
                    _materialButton[i].isEnable = false;
                }

                _possessionNumLabel[i].text = playerPossessionNum.ToString();
            }
        }

        public void SetupIcon(SimJsonGearEvolutionBaseData evolBaseData)
        {
            // Each call starts new icon arrays, so references from earlier calls are dropped from
            // these fields.
            _soulIcon = new SimUISoulIcon[MATERIAL_MAX];
            _gearIcon = new SimUIGearIcon[MATERIAL_MAX];
            SimItemType type;
            for (int i = 0; i < evolBaseData.recipe.Length; i++)
            {
                type = SimItemUtil.GetItemType(evolBaseData.recipe[i].itemId);
                // Every row's button is hidden first and shown again only for gear rows; soul
                // icons are placed under the gear icon root as well.
                _materialButton[i].gameObject.SetActive(false);

                // 装備品か判定
                if (type == SimItemType.Gear)
                {
                    // 武具
                    _gearIcon[i] = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab").InstantiateAsChild(_gearIconRoot[i]).GetComponent<SimUIGearIcon>();
                    _gearIcon[i].Setup(evolBaseData.recipe[i].itemId);
                    _materialButton[i].gameObject.SetActive(true);
                }
                else if (type == SimItemType.Soul)
                {
                    // 護石
                    _soulIcon[i] = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUISoulIcon.prefab").InstantiateAsChild(_gearIconRoot[i]).GetComponent<SimUISoulIcon>();
                    _soulIcon[i].Setup(evolBaseData.recipe[i].itemId);
                }

            }
        }

        /// <summary>
        /// Returns 0 when no equipment data is loaded. For gear, it counts matching entries, adding
        /// exceedLimit for each when isLimit is true. For souls, it takes num from the last
        /// matching entry.
        /// </summary>
        private int PossessionNum(int itemId, bool isLimit = false, int level = 1)
        {
            if (SimParamManager.jsonEquipDatas == null)
            {
                return 0;
            }
            int num = 0;
            switch (SimItemUtil.GetItemType(itemId))
            {
                case SimItemType.Gear:
                    foreach (SimJsonGearData data in SimParamManager.jsonEquipDatas.gear)
                    {
                        if (data.id == itemId)
                        {
                            num++;
                            if (isLimit)
                            {
                                num += data.exceedLimit;
                            }
                        }
                    }
                    break;
                case SimItemType.Soul:
                    foreach (SimJsonSoulData data in SimParamManager.jsonEquipDatas.soul)
                    {
                        if (data.id == itemId)
                        {
                            num = data.num;
                        }
                    }
                    break;
                default:
                    num = 0;
                    break;
            }
            return num;
        }

        public void MaterialButtonDisplay(SimJsonGearEvolutionBaseData evolBaseData)
        {
            SimEvolutionMaterial evolMaterial;
            for (int i = 0; i < evolBaseData.recipe.Length; i++)
            {
                // The shared evolutionMaterial entry is indexed by recipe row, the same index the
                // material select window uses as its recipe number.
                evolMaterial = SimParamManager.evolutionParameter.evolutionMaterial[i];
                // The button is hidden once the selection meets the recipe count. While the count
                // is short, it is shown again only for gear items, so a soul row's button
                // visibility is left unchanged.
                if (evolMaterial.selectCount >= evolBaseData.recipe[i].num)
                {
                    _materialButton[i].gameObject.SetActive(false);
                }

                if (evolMaterial.selectCount < evolBaseData.recipe[i].num)
                {
                    if (SimItemUtil.GetItemType(evolBaseData.recipe[i].itemId) == SimItemType.Gear)
                    {
                        _materialButton[i].gameObject.SetActive(true);
                    }
                }
            }
        }
    }
}
