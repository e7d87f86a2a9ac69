/*
 * Builds the monster level-strengthening screen as a panel view. cmdCreate loads five prefabs
 * asynchronously and waits for all of them. It then instantiates a random button, the
 * strengthening panel, an experience gauge, a material-gear display and a strengthen button. Each
 * is set up from the monster data given to the constructor and from the shared strength
 * parameters, and other code drives them through read-only properties. MaterialGearIconSetup needs
 * cmdCreate to have finished, because it places icons under the material-gear display's roots.
 * cmdRelease and OnDestroy both go through release_, which destroys the instantiated objects.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimStrengthBreedView : SimPanelView
	{
		private SysResourceRequest[] requests_;
		/// <summary>
		/// Position i must match ResourceType value i, because the request array is filled and read
		/// by enum index; Num is 5.
		/// </summary>
		private string[] ResourceNames = new string[]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimEquipRandomButton.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/Breed/SimBreedStrength.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimEqupGearExpGauge.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimEquipIndicateMaterialGear.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/SimEquipStrengthenBtn.prefab",
		};

		private enum ResourceType
		{
			EquipRandomButton,
			SimBreedStrength,
			EqupGearExpGauge,
			EquipIndicateMaterialGear,
			EquipStrengthenBtn,
			Num,
		}

		/// <summary>
		/// isBaseButton is kept in isBaseChange_ and applied to the strengthen button's change
		/// button in phase 1 of cmdCreate.
		/// </summary>
		public SimStrengthBreedView(SimJsonBreedMonsterData breedData, bool isBaseButton = true)
		{
			originBreedData_ = breedData;
			isBaseChange_ = isBaseButton;
		}

		// 育成個体情報.
		public SimJsonBreedMonsterData originBreedData { get { return originBreedData_; } }
		// 魔物育成(レベル強化画面).
		public SimUIBreedStrength breedStrength { get { return breedStrength_; } }
		// 装備素材欠片ゲージ.
		public SimUIEquipGearExpGauge equipGearExpGauge { get { return equipGearExpGauge_; } }
		// 強化用装備アイコン.
		public SimUIEquipMaterialGear equipMaterialGear { get { return equipMaterialGear_; } }
		// 育成強化ボタン.
		public SimUIEquipStrengthBtn equipStrengthButton { get { return equipStrengthButton_; } }
		// ランダムボタン.
		public SimUIButton randomButton { get { return randomButton_; } }
		// アイコンゲームオブジェクト.
		public GameObject[] goMaterialIcon { get { return goIcon_; } }

		//生成.
		public override void cmdCreate()
		{
			switch (phase)
			{
				case 0:
					{
						requests_ = new SysResourceRequest[(int)ResourceType.Num];

						for (int i = 0; i < (int)ResourceType.Num; ++i)
						{
							requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
						}

						++phase;
					}
					break;

				case 1:
					{
						for (int i = 0; i < (int)ResourceType.Num; ++i)
						{
							// Returning leaves phase at 1, so cmdCreate is polled until all five
							// requests are done.
							if (! requests_[i].isDone)
							{
								return;
							}
						}

						// Every prefab is instantiated on this view's panelId; only the random
						// button anchors top-left, and the rest anchor top.
						randomButton_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopLeft, requests_[(int)ResourceType.EquipRandomButton].prefab).GetComponent<SimUIButton>();
						breedStrength_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.SimBreedStrength].prefab).GetComponent<SimUIBreedStrength>();
						breedStrength_.Setup(originBreedData_, null);
						// The panel first gets the original data via Setup. SetupStrength then
						// gives it a breed record for the same id, built from the level experience
						// that SimBreedLevelUtil derives from the original data and
						// strengthParameter.getExp.
						breedStrength_.SetupStrength(SimBreedLevelUtil.CreateBreedData(originBreedData_.id,SimBreedLevelUtil.getLevelExp_(originBreedData_, SimParamManager.strengthParameter.getExp)),true);
						equipGearExpGauge_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.EqupGearExpGauge].prefab).GetComponent<SimUIEquipGearExpGauge>();
						equipMaterialGear_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.EquipIndicateMaterialGear].prefab).GetComponent<SimUIEquipMaterialGear>();
						equipStrengthButton_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.EquipStrengthenBtn].prefab).GetComponent<SimUIEquipStrengthBtn>();
						equipStrengthButton_.changeButton.isDisplay = isBaseChange_;
						// Label text comes from text keys in this order: start, change, then the
						// short strength label.
						equipStrengthButton_.SetupButtonLabel(
							SysTextData.GetText("breed_start_breed"),
							SysTextData.GetText("breed_change_breed"),
							SysTextData.GetText("equip_short_strength"));

						equipStrengthButton_.changeButton.isDisplay = false;

						// Instantiation and setup finish within the same phase-1 call, so Done
						// follows directly.
						Done();
					}
					break;
			}
		}

		//片づけ.
		public override void cmdRelease()
		{
			// Done is reported right after release_, with no waiting phase.
			release_();
			Done();
		}

		// 開放.
		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy();
		}

		// 解放.
		protected void release_()
		{
			// Each object is destroyed through its component's gameObject and its field is nulled,
			// so a later call from OnDestroy skips it.
			if (breedStrength_ != null)
			{
				GameObject.Destroy(breedStrength_.gameObject);
				breedStrength_ = null;
			}

			if (equipGearExpGauge_ != null)
			{
				GameObject.Destroy(equipGearExpGauge_.gameObject);
				equipGearExpGauge_ = null;
			}

			if (equipMaterialGear_ != null)
			{
				GameObject.Destroy(equipMaterialGear_.gameObject);
				equipMaterialGear_ = null;
			}

			if (equipStrengthButton_ != null)
			{
				GameObject.Destroy(equipStrengthButton_.gameObject);
				equipStrengthButton_ = null;
			}

			// The random button is destroyed with the others.
			if (randomButton_ != null)
			{
				GameObject.Destroy(randomButton_.gameObject);
				randomButton_ = null;
			}

		}

		//ダイアログを開く
		public void cmdOpenDialog()
		{
			switch(phase)
			{
				case 0:
					{
						// コンストラクタで渡された引数を取得しダイアログに渡します。
						SimJsonMultiRewardData rewardData = (SimJsonMultiRewardData)args[0];
						// The multi-item dialog is handed to WaitSequence and the phase moves to
						// 1, whose step calls Done.
						WaitSequence(new SimSeqItemMultiDialog(rewardData));
						++phase;
						break;
					}
				//終了通知を親のシーケンスに通知します。
				case 1:
				{
					Done();
					break;
				}
			}
		}

		/// <summary>
		/// Walks every slot of strengthParameter.materialGear. For a non-null entry it either calls
		/// Setup again on the existing goIcon_[i], or instantiates a new gear icon under
		/// gearIconRoot[i], sets it up and marks it isOrb. For a null entry it destroys that slot's
		/// icon and clears it. For example, if slot 2 goes from a gear to null, its icon is
		/// destroyed and goIcon_[2] becomes null.
		/// </summary>
		public void MaterialGearIconSetup()
		{
			for (int i = 0; i < SimParamManager.strengthParameter.materialGear.Length;++i)
			{
				if (SimParamManager.strengthParameter.materialGear[i] != null)
				{
					var iconRoot = equipMaterialGear_.gearIconRoot[i];

					if (goIcon_[i] != null)
					{
						goIcon_[i].GetComponent<SimUIGearIcon>().Setup(SimParamManager.strengthParameter.materialGear[i], false, false);
					}
					else
					{
						goIcon_[i] = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab").InstantiateAsChild(iconRoot);
						goIcon_[i].GetComponent<SimUIGearIcon>().Setup(SimParamManager.strengthParameter.materialGear[i],false, false);
						goIcon_[i].GetComponent<SimUIGearIcon>().isOrb = true;
					}
				}
				else 
				{
					GameObject.Destroy(goIcon_[i]);
					goIcon_[i] = null;
				}
			}
		}
		private SimJsonBreedMonsterData originBreedData_;
		private bool isBaseChange_;
		private SimUIBreedStrength breedStrength_;
		private SimUIEquipGearExpGauge equipGearExpGauge_;
		private SimUIEquipMaterialGear equipMaterialGear_;
		private SimUIEquipStrengthBtn equipStrengthButton_;
		//ボタン
		private SimUIButton randomButton_;
		/// <summary>
		/// Fixed at ten slots, indexed in step with strengthParameter.materialGear and
		/// gearIconRoot.
		/// </summary>
		private GameObject[] goIcon_ = new UnityEngine.GameObject[10];
	}
}
