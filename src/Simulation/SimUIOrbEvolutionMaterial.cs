/*
 * Fills the material panel of the orb evolution screen with one slot per recipe line, showing item
 * name, needed and owned counts, the gold cost and an icon. Setup colors each slot white or red by
 * comparing owned stock with the needed amount. SetupIcon creates the icon for each line's item
 * type and keeps the select button only for orb lines. MaterialButtonDisplay later hides or shows
 * those buttons from the selection counts in SimOrbEvolutionWindow.orbEvoParam. The serialized
 * arrays are indexed by recipe line, so they need at least as many entries as the longest recipe.
 */
using UnityEngine;
using DRAROTEC;


namespace Simulation 
{
	public class SimUIOrbEvolutionMaterial : MonoBehaviour
	{
		[SerializeField]
		private GameObject[]					_materialObject;
		[SerializeField]
		private SimUIButton[]					_materialButton;
		[SerializeField]
		private Transform[]						_gearIconRoot;
		[SerializeField]
		private Transform[]						_soulIconRoot;
		[SerializeField]
		private UILabel							_needGoldLabel;
		[SerializeField]
		private UILabel[]						_needNumLabel;
		[SerializeField]
		private UILabel[]						_possessionLabel;
		[SerializeField]
		private UILabel[]						_possessionNumLabel;
		[SerializeField]
		private UILabel[]						_itemNameLabel;
		[SerializeField]
		private UILabel[]						_gearCommentLabel;

		/// <summary>
		/// These icon arrays have MATERIAL_MAX entries; for each line, only the entry of the
		/// matching item type is filled and the rest stay null.
		/// </summary>
		private SimUISoulIcon[]					_soulIcon;		
		private SimUIOrbIcon[]					_orbIcon;
		private SimUIRecipeIcon[]				_recipeIcon;
		private SimUIItemIcon[]					_itemIcon;

		/// <summary>
		/// The orb being evolved; PossesionNum leaves it out of owned orb counts.
		/// </summary>
		private SimJsonOrbData					_orbData;
		private const int MATERIAL_MAX = 6;

		public SimUIButton[] materialButton
		{
			get{return _materialButton;}
		}
		public SimUIOrbIcon[] orbIcon
		{
			get{return _orbIcon;}
		}

		public void Setup(SimJsonOrbEvolutionBaseData evolutionBase, SimJsonOrbData orbData)
		{
			_orbData = orbData;

			// All six slots are hidden first, and only lines with a non-zero amount are shown
			// again below.
			for(int i = 0; i < 6; i++)
			{
				_materialObject[i].SetActive(false);
			}
			
			if(evolutionBase.gold <= SimParamManager.jsonHome.userParam.gold)
			{
				_needGoldLabel.color = Color.white;
			}
			else
			{
				_needGoldLabel.color = Color.red;
			}
			_needGoldLabel.text = evolutionBase.gold.ToString();

			int possessionNum = 0;
			for(int j = 0; j < evolutionBase.recipe.Length; j++)
			{
				// Lines needing zero are left hidden and unlabeled.
				if (evolutionBase.recipe[j].num == 0) continue;

				possessionNum += PossesionNum(evolutionBase.recipe[j]);

				_itemNameLabel[j].text = SimItemUtil.GetItemName(evolutionBase.recipe[j].itemId);

				_materialObject[j].SetActive(true);
				_needNumLabel[j].text = evolutionBase.recipe[j].num.ToString();
				// Example: a line needing 2 orbs with only 1 eligible orb owned turns red.
				if(possessionNum >= evolutionBase.recipe[j].num)
				{
					_possessionLabel[j].color = Color.white;
					_possessionNumLabel[j].color = Color.white;
					_gearCommentLabel[j].color = Color.white;
					_gearCommentLabel[j].text = SysTextData.GetText("equip_select_material_orb");
					_materialButton[j].isEnable = true;
				}
				else
				{
					_possessionLabel[j].color = Color.red;
					_possessionNumLabel[j].color = Color.red;
					_gearCommentLabel[j].color = Color.red;
					_gearCommentLabel[j].text = SysTextData.GetText("equip_select_material_orb_none");
					// The button is disabled when the player owns too few.
					_materialButton[j].isEnable = false;
				}
				_possessionNumLabel[j].text = possessionNum.ToString();
				// Reset so the next line's count starts at zero.
				possessionNum = 0;
			}
		}

		public void SetupIcon(SimJsonOrbEvolutionBaseData evolutionBase)
		{
			_soulIcon  = new SimUISoulIcon[MATERIAL_MAX];
			_orbIcon   = new SimUIOrbIcon[MATERIAL_MAX];
			_recipeIcon= new SimUIRecipeIcon[MATERIAL_MAX];
			_itemIcon  = new SimUIItemIcon[MATERIAL_MAX];


			for(int i=0;i<evolutionBase.recipe.Length;i++)
			{
				if (evolutionBase.recipe[i].num == 0) continue;
				SimItemType itemType = SimItemUtil.GetItemType(evolutionBase.recipe[i].itemId);
				// Hidden for every line; only orb lines turn it back on below, since only they
				// have something to select.
				_materialButton[i].gameObject.SetActive(false);
				if(itemType == SimItemType.Soul)
				{
					_soulIcon[i] = SysGameObjectExtension.InstantiateAsChild(
						SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUISoulIcon.prefab"),
						_gearIconRoot[i]).GetComponent<SimUISoulIcon>();
					_soulIcon[i].Setup(evolutionBase.recipe[i].itemId);
				}
				else if(itemType == SimItemType.Orb)
				{
					_orbIcon[i] = SysGameObjectExtension.InstantiateAsChild(
						SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIOrbIcon.prefab"),
						_gearIconRoot[i]).GetComponent<SimUIOrbIcon>();

					int level = evolutionBase.recipe[i].level;
					// A level of 0 is shown as level 1.
					_orbIcon[i].Setup(evolutionBase.recipe[i].itemId, (level == 0 ? 1 : level), true);

					_materialButton[i].gameObject.SetActive(true);

				}
				else if(itemType == SimItemType.Recipe)
				{
					_recipeIcon[i] = SysGameObjectExtension.InstantiateAsChild(
						SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIRecipeIcon.prefab"),
						_gearIconRoot[i]).GetComponent<SimUIRecipeIcon>();
					_recipeIcon[i].Setup(evolutionBase.recipe[i].itemId);
				}
				else if(itemType == SimItemType.Item)
				{
					_itemIcon[i] = SysGameObjectExtension.InstantiateAsChild(
						SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIItemIcon.prefab"),
						_gearIconRoot[i]).GetComponent<SimUIItemIcon>();
					_itemIcon[i].Setup(evolutionBase.recipe[i].itemId, -1);
				}
			}
		}

		/// <summary>
		/// Returns owned stock for one line. Souls and recipes use the first matching entry in
		/// jsonEquipDatas, or 0, and items use SimItemUtil.GetItemNumber. Orbs count those with the
		/// same id at or above the line's level, skipping the orb being evolved and any orb for
		/// which CheckEquipOrb returns non-null. Other types give 0.
		/// </summary>
		private int PossesionNum(SimJsonRecipeData recipe)
		{
			int possesionNum = 0;
			if (SimItemUtil.GetItemType(recipe.itemId) == SimItemType.Soul) 
			{
				if(SysArrayExtension.Find(SimParamManager.jsonEquipDatas.soul, (p) => {return p.id == recipe.itemId;}) != null)
				{
					possesionNum = SysArrayExtension.Find(SimParamManager.jsonEquipDatas.soul, (p) => {return p.id == recipe.itemId;}).num;
				}
			} 
			else if (SimItemUtil.GetItemType(recipe.itemId) == SimItemType.Orb) 
			{
				foreach(SimJsonOrbData orbdata in SimParamManager.jsonEquipDatas.orb)
				{
					if(_orbData.uniqueId == orbdata.uniqueId) continue;
					if(SimItemUtil.CheckEquipOrb(orbdata.uniqueId) != null) continue;

					if(orbdata.id == recipe.itemId && orbdata.level >= recipe.level)
					{
						possesionNum++;
					}
				}
			} 
			else if (SimItemUtil.GetItemType(recipe.itemId) == SimItemType.Item)
			{
				possesionNum = SimItemUtil.GetItemNumber(recipe.itemId);
			}
			else if (SimItemUtil.GetItemType(recipe.itemId) == SimItemType.Recipe)
			{
				if(SysArrayExtension.Find(SimParamManager.jsonEquipDatas.orbRecipe, (p) => {return p.receiptId == recipe.itemId;}) != null)
				{
					possesionNum = SysArrayExtension.Find(SimParamManager.jsonEquipDatas.orbRecipe, (p) => {return p.receiptId == recipe.itemId;}).num;
				}
			}

			return possesionNum;
		}

		public void MaterialButtonDisplay(SimJsonOrbEvolutionBaseData evolutionBase)
		{
			for(int i = 0; i < evolutionBase.recipe.Length; i++)
			{
				if (evolutionBase.recipe[i].num == 0) continue;
				if (SimItemUtil.GetItemType(evolutionBase.recipe[i].itemId) != SimItemType.Orb) continue;


				// Relies on orbEvoParam.material having an entry at every recipe index, as
				// SimOrbEvolutionWindow.OnInitialize allocates.
				SimOrbEvolutionWindow.SimOrbEvolutionParame.EvolutionMaterial material = SimOrbEvolutionWindow.orbEvoParam.material[i];
				// Example: a line needing 2 with 2 selected hides the button, while 1 selected
				// keeps it visible.
				if(material.selectCount >= evolutionBase.recipe[i].num)
				{
					_materialButton[i].gameObject.SetActive(false);
				}

				if(material.selectCount < evolutionBase.recipe[i].num)
				{
					_materialButton[i].gameObject.SetActive(true);
				}
			}
		}
	}
}
