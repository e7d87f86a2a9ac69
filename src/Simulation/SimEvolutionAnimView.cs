/*
 * Drives the gear evolution result screen. cmdCreate loads six UI prefabs asynchronously and, over
 * three phases, creates them under the panel, fills the result and add panels from
 * SimParamManager.evolutionParameter, and hides most of them. The public getters return those
 * instances, so each stays null until its phase has run. Setup and SetupEvolution put gear onto a
 * hunter model inside compositionBase_, before and after evolution, so they work only after phase
 * 1 has created it. cmdRelease and OnDestroy both call release_, which destroys whatever was
 * created.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// 進化結果表示
    /// </summary>
    public class SimEvolutionAnimView : SimPanelView
    {
		public SimUIEvolutionResult evolutionResult{ get{ return evolutionResult_; } }
		public SimUIEvolutionAdd evolutionAdd{ get{ return evolutionAdd_; } }
		public SimUICompositionBase compositionBase{ get{ return compositionBase_; } }
		public SimUICompositionSuccess compositionMessage{ get{ return compositionMessage_; } }
		public GameObject compositionBg{ get{ return compositionBg_; } }
		public SimUIButton skipButton{ get{ return skipButton_; } }
	    
		private SysResourceRequest[] requests_;
		private SimUIEvolutionResult evolutionResult_;
		private SimUIEvolutionAdd evolutionAdd_;
	    private SimUICompositionBase compositionBase_;
		private SimUICompositionSuccess compositionMessage_;
	    private GameObject compositionBg_;
		private SimUIButton skipButton_;

		/// <summary>
		/// Indexes both requests_ and ResourceNames, and Num is the count, so a new entry goes
		/// before Num and its path goes at the same position in ResourceNames.
		/// </summary>
		private enum ResourceType
		{
			CompositionResult,
			AddAnim,
			BaseAnim,
			MessageAnim,
			BG,
			SkipButton,
			Num,
		}

		/// <summary>
		/// Paths are listed in ResourceType order, and the array size is fixed to Num, so a missing
		/// or extra path fails to compile.
		/// </summary>
		private string[] ResourceNames = new string[ (int)ResourceType.Num ]{
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Evolution/composition_result_evolve.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Evolution/composition_evolution_add.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Evolution/composition_evolution_base.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Evolution/composition_evolution_message.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimBgComposition.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimAnimSkipButton.prefab",
		};

		/// <summary>
		/// Picks the model slot from the gear. Weapons use the Weapon slot; otherwise gear kinds
		/// 101, 102 and 103 map to Helmet, Armor and Gauntlet. Any other kind returns without
		/// touching a model.
		/// </summary>
		public void Setup(SimJsonGearData gearData, int weaponId, int gender)
		{
			SimUIHunterModel hunterModel;
			if (SimHunterUtil.IsWeapon (gearData.id)) {
				hunterModel = compositionBase_.GetHunterModel(SimDetailHunterPosition.Weapon);
			} else {
				int gearKind = SimHunterUtil.GetGearKind (gearData.id);
				switch (gearKind) {
				case 101:
					hunterModel = compositionBase_.GetHunterModel(SimDetailHunterPosition.Helmet);
					break;
				case 102:
					hunterModel = compositionBase_.GetHunterModel(SimDetailHunterPosition.Armor);
					break;
				case 103:
					hunterModel = compositionBase_.GetHunterModel(SimDetailHunterPosition.Gauntlet);
					break;
				default:
					return;
				}
			}
			hunterModel.layerName = SimHunterUtil.GetCullingLayerName (0);
			hunterModel.SetupGearDetail(gearData.id, weaponId, gender, -1, null, false);
		}

        /// <summary>
        /// Uses the same slot choice as Setup, but on the evolve models of compositionBase_, and it
        /// also rewinds the base animation.
        /// </summary>
        public void SetupEvolution(SimJsonGearData gearData, int weaponId, int gender)
		{
			SimUIHunterModel hunterModel;
			if (SimHunterUtil.IsWeapon (gearData.id)) {
				hunterModel = compositionBase_.GetEvolveModel (SimDetailHunterPosition.Weapon);
			} else {
				int gearKind = SimHunterUtil.GetGearKind (gearData.id);
				switch (gearKind) {
				case 101:
					hunterModel = compositionBase_.GetEvolveModel (SimDetailHunterPosition.Helmet);
					break;
				case 102:
					hunterModel = compositionBase_.GetEvolveModel (SimDetailHunterPosition.Armor);
					break;
				case 103:
					hunterModel = compositionBase_.GetEvolveModel (SimDetailHunterPosition.Gauntlet);
					break;
				default:
					return;
				}
			}
			hunterModel.layerName = SimHunterUtil.GetCullingLayerName (0);
			hunterModel.SetupGearDetail(gearData.id, weaponId, gender, -1, null, false);
			// Rewinds the composition_evolution_base clip to its start, so playback begins from
			// the first frame.
			compositionBase_.baseAnimation["composition_evolution_base"].time = 0f;
        }

        /// <summary>
        /// Phase 0 requests every prefab at once. Phase 1 polls the requests and returns early
        /// while any is unfinished, leaving phase at 1 so a later call checks again. Phase 2
        /// creates the message panel and reports Done.
        /// </summary>
        public override void cmdCreate()
        {
			switch (phase)
			{
			case 0:
				{
					requests_ = new SysResourceRequest[ (int)ResourceType.Num ];
					for (int i = 0; i < (int)ResourceType.Num; ++i) {
						requests_ [i] = DRAROTEC.SysResourceLoader.Load(ResourceNames [i], SysResourceLoadType.Async, false);
					}

					phase = 1;
				}
				break;
			case 1:
				for(int i = 0; i < (int)ResourceType.Num; ++i){
					if (!requests_ [i].isDone) {
						return;
					}
				}
				evolutionResult_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_ [(int)ResourceType.CompositionResult].prefab)
						.GetComponent<SimUIEvolutionResult>();
				// The result panel compares the evolved gear with the first evolution entry in the
				// original gear's base data.
				var originalGearParameter = SimBaseDataUtil.GetBaseData(SimParamManager.evolutionParameter.originalGear).evolution[0];
				evolutionResult_.Setup(SimParamManager.evolutionParameter.evolutionGear, originalGearParameter);
				// The result panel and its rarity, burst and ability parts all start hidden.
				evolutionResult_.gameObject.SetActive(false);
                evolutionResult_.rarityUpObjct.SetActive(false);
                evolutionResult_.burstObject.SetActive(false);
                evolutionResult_.abilityObjct.SetActive(false);

				evolutionAdd_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_ [(int)ResourceType.AddAnim].prefab)
						.GetComponent<SimUIEvolutionAdd>();
				evolutionAdd_.gameObject.SetActive(false);
				// Calls evolutionAdd_.Setup for indices 0 through 5, each time with the same
				// original gear.
				for (int num = 0; num < 6; num++) {
					evolutionAdd_.Setup(num, SimParamManager.evolutionParameter.originalGear);
				}

				compositionBase_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_ [(int)ResourceType.BaseAnim].prefab)
						.GetComponent<SimUICompositionBase>();
				compositionBg_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_ [(int)ResourceType.BG].prefab);
                // The skip button is anchored at the top right, while every other piece is
                // centered.
                skipButton_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.TopRight, requests_ [(int)ResourceType.SkipButton].prefab)
                    .GetComponent<SimUIButton>();
                phase = 2;
				break;
			case 2:
				compositionMessage_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_ [(int)ResourceType.MessageAnim].prefab)
					.GetComponent<SimUICompositionSuccess>();
				// The success animation is stopped and the message hidden before Done, so nothing
				// plays when it is created.
				compositionMessage_.successAnimation.Stop();
				compositionMessage_.gameObject.SetActive(false);
				Done();
				break;
			}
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
        /// Each field is null-checked, so a release before cmdCreate has finished, or a second call
        /// from OnDestroy after cmdRelease, skips pieces that were never created. Most fields are
        /// also set to null after their object is destroyed.
        /// </summary>
        protected void release_()
        {
            if (evolutionAdd_ != null)
            {
                Destroy(evolutionAdd_.gameObject);
				evolutionAdd_ = null;
            }
            if (compositionBase_ != null)
            {
				Destroy(compositionBase_.gameObject);
                compositionBase_ = null;
            }
            if (compositionMessage_ != null)
            {
				Destroy(compositionMessage_.gameObject);
				compositionMessage_ = null;
            }
            if (evolutionResult_ != null)
            {
				Destroy(evolutionResult_.gameObject);
				evolutionResult_ = null;
            }
            if (compositionBg_ != null)
            {
                Destroy(compositionBg_);
            }

			if (skipButton_ != null) {
				Destroy (skipButton_.gameObject);
				skipButton_ = null;
			}
        }
    }
}
