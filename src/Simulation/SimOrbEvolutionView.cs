/*
 * Builds and refreshes the evolution screen's UI for one orb. cmdCreate loads three prefabs
 * asynchronously over two phases, then instantiates a status panel, a material panel and a button
 * bar under this panel. UpdateView re-applies the same setup after the player returns from another
 * window. isEvolutionOrb enables the start button only when every recipe line is met by the
 * selections in SimOrbEvolutionWindow.orbEvoParam or by owned stock, and there is enough gold.
 * release_ destroys the three instances and is reached from both cmdRelease and OnDestroy.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimOrbEvolutionView : SimPanelView
	{
		private SimJsonOrbData				orbData_;
		/// <summary>
		/// Indexes into requests_ and ResourceNames, with Num as the count, so the enum order must
		/// match ResourceNames entry for entry.
		/// </summary>
		private enum ResourceType
		{
			OrbStatus,
			EvolutionMaterial,
			Button,
			Num,
		}
		SysResourceRequest[]									requests_;

		private SimUIOrbStrengthStatus			orbStrength_;
		private SimUIOrbEvolutionMaterial		orbMaterial_;
		private SimUIEquipStrengthBtn			strengthButton_;

		/// <summary>
		/// When false, the change button on the button bar is hidden.
		/// </summary>
		private bool										isBaseChange_;

		string[]											ResourceNames = {
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Orb/SimEquipOrbStrengthen.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Orb/SimOrbEvolutionMaterial.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/SimEquipStrengthenBtn.prefab"
		};

		public	SimOrbEvolutionView(SimJsonOrbData orbData, bool isBaseButton = true)
		{
			orbData_	= orbData;
			isBaseChange_ = isBaseButton;
		}

		public SimUIOrbStrengthStatus orbStrength
		{
			get { return orbStrength_; }
		}

		public SimUIOrbEvolutionMaterial orbMaterial
		{
			get { return orbMaterial_; }
		}

		public SimUIEquipStrengthBtn strengthButton
		{
			get { return strengthButton_; }
		}

		/// <summary>
		/// Unlike cmdCreate, this does not rebuild the material panel; it only toggles its select
		/// buttons from the current selection counts.
		/// </summary>
		public void UpdateView(SimJsonOrbData orbData)
		{
			orbData_ = orbData;
			orbStrength_.SetupEvolution(orbData_);
			strengthButton_.startButton.isEnable = isEvolutionOrb();

			orbMaterial_.MaterialButtonDisplay(orbData_.GetBaseData().evolution);
			SimJsonOrbBaseData OrbData = SimBaseDataUtil.GetOrbBaseData(orbData.id);
			// Skips only the short-recipe setup when there is no base data or no short recipe; the
			// updates above have already run.
			if (OrbData == null) return;
			if (OrbData.evolution.shortRecipe == null) return;
			strengthButton_.SetupShortRecipe(OrbData.evolution.shortRecipe);
		}

		public override void cmdCreate()
		{
			// Called repeatedly until Done(); phase 0 starts the loads and phase 1 polls them.
			switch(phase)
			{
			case 0:
				requests_	= new SysResourceRequest[(int)ResourceType.Num];
				for(int i = 0; i < (int)ResourceType.Num; ++i)
				{
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
				}
				phase++;
				break;
			case 1:
				for(int i = 0; i < (int)ResourceType.Num; ++i)
				{
					// Returns without advancing phase, so the next call checks all three requests
					// again.
					if(!requests_[i].isDone) return;
				}
				orbStrength_ = SysUIPanelManager.Instantiate2d(this.panelId,SysUIAnchorType.Top,requests_[(int)(ResourceType.OrbStatus)].prefab).GetComponent<SimUIOrbStrengthStatus>();
				orbStrength_.SetupEvolution(orbData_);

				orbMaterial_ = SysUIPanelManager.Instantiate2d(this.panelId,SysUIAnchorType.Top,requests_[(int)(ResourceType.EvolutionMaterial)].prefab).GetComponent<SimUIOrbEvolutionMaterial>();
				orbMaterial_.Setup(this.orbData_.GetBaseData().evolution, orbData_);
				orbMaterial_.SetupIcon(this.orbData_.GetBaseData().evolution);

				strengthButton_ = SysUIPanelManager.Instantiate2d(this.panelId,SysUIAnchorType.Top,requests_[(int)(ResourceType.Button)].prefab).GetComponent<SimUIEquipStrengthBtn>();
				strengthButton_.startButton.isEnable = isEvolutionOrb();
				strengthButton_.changeButton.isDisplay = isBaseChange_;
				strengthButton_.shortOneButton.isDisplay = false;
				strengthButton_.shortTwoButton.isDisplay = false;
				strengthButton_.SetupButtonLabel(SysTextData.GetText("equip_evolution_start"),
				                                 SysTextData.GetText("equip_evolution_change"),
				                                 SysTextData.GetText("equip_short_evolution"));

				SimJsonOrbBaseData OrbData = SimBaseDataUtil.GetOrbBaseData(orbData_.id);
				if (OrbData != null && OrbData.evolution.shortRecipe != null)
				{
					strengthButton_.SetupShortRecipe(OrbData.evolution.shortRecipe);
				}


				Done();
				break;
			}
		}

		/// <summary>
		/// Returns false at the first recipe line that is not met, and also when gold is below the
		/// evolution cost. Orb lines compare against the selection count at the same index in
		/// orbEvoParam.material, and soul and item lines against owned counts. Any other item type
		/// fails at once. Example: a line needing 2 orbs with only 1 selected gives false.
		/// </summary>
		public bool isEvolutionOrb()
		{
			bool isResult = true;
			int cnt = 0;
			foreach(SimJsonRecipeData recipe in this.orbData_.GetBaseData().evolution.recipe)
			{
				if(SimItemUtil.GetItemType(recipe.itemId) == SimItemType.Orb)
				{
					if(recipe.num > SimOrbEvolutionWindow.orbEvoParam.material[cnt].selectCount)
					{
						isResult = false;
						break;
					}
				}
				else if(SimItemUtil.GetItemType(recipe.itemId) == SimItemType.Soul)
				{
					if(recipe.num > SimItemUtil.GetEquipSoulNumber(recipe.itemId))
					{
						isResult = false;
						break;
					}
				}
				else if(SimItemUtil.GetItemType(recipe.itemId) == SimItemType.Item)
				{
					if(recipe.num > SimItemUtil.GetItemNumber(recipe.itemId))
					{
						isResult = false;
						break;
					}
				}
				else
				{
					isResult = false;
					break;
				}
				// cnt follows the recipe index, because every path that skips this increment also
				// leaves the loop.
				++cnt;
			}
			if(SimParamManager.jsonHome.userParam.gold < this.orbData_.GetBaseData().evolution.gold)
			{
				isResult = false;
			}

			return isResult;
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
		/// Each instance is nulled after Destroy, so the second call from OnDestroy after
		/// cmdRelease does nothing.
		/// </summary>
		protected void release_()
		{
			if(orbStrength_ != null)
			{
				GameObject.Destroy(orbStrength_.gameObject);
				orbStrength_ = null;
			}
			if(orbMaterial_ != null)
			{
				GameObject.Destroy(orbMaterial_.gameObject);
				orbMaterial_ = null;
			}
			if(strengthButton_ != null)
			{
				GameObject.Destroy(strengthButton_.gameObject);
				strengthButton_ = null;
			}
			
		}
	}
}
