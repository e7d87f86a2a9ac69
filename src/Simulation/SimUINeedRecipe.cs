/*
 * Shows one recipe requirement: the item name, the required count and a recipe icon placed under
 * _recipeRoot.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// 必要レシピ表示
    /// </summary>
    public class SimUINeedRecipe : MonoBehaviour
    {
        SimJsonOrbRecipeData recipeData_;
        SimUIRecipeIcon recipeIcon_;

        [SerializeField]
        UILabel _gainLabel;
        [SerializeField]
        UILabel _nameLabel;

        [SerializeField]
        Transform _recipeRoot;

        /// <summary>
        /// プロパティ：名前ラベルUI
        /// </summary>
        public UILabel nameLabel
        {
            get { return _nameLabel; }
            set { _nameLabel = value; }
        }

        /// <summary>
        /// プロパティ：必要数ラベルUI
        /// </summary>
        public UILabel gainLabel
        {
            get { return _gainLabel; }
            set { _gainLabel = value; }
        }

        /// <summary>
        /// レシピデータからセットアップ
        /// </summary>
        /// <param name="recipeData">必要レシピデータ</param>
        public void Setup(SimJsonOrbRecipeData recipeData)
        {
            // A null argument leaves the current display unchanged.
            if (recipeData == null) {
                return;
            }
            recipeData_ = recipeData;
            _nameLabel.text = SimItemUtil.GetItemName(recipeData_.receiptId);
            _gainLabel.text = recipeData.num.ToString();
            // The icon is created and set up only on the first call. Later calls update the
            // labels, but the icon keeps the recipe id it was first given.
            if (recipeIcon_ == null) {
                recipeIcon_ = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIRecipeIcon.prefab").InstantiateAsChild(_recipeRoot).GetComponent<SimUIRecipeIcon>();
                recipeIcon_.Setup(recipeData_.id);
            }
        }
    }
}
