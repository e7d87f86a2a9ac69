/*
 * Builds the orb crafting panel from four prefabs. It loads them asynchronously, then creates the
 * crafting, soul requirement, recipe requirement and button parts on the window's panel. Each part
 * is set up for one recipe and its level. The start button is enabled only when the soul and gold
 * checks pass and the recipe count is above zero. UpdateView redoes the same setup after a craft,
 * and release_ destroys every part on release or destruction.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// 宝玉錬成View
	public class SimOrbGenerateView : SimPanelView
	{
		/// <summary>
		/// The values index both ResourceNames and requests_, so the order of paths must match this
		/// enum. Num gives the array size.
		/// </summary>
		private enum ResourceType{
			GeberateOrb,
			Soul,
			Button,
			NeedRecipe,
			Num,
		}
		
		private string[] ResourceNames = new string []{
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Orb/SimEquipOrbGenerate.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Arousal/SimEquipIndicateMaterialSoul.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/SimEquipStrengthenBtn.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Orb/SimNeedRecipe.prefab",
		};

		private SimJsonOrbRecipeData recipeData_;
		private int level_;
		/// <summary>
		/// One asynchronous load per ResourceType. Phase 1 instantiates nothing until all of them
		/// are done.
		/// </summary>
		private SysResourceRequest[] requests_;
		
		private SimUIEquipOrbGenerate orbGenerate_;
		private SimUIArousalSoul needSoul_;
		private SimUINeedRecipe needRecipe_;
		private SimUIEquipStrengthBtn generateButton_;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SimOrbGenerateView(SimJsonOrbRecipeData recipeData, int level)
		{
			recipeData_ = recipeData;
			level_ = level;
		}

		/// <summary>
		/// 装備パーツ
		/// </summary>
		public SimUIEquipOrbGenerate orbGenerate
		{
			get { return orbGenerate_; }
		}

		/// <summary>
		/// 必要な魂パーツ
		/// </summary>
		public SimUIArousalSoul needSoul
		{
			get { return needSoul_; }
		}
		
		/// <summary>
		/// 生成ボタン
		/// </summary>
		public SimUIEquipStrengthBtn generateButton
		{
			get { return generateButton_; }
		}

		/// <summary>
		/// ビューを更新
		/// </summary>
		public void UpdateView(SimJsonOrbRecipeData recipeData)
		{
			// Call this only after cmdCreate has finished, since it uses every part it created. It
			// repeats their setup with the new recipe.
			recipeData_ = recipeData;
			orbGenerate_.Setup(recipeData_, SimItemUtil.GetOrbPossession(recipeData_.id, level_), 1);
			needSoul_.Setup(recipeData_, 1);
			// Needs the soul recipe check, the gold check and a count above zero. A count of 0
			// disables the start button even when materials are held.
			generateButton_.startButton.isEnable
				= needSoul_.CheckRecipe(recipeData_, 1) && needSoul_.CheckNeedGold(recipeData_, 1) && recipeData_.num > 0;
			needRecipe_.Setup(recipeData_);
			// The two shortcut buttons depend only on the recipe count, not on materials or gold.
			generateButton_.shortOneButton.isEnable = recipeData_.num > 0;
			generateButton_.shortTwoButton.isEnable = recipeData_.num > 0;
		}
		
		/// <summary>
		/// 実行
		/// </summary>
		public override void cmdCreate()
		{
			switch (phase) {
			//-パーツ読み込み-
			case 0:
				requests_ = new SysResourceRequest[(int)ResourceType.Num];

				for (int i = 0; i < (int)ResourceType.Num; ++i) {
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
				}
				phase++;
				break;
					
			//-インスタンス生成-
			case 1:
				for (int i = 0; i < (int)ResourceType.Num; ++i) {
					// If any load is still pending, this call returns and phase 1 runs again until
					// all are done.
					if (!requests_[i].isDone) {
						return;
					}
				}
				// 宝玉錬成パーツ生成
				orbGenerate_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.GeberateOrb].prefab).GetComponent<SimUIEquipOrbGenerate>();
				orbGenerate_.Setup(recipeData_, SimItemUtil.GetOrbPossession(recipeData_.id, level_), 1);
				
				// 必要魂数
				needSoul_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.Soul].prefab).GetComponent<SimUIArousalSoul>();
				needSoul_.Setup(recipeData_, 1);

				// 必要レシピ
				needRecipe_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.NeedRecipe].prefab).GetComponent<SimUINeedRecipe>();
				needRecipe_.Setup(recipeData_);

				// 生成ボタン
				generateButton_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.Button].prefab).GetComponent<SimUIEquipStrengthBtn>();
				generateButton_.startButton.isEnable = needSoul_.CheckRecipe(recipeData_, 1) && needSoul_.CheckNeedGold(recipeData_, 1) && recipeData_.num > 0;
				// Shortcut costs come from the level base data for this orb and level, not from
				// the recipe object.
				generateButton_.SetupShortRecipe(SimBaseDataUtil.GetLevelBaseData(SimBaseDataUtil.GetOrbBaseData(recipeData_.id), level_).shortRecipe);
				// 文言セット
				generateButton_.SetupButtonLabel(SysTextData.GetText("orb_create_button"),SysTextData.GetText("orb_create_change"),SysTextData.GetText("equip_short_generate"));
					
				Done();
				break;
			}
		}

		/// <summary>
		/// 解放
		/// </summary>
		public override void cmdRelease()
		{
			release_();
			Done();
		}

		/// <summary>
		/// 破棄時処理
		/// </summary>
		protected override void OnDestroy()
		{
			release_();

			base.OnDestroy();
		}

		/// <summary>
		/// Called from both cmdRelease and OnDestroy. Nulling each field after destroying it makes
		/// a second call do nothing.
		/// </summary>
		protected void release_()
		{
			if (orbGenerate_ != null)
			{
				Destroy(orbGenerate_.gameObject);
				orbGenerate_ = null;
			}

			if (needSoul_ != null)
			{
				Destroy(needSoul_.gameObject);
				needSoul_ = null;
			}

			if (generateButton_ != null)
			{
				Destroy(generateButton_.gameObject);
				generateButton_ = null;
			}
			
			if (needRecipe_ != null)
			{
				Destroy(needRecipe_.gameObject);
				needRecipe_ = null;
			}
		}
	}
}
