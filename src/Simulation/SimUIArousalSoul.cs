/*
 * Fills and checks a panel of soul rows and a gold label for a gear's next awakening or an orb
 * recipe level. Each Setup hides every row first, then shows one row per recipe entry in order.
 * The number of entries must not exceed the number of serialized rows. The Check methods compare
 * costs with the owned soul counts and the gold in home data, turn short labels red and return
 * false if anything is short.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Simulation
{
	public class SimUIArousalSoul : MonoBehaviour
	{
		#region Serialize

		[System.Serializable]
		private class SoulParam
		{
			/// <summary>
			/// Not serialized, so it starts null. Setup creates the icon on first use.
			/// </summary>
			private SimUISoulIcon _soulIcon = null;

			public GameObject _gameObject;
			public UILabel _labelNeedSoul;
			public UILabel _labelMySoulText;
			public UILabel _labelMySoul;
			public UILabel _labelName;
			public Transform _soulTransform;

			public SimUISoulIcon soulIcon { get { return _soulIcon; } }

			/// <summary>
			/// Each call shows the row and replaces the icon: an existing icon is destroyed, then a
			/// new one is made under _soulTransform for the recipe's item.
			/// </summary>
			public void Setup(SimJsonRecipeData recipeData)
			{
				SimJsonSoulBaseData soulData = SimBaseDataUtil.GetSoulBaseData(recipeData.itemId);
				_gameObject.SetActive(true);
				_labelNeedSoul.text = recipeData.num.ToString();
				_labelName.text = soulData.name;
				_labelMySoul.text = SimItemUtil.GetEquipSoulNumber(recipeData.itemId).ToString();
				if (_soulIcon == null)
				{
					_soulIcon = DRAROTEC.SysGameObjectExtension.InstantiateAsChild(SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUISoulIcon.prefab"), _soulTransform).GetComponent<SimUISoulIcon>();
					_soulIcon.Setup(recipeData.itemId);
				}
				else
				{
					Object.Destroy(_soulIcon.gameObject);
					_soulIcon = null;
					_soulIcon = DRAROTEC.SysGameObjectExtension.InstantiateAsChild(SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUISoulIcon.prefab"), _soulTransform).GetComponent<SimUISoulIcon>();
					_soulIcon.Setup(recipeData.itemId);
				}
			}

		}
		[SerializeField]
		private UILabel _labelNeedGold = null;

		[SerializeField]
		private List<SoulParam> _soulParam = new List<SoulParam>();

		#endregion Serialize

		GameObject goIcon_;


		public void Setup(SimJsonGearData gearData)
		{
			SimJsonGearBaseData gearBaseData = SimBaseDataUtil.GetBaseData(gearData);
			
			// The next awakening level is awakeCount + 1. With awakeCount 2 the entry at index 3
			// is read, and if awake has only 3 entries, the gold label is blanked and all rows
			// stay hidden.
			int targetIndex = gearData.awakeCount + 1;

			foreach (SoulParam param in _soulParam)
			{
				param._gameObject.SetActive(false);
			}
			if (targetIndex >= gearBaseData.awake.Length){ 
				_labelNeedGold.text = string.Empty;
				return;
			}
			for (int i = 0; i < gearBaseData.awake[targetIndex].recipe.Length; i++)
			{
				_soulParam[i].Setup(gearBaseData.awake[targetIndex].recipe[i]);
			}
			_labelNeedGold.text = gearBaseData.awake[targetIndex].gold.ToString();
		}

		/// <summary>
		/// オーブのスキルレシピ
		/// </summary>
		/// <param name="recipeData"></param>
		/// <param name="level"></param>
		public void Setup(SimJsonOrbRecipeData recipeData, int level = 1)
		{
			// Both the recipe rows and the gold come from the orb's level data for this id and
			// level.
			SimJsonOrbLevelBaseData orbLevelBaseData = SimBaseDataUtil.GetOrbLevelBaseData(recipeData.id, level);
			
			foreach (SoulParam param in _soulParam)
			{
				param._gameObject.SetActive(false);
			}
			for (int i = 0; i < orbLevelBaseData.recipe.Length; i++)
			{
				_soulParam[i].Setup(orbLevelBaseData.recipe[i]);
			}
			_labelNeedGold.text = orbLevelBaseData.gold.ToString();
		}

		/// <summary>
		/// オーブのレシピUPレシピ
		/// </summary>
		/// <param name="recipeData"></param>
		/// <param name="level"></param>
		public void Setup(SimJsonRecipeData[] recipeData, int itemId = 0, int level = 1)
		{
			// The rows come from the passed array, while the gold comes from the orb level data
			// for itemId and level.
			SimJsonOrbLevelBaseData orbLevelBaseData = SimBaseDataUtil.GetOrbLevelBaseData(itemId, level);
			
			foreach (SoulParam param in _soulParam)
			{
				param._gameObject.SetActive(false);
			}
			for (int i = 0; i < recipeData.Length; i++)
			{
				_soulParam[i].Setup(recipeData[i]);
			}
			_labelNeedGold.text = orbLevelBaseData.gold.ToString();
		}

		/// <summary>
		/// Returns false when no next awakening exists. A short soul turns that row's labels red,
		/// and the check goes on so that every short row is marked. Labels are never set back from
		/// red here.
		/// </summary>
		public bool CheckRecipe(SimJsonGearData gearData)
		{
			SimJsonGearBaseData gearBaseData = SimBaseDataUtil.GetBaseData(gearData);

			int targetIndex = gearData.awakeCount + 1;
			
			bool ret = true;
			if (targetIndex >= gearBaseData.awake.Length)
			{
				return false;
			}
			for (int i = 0; i < gearBaseData.awake[targetIndex].recipe.Length; i++)
			{
				if(gearBaseData.awake[targetIndex].recipe[i].num > SimItemUtil.GetEquipSoulNumber(gearBaseData.awake[targetIndex].recipe[i].itemId))
				{
					_soulParam[i]._labelMySoul.color = Color.red;
					_soulParam[i]._labelMySoulText.color = Color.red;
					ret = false;
				}
			}
			return ret;
		}

		public bool CheckNeedGold(SimJsonGearData gearData)
		{
			SimJsonGearBaseData gearBaseData = SimBaseDataUtil.GetBaseData(gearData);

			int targetIndex = gearData.awakeCount + 1;
			
			bool ret = true;
			// targetIndex is not range-checked here, so awake must have an entry at awakeCount +
			// 1. A gold cost of zero also counts as a failure, as does a cost above the user's
			// gold.
			if (gearBaseData.awake[targetIndex].gold > SimParamManager.jsonHome.userParam.gold || gearBaseData.awake[targetIndex].gold == 0)
			{
				_labelNeedGold.color = Color.red;
				ret = false;
			}
			return ret;
		}

		public bool CheckRecipe(SimJsonOrbRecipeData recipeData, int level = 1)
		{
			SimJsonOrbLevelBaseData gearBaseData = SimBaseDataUtil.GetOrbLevelBaseData(recipeData.id, level);
			
			bool ret = true;
			for (int i = 0; i < gearBaseData.recipe.Length; i++)
			{
				if(gearBaseData.recipe[i].num > SimItemUtil.GetEquipSoulNumber(gearBaseData.recipe[i].itemId))
				{
					_soulParam[i]._labelMySoul.color = Color.red;
					_soulParam[i]._labelMySoulText.color = Color.red;
					ret = false;
				}
			}
			return ret;
		}

		public bool CheckNeedGold(SimJsonOrbRecipeData recipeData, int level = 1)
		{
			SimJsonOrbLevelBaseData gearBaseData = SimBaseDataUtil.GetOrbLevelBaseData(recipeData.id, level);
			
			bool ret = true;
			// Unlike the gear overload, a zero cost passes here.
			if (gearBaseData.gold > SimParamManager.jsonHome.userParam.gold)
			{
				_labelNeedGold.color = Color.red;
				ret = false;
			}
			return ret;
		}

		public bool CheckRecipe(SimJsonRecipeData[] recipeData, int level = 1)
		{
			bool ret = true;
			// Rows are matched to the array by position, so the array must be in the same order
			// used by Setup.
			for (int i = 0; i < recipeData.Length; i++)
			{
				if (recipeData[i].num > SimItemUtil.GetEquipSoulNumber(recipeData[i].itemId))
				{
					_soulParam[i]._labelMySoul.color = Color.red;
					_soulParam[i]._labelMySoulText.color = Color.red;
					ret = false;
				}
			}
			return ret;
		}

		public bool CheckNeedGold(int gold, int level = 1)
		{			
			bool ret = true;
			if (gold > SimParamManager.jsonHome.userParam.gold)
			{
				_labelNeedGold.color = Color.red;
				ret = false;
			}
			return ret;
		}

	}
}
