/*
 * Builds and tears down the UI for an equipment strengthening animation: the result panel, a gear
 * or moncore strength preview, an EXP gauge, the add and base composition animations, a
 * background, a skip button, and the success and limit animations. cmdCreate is a phase-driven
 * loader. Phase 0 starts async loads of every prefab. Phase 1 waits for all of them and then
 * instantiates the shared pieces. Phase 2 or 3 adds the normal or great success animation, and
 * phase 4 adds the limit animation only when the limit flag is set. Setup must run after phase 1,
 * because it reads the hunter models from the base animation. release_ destroys whatever was
 * created and is shared by cmdRelease and OnDestroy.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimStrengthAnimView : SimPanelView {
		/// <summary>
		/// Each value is an index into ResourceNames and requests_, so the order here must match
		/// the order of the path array. Num is the element count used to size both arrays.
		/// </summary>
		private enum ResourceType
		{
			CompositionResult,
			EquipGearStrength,
			EqupGearExpGauge,
			AddAnim,
			BaseAnim,
			LimitAnim,
			SuccessAnim,
			GreateSuccessAnim,
			BG,
			SkipButton,
			EquipMoncoreStrength,
			Num
		}
		
		/// <summary>
		/// One load request per ResourceType, created in phase 0 and polled in phase 1 until every
		/// request reports isDone.
		/// </summary>
		private DRAROTEC.SysResourceRequest[] requests_;
		private SimUIEquipGearStrength equipGearStrength_;
		private SimUIEquipMoncoreStrength equipMoncoreStrength_;
		private SimUIEquipGearExpGauge equipGearExpGauge_;
		private SimUICompositionResult compositionResult_;
		private SimUICompositionAdd compositionAdd_;
		private SimUICompositionBase compositionBase_;
		private SimUICompositionSuccess compositionSuccess_;
		private SimUICompositionSuccess compositionLimit_;
		private GameObject compositionBg_;
		/// <summary>
		/// The constructor fixes these two flags. isGreate_ picks phase 3 over phase 2, and
		/// isLimit_ adds phase 4 and raises the previewed exceedLimit by one.
		/// </summary>
		private bool isGreate_;
		private bool isLimit_;
		/// <summary>
		/// Holds seconds, not frames: a frame offset divided by the add animation clip's frame rate
		/// in phase 1. It stays 0 if no material gear slot is filled.
		/// </summary>
		private float baseAnimStartFrame_;
		
		private SimUIButton skipButton_;
		
		
		/// <summary>
		/// Paths are listed in ResourceType order, and the array length is fixed to Num, so adding
		/// a resource means extending both together.
		/// </summary>
		private string[] ResourceNames = new string[(int)ResourceType.Num] {
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/composition_result_strengthen.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimEquipGearStrengthen.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimEqupGearExpGauge.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/composition_add.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/composition_base_3d.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/composition_over_limit.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/conposition_success.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/conposition_great_success.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimBgComposition.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimAnimSkipButton.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Moncore/SimEquipMoncoreStrengthen.prefab",
		};
		
		public SimStrengthAnimView(bool isGreate, bool isLimit)
		{
			isGreate_ = isGreate;
			isLimit_ = isLimit;
		}

		public SimUICompositionResult compositionResult
		{
			get
			{
				return compositionResult_;
			}
		}

		public SimUIEquipGearStrength equipGearStrength
		{
			get
			{
				return equipGearStrength_;
			}
		}

		public SimUIEquipMoncoreStrength equipMoncoreStrength
		{
			get
			{
				return equipMoncoreStrength_;
			}
		}

		public SimUIEquipGearExpGauge equipGearExpGauge
		{
			get
			{
				return equipGearExpGauge_;
			}
		}

		public SimUICompositionAdd compositionAdd
		{
			get
			{
				return compositionAdd_;
			}
		}

		public SimUICompositionBase compositionBase
		{
			get
			{
				return compositionBase_;
			}
		}

		public SimUICompositionSuccess compositionSuccess
		{
			get
			{
				return compositionSuccess_;
			}
		}

		public SimUICompositionSuccess compositionLimit
		{
			get
			{
				return compositionLimit_;
			}
		}

		public float baseAnimStartFrame
		{
			get
			{
				return baseAnimStartFrame_;
			}
		}

		public GameObject compositionBg
		{
			get
			{
				return compositionBg_;
			}
		}

		public SimUIButton skipButton
		{
			get
			{
				return skipButton_;
			}
		}

		/// <summary>
		/// Picks the hunter model slot from the gear: weapons go to the weapon slot, and kinds 101,
		/// 102 and 103 go to helmet, armor and gauntlet. Any other kind returns without configuring
		/// a model. compositionBase_ is null until cmdCreate phase 1 has run.
		/// </summary>
		public void Setup(SimJsonGearData gearData, int weaponId, int gender)
		{
			SimUIHunterModel hunter;
			if (SimHunterUtil.IsWeapon(gearData.id)) {
				hunter = compositionBase_.GetHunterModel(SimDetailHunterPosition.Weapon);
			} else {
				int kind = SimHunterUtil.GetGearKind(gearData.id);
				switch(kind)
				{
				case 101:
					hunter = compositionBase_.GetHunterModel(SimDetailHunterPosition.Helmet);
					break;
				case 102:
					hunter = compositionBase_.GetHunterModel(SimDetailHunterPosition.Armor);
					break;
				case 103:
					hunter = compositionBase_.GetHunterModel(SimDetailHunterPosition.Gauntlet);
					break;
				default:
					return;
				}
			}

			// The layer and gear detail are applied only after a slot was found, since the default
			// case has already returned.
			hunter.layerName = SimHunterUtil.GetCullingLayerName(0);
			hunter.SetupGearDetail(gearData.id, weaponId, gender, -1, null, false);
		}

		/// <summary>
		/// This is re-entered while it has not finished. Phase 1 returns early while any load is
		/// pending, and each later phase advances phase or calls Done, which ends the sequence.
		/// </summary>
		public override void cmdCreate()
		{
			switch(phase)
			{
			case 0:
				this.requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
				for (int i = 0; i < (int)ResourceType.Num; i++) {
					this.requests_[i] = DRAROTEC.SysResourceLoader.Load(this.ResourceNames[i], DRAROTEC.SysResourceLoadType.Async, false);
				}
				
				++phase;
				break;
			case 1:
				// リソースの準備待ち
				for (int i = 0; i < (int)ResourceType.Num; i++) {
					if (requests_[i].isDone == false) {
						return;
					}
				}

				// The result panel starts hidden, along with its level-up object and success
				// label. Only phase 3 turns the label back on.
				compositionResult_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, this.requests_[(int)ResourceType.CompositionResult].prefab).GetComponent<SimUICompositionResult>();
				compositionResult_.gameObject.SetActive(false);
				compositionResult_.levelUpObject.SetActive(false);
				compositionResult_.successLabel.gameObject.SetActive(false);
				// Gear material in slot 0 selects the gear strength preview. Otherwise, a gem in
				// slot 0 selects the moncore preview. If neither is present, no preview is
				// created, and both preview fields stay null.
				if (SimParamManager.strengthParameter.materialGear[0] != null)
				{
					// 強化画像
					equipGearStrength_ = this.requests_[(int)ResourceType.EquipGearStrength].prefab.InstantiateAsChild(compositionResult_.strengthRoot).GetComponent<SimUIEquipGearStrength>();
					equipGearStrength_.gameObject.SetActive(false);
					equipGearStrength_.root.SetLocalPosition(Vector3.zero);
					
					equipGearStrength_.Setup(SimParamManager.strengthParameter.strengthGear);
					
					// The preview shows the next level together with the exceed limit. For
					// example, level 4 with exceedLimit 2 previews level 5 with exceedLimit 2, or
					// 3 when isLimit_ is set.
					int exceedLimit = SimParamManager.strengthParameter.strengthGear.exceedLimit;
					if (isLimit_ == true)
					{
						exceedLimit = SimParamManager.strengthParameter.strengthGear.exceedLimit + 1;
					}
					equipGearStrength_.SetupStrength(SimGearLevelUtil.CreateGearData(SimParamManager.strengthParameter.strengthGear.id,SimParamManager.strengthParameter.strengthGear.level+1), true, exceedLimit, 0);
				} else if (SimParamManager.strengthParameter.materialGem != null && SimParamManager.strengthParameter.materialGem[0] != null)
				{
					// 強化画像
					equipMoncoreStrength_ = this.requests_[(int)ResourceType.EquipMoncoreStrength].prefab.InstantiateAsChild(compositionResult_.strengthRoot).GetComponent<SimUIEquipMoncoreStrength>();
					equipMoncoreStrength_.gameObject.SetActive(false);
					equipMoncoreStrength_.root.SetLocalPosition(Vector3.zero);
					
					equipMoncoreStrength_.Setup(SimParamManager.strengthParameter.strengthGear);
					equipMoncoreStrength_.SetupMoncore(SimParamManager.strengthParameter.strengthGear);
				}
				
				// EXPゲージ
				equipGearExpGauge_ = this.requests_[(int)ResourceType.EqupGearExpGauge].prefab.InstantiateAsChild(compositionResult_.gaugeRoot).GetComponent<SimUIEquipGearExpGauge>();
				// The gauge is parented under the result panel's gaugeRoot and hidden until the
				// animation needs it.
				equipGearExpGauge_.gameObject.SetActive(false);
				equipGearExpGauge_.root.SetLocalPosition(Vector3.zero);
				
				// コンポジションのアニメーション
				compositionAdd_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, this.requests_[(int)ResourceType.AddAnim].prefab).GetComponent<SimUICompositionAdd>();
				compositionAdd_.gameObject.SetActive(false);
				// Ten material slots are walked. Every slot is passed to compositionAdd_.Setup, so
				// empty slots also get an explicit null.
				for (int i = 0; i < 10; i++)
				{
					if (SimParamManager.strengthParameter.materialGear[i] != null)
					{
						// This is overwritten for each filled gear slot, so the last filled index
						// wins. For example, with baseAdjustFrame 10, addAdjustFrame 5, frameRate
						// 30 and gear in slots 0 to 2, it becomes (10 + 2*5) / 30 ≈ 0.67.
						baseAnimStartFrame_ = (compositionAdd_.baseAdjustFrame + i * compositionAdd_.addAdjustFrame) / compositionAdd_.addAnimation.clip.frameRate;
					}
					
					// Gear takes precedence over a gem in the same slot, and the gem array itself
					// may be null.
					if (SimParamManager.strengthParameter.materialGear[i] != null)
					{
						compositionAdd_.Setup(i, SimParamManager.strengthParameter.materialGear[i] );
					} else if (SimParamManager.strengthParameter.materialGem != null && SimParamManager.strengthParameter.materialGem[i] != null)
					{
						compositionAdd_.Setup(i, SimParamManager.strengthParameter.materialGem[i] );
					} else
					{
						compositionAdd_.Setup(i, (SimJsonGearData)null );
					}
				}
				
				compositionBase_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, this.requests_[(int)ResourceType.BaseAnim].prefab).GetComponent<SimUICompositionBase>();
				
				compositionBg_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, this.requests_[(int)ResourceType.BG].prefab);
				
				skipButton_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.TopRight, this.requests_[(int)ResourceType.SkipButton].prefab).GetComponent<SimUIButton>();
				
				// Only one of the two success prefabs is instantiated, although phase 0 loaded
				// both.
				if (isGreate_ == false)
				{
					phase = 2;
				}
				else
				{
					phase = 3;
				}
				
				
				break;
			case 2:
				// 成功アニメのリソースを読む
				compositionSuccess_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, this.requests_[(int)ResourceType.SuccessAnim].prefab).GetComponent<SimUICompositionSuccess>();
				// The animation is stopped and the object hidden, so the success effect does not
				// play until it is explicitly started.
				compositionSuccess_.successAnimation.Stop();
				compositionSuccess_.gameObject.SetActive(false);
				
				if (isLimit_ == true)
				{
					phase = 4;
				} else
				{
					Done(null);
				}
				break;
			case 3:
				// 大成功アニメのリソースを読む
				compositionSuccess_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, this.requests_[(int)ResourceType.GreateSuccessAnim].prefab).GetComponent<SimUICompositionSuccess>();
				compositionSuccess_.successAnimation.Stop();
				compositionSuccess_.gameObject.SetActive(false);
				// The great success path is the only one that reveals the result panel's success
				// label.
				compositionResult_.successLabel.gameObject.SetActive(true);
				
				if (isLimit_ == true)
				{
					phase = 4;
				} else
				{
					Done(null);
				}
				break;
			case 4:
				// 限界突破アニメのリソースを読む
				compositionLimit_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, this.requests_[(int)ResourceType.LimitAnim].prefab).GetComponent<SimUICompositionSuccess>();
				compositionLimit_.successAnimation.Stop();
				compositionLimit_.gameObject.SetActive(false);
				
				
				Done(null);
				break;
			default:
				break;
			}
		}
		
		/// <summary>
		/// Destroys all created objects and then reports completion through Done.
		/// </summary>
		public override void cmdRelease ()
		{
			release_();
			Done(null);
		}
		
		/// <summary>
		/// Releasing here as well covers views that are destroyed without cmdRelease. The null
		/// checks in release_ let it run after an earlier release.
		/// </summary>
		protected override void OnDestroy()
		{
			release_();

			base.OnDestroy();
		}
		
		/// <summary>
		/// The strength previews and the gauge are children of the result panel's roots, and they
		/// are destroyed before the result panel itself.
		/// </summary>
		protected void release_()
		{
			// 装備強化
			if (equipGearStrength_ != null)
			{
				GameObject.Destroy(equipGearStrength_.gameObject);
				equipGearStrength_ = null;
			}
			
			// 護石強化
			if (equipMoncoreStrength_ != null)
			{
				GameObject.Destroy(equipMoncoreStrength_.gameObject);
				equipMoncoreStrength_ = null;
			}
			
			if (equipGearExpGauge_ != null)
			{
				GameObject.Destroy(equipGearExpGauge_.gameObject);
				equipGearExpGauge_ = null;
			}
			
			if (compositionAdd_ != null)
			{
				GameObject.Destroy(compositionAdd_.gameObject);
				compositionAdd_ = null;
			}
			
			if (compositionBase_ != null)
			{
				GameObject.Destroy(compositionBase_.gameObject);
				compositionBase_ = null;
			}
			
			if (compositionSuccess_ != null)
			{
				GameObject.Destroy(compositionSuccess_.gameObject);
				compositionSuccess_ = null;
			}
			
			if (compositionLimit_ != null)
			{
				GameObject.Destroy(compositionLimit_.gameObject);
				compositionLimit_ = null;
			}
			
			if (compositionResult_ != null)
			{
				GameObject.Destroy(compositionResult_.gameObject);
				compositionResult_ = null;
			}
			
			if (compositionBg_ != null)
			{
				// Unlike the other fields, compositionBg_ is not set to null after its destroy
				// call.
				GameObject.Destroy(compositionBg_);
			}

			if (skipButton_ != null)
			{
				GameObject.Destroy(skipButton_.gameObject);
				skipButton_ = null;
			}
		}
	}
}
