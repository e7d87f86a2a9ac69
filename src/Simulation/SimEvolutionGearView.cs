/*
 * Builds the evolution confirmation panel for one gear and enables its start button only when
 * every evolution requirement is met. cmdCreate loads four prefabs asynchronously and waits for
 * all of them. It then instantiates the random button, status, material and start button views and
 * calls UpdateView once. UpdateView checks materials, gold, level and awakening against the first
 * evolution entry of the base data. release_ destroys the status and material objects and runs
 * from both cmdRelease and OnDestroy.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// 装備強化確認画面クラス.
	/// </summary>
	public class SimEvolutionGearView : SimPanelView
	{
		/// <summary>
		/// Each value indexes ResourceNames and requests_, and Num sizes the request array, so the
		/// enum order must match the path order.
		/// </summary>
		private enum ResourceType
		{
			EquipRandomButton,		// ランダムボタン
			EvolveStatus,			// ステータス
			EevolveMaterial,		// マテリアル
			EvolveButton,			// ボタン

			Num
		}

		private string[] ResourceNames = new string[]{
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimEquipRandomButton.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Evolution/SimEquipEvolve.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Evolution/SimEquipIndicateMaterialEevolve.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/SimEquipStrengthenBtn.prefab"
		};

		/// <summary>
		/// リソース取得用.
		/// </summary>
		private SysResourceRequest[] requests_;

		/// <summary>
		/// 強化後ビュー.
		/// </summary>
		private SimUIEvolutionStatus evolutionStatus_;
		/// <summary>
		/// マテリアルビュー.
		/// </summary>
		private SimUIEvolutionMaterial evolutinMaterial_;

		/// <summary>
		/// ランダム表示ボタン.
		/// </summary>
		private SimUIButton randomButton_;

		/// <summary>
		/// 強化前装備データ.
		/// </summary>
		private SimJsonGearData originGearData_;

		/// <summary>
		/// 強化開始ボタン.
		/// </summary>
		private SimUIEquipStrengthBtn evolutionButton_;

		/// <summary>
		/// Passed in through the constructor and applied to changeButton.isDisplay once the start
		/// button exists.
		/// </summary>
		private bool isBaseChange_;

		public SimEvolutionGearView(SimJsonGearData gearData, bool isBaseButton = true)
		{
			originGearData_ = gearData;
			isBaseChange_ = isBaseButton;
		}

		/// <summary>強化後ビューを取得</summary>
		public SimUIEvolutionStatus evolutionStatus { get { return evolutionStatus_; } }
		/// <summary>マテリアルビューを取得</summary>
		public SimUIEvolutionMaterial evolutinMaterial { get { return evolutinMaterial_; } }
		/// <summary>強化開始ボタンビューを取得</summary>
		public SimUIEquipStrengthBtn evolutionButton { get { return evolutionButton_; } }
		/// <summary>ランダム表示ボタンビューを取得</summary>
		public SimUIButton randomButton { get { return randomButton_; } }
		public void UpdateView(SimJsonGearData gearData)
		{
			//マテリアル更新
			SimEvolutionMaterial material;

			bool isMaterial = true;
			int i = 0;
			// Without an evolution entry the start button is disabled and nothing else runs,
			// including SetupShortRecipe.
			if (SimBaseDataUtil.GetBaseData (gearData).evolution.Length == 0) {
				evolutionButton_.startButton.isEnable = false;
				return;
			}
			//マテリアル要求値のチェック
			foreach(SimJsonRecipeData map in SimBaseDataUtil.GetBaseData(gearData).evolution[0].recipe) {
				// Recipe entries are paired by position with evolutionParameter.evolutionMaterial,
				// so that array needs at least as many entries as the recipe. Gear items compare
				// against the selected count and souls against owned souls; any other item type
				// fails. For example, needing 3 gear with 2 selected disables the start button.
				material = SimParamManager.evolutionParameter.evolutionMaterial[i];
				if(SimItemUtil.GetItemType(map.itemId) == SimItemType.Gear) {
					if(map.num > material.selectCount) {
						isMaterial = false;
						break;
					}
				} else if(SimItemUtil.GetItemType(map.itemId) == SimItemType.Soul) {
					if(map.num > SimItemUtil.GetEquipSoulNumber(map.itemId)) {
						isMaterial = false;
						break;
					}
				} else {
					isMaterial = false;
					break;
				}
				++i;
			}

			//コストチェック
			if(SimParamManager.jsonHome.userParam.gold < SimBaseDataUtil.GetBaseData(gearData).evolution[0].gold) {
				isMaterial = false;
			}

			// Lvチェック
			if(originGearData_.level < SimGearLevelUtil.getLimitLevelMax(SimBaseDataUtil.GetBaseData(originGearData_), 0)) {
				isMaterial = false;		
			}

			//覚醒チェック
			if (SimBaseDataUtil.GetBaseData (originGearData_).evolution [0].isAwake) {
				if (originGearData_.awakeCount == 0) {
					isMaterial = false;
				}
			}

			// Materials and gold are checked for the gearData argument, while level and awakening
			// use originGearData_ from the constructor.
			evolutionButton_.startButton.isEnable = isMaterial;
			
			// The start button is set before this check; an empty list returns earlier above.
			if (SimBaseDataUtil.GetBaseData (gearData).evolution.Length > 0) {
				evolutionButton_.SetupShortRecipe (SimBaseDataUtil.GetBaseData (gearData).evolution [0].shortRecipe);
			}
		}

		/// <summary>
		/// リソース作成コマンド
		/// </summary>
		public override void cmdCreate()
		{
			switch (phase) {
				//リソースセットと開始
			case 0:
				// One request per ResourceType. Phase 1 returns until every request reports
				// isDone, so no prefab is used before all have loaded.
				requests_ = new SysResourceRequest[(int)ResourceType.Num];

				for (int i = 0; i < (int)ResourceType.Num; ++i) {
					requests_ [i] = SysResourceLoader.Load (ResourceNames [i], SysResourceLoadType.Async, false);
				}

				++phase;
				break;

			//I/O終了待ち
			case 1:
				for (int i = 0; i < (int)ResourceType.Num; ++i) {
					if (!requests_ [i].isDone) {
						return;
					}
				}

				randomButton_ = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.TopLeft, requests_ [(int)ResourceType.EquipRandomButton].prefab).GetComponent<SimUIButton> ();

				//status
				evolutionStatus_ = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.Top, 
					requests_ [(int)ResourceType.EvolveStatus].prefab).GetComponent<SimUIEvolutionStatus> ();
				
				//ステータスのセットアップ
				if (SimBaseDataUtil.GetBaseData (originGearData_).evolution.Length != 0) {
					// Status and material views are set up only when an evolution entry exists.
					evolutionStatus_.Setup (originGearData_, SimBaseDataUtil.GetBaseData (originGearData_).evolution [0]);
					evolutionStatus_.SetupIcon (originGearData_, SimBaseDataUtil.GetBaseData (originGearData_).evolution [0]);
				}
  
				//materail
				evolutinMaterial_ = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.Top, 
					requests_ [(int)ResourceType.EevolveMaterial].prefab).GetComponent<SimUIEvolutionMaterial> ();

  				if (SimBaseDataUtil.GetBaseData (originGearData_).evolution.Length != 0) {
					evolutinMaterial_.Setup (SimBaseDataUtil.GetBaseData (originGearData_).evolution [0]);
					evolutinMaterial_.SetupIcon (SimBaseDataUtil.GetBaseData (originGearData_).evolution [0]);
				}
				
				//強化開始ボタン
				evolutionButton_ = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.Top, requests_ [(int)ResourceType.EvolveButton].prefab).GetComponent<SimUIEquipStrengthBtn> ();
				
				//更新
				UpdateView(originGearData_);
				//ボタンラベル設定
				evolutionButton_.SetupButtonLabel(SysTextData.GetText ("equip_evolution_start"), SysTextData.GetText ("equip_evolution_change"), SysTextData.GetText("equip_short_evolution"));
				// Applied after UpdateView, which does not touch the change button.
				evolutionButton_.changeButton.isDisplay = isBaseChange_;
				Done(null);
				break;
			}
		}

		/// <summary>
		/// コマンドリリース
		/// </summary>
		public override void cmdRelease()
		{
			release_ ();
			
			Done(null);
		}
		
		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		override protected void OnDestroy()
		{
			release_ ();

			base.OnDestroy();
		}

		/// <summary>
		/// 解放.
		/// </summary>
		protected void release_() {
			// Null checks and clearing each field let this run from both cmdRelease and OnDestroy
			// without destroying an object twice.
			if (evolutionStatus_ != null) {
				GameObject.Destroy (evolutionStatus_.gameObject);
				evolutionStatus_ = null;
			}
			
			if (evolutinMaterial_ != null) {
				GameObject.Destroy (evolutinMaterial_.gameObject);
				evolutinMaterial_ = null;
			}

			randomButton_ = null;
 		}
	}
}
