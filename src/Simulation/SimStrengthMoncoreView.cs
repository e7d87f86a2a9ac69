/*
 * Builds and tears down a panel for strengthening a gear item. cmdCreate works in two phases: it
 * first starts async loads of five prefabs, then, once every load reports done, places each one in
 * the panel and sets up the strength display and buttons from the stored gear data. Read-only
 * properties expose the created components to other code. release_ runs from both cmdRelease and
 * OnDestroy, and MaterialGearIconSetup keeps the material icons in step with the gem slots in the
 * shared strength parameters.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimStrengthMoncoreView : SimPanelView
    {
        SysResourceRequest[] requests_;
        private SimUIEquipMoncoreStrength equipMoncoreStrength_;
        private SimUIEquipGearExpGauge equipGearExpGauge_;
        private SimUIEquipMaterialGear equipMaterialGear_;
        private SimUIEquipStrengthBtn equipStrengthButton_;
        private SimUIButton randomButton_;
        private SimJsonGearData originGearData_;

        private bool isBaseChange_;

        /// <summary>
        /// Each value indexes both requests_ and ResourceNames, so the two must stay in the same
        /// order; Num is the count, 5, and sizes the request array.
        /// </summary>
        private enum ResourceType
        {
            EquipRandomButton,
            EquipGearStrength,
            EqupGearExpGauge,
            EquipIndicateMaterialGear,
            EquipStrengthenBtn,
            Num
        };
        
        /// <summary>
        /// A new prefab needs a path here and an enum value before Num at the same position, or the
        /// load loop reads a wrong or missing path.
        /// </summary>
        private string[] ResourceNames =
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimEquipRandomButton.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/Moncore/SimEquipMoncoreStrengthen.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimEqupGearExpGauge.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/Moncore/SimEquipIndicateMaterialMoncore.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/SimEquipStrengthenBtn.prefab"
        };

        /// <summary>
        /// One icon object per material slot, matched by index with materialGem and gearIconRoot,
        /// so materialGem may hold at most 10 entries.
        /// </summary>
        GameObject[] goIcon_ = new GameObject[10];
        /// <summary>
        /// isBaseButton is kept until phase 1 and then decides whether the change button is shown.
        /// </summary>
        public SimStrengthMoncoreView(SimJsonGearData gearData, bool isBaseButton = true)
        {
            originGearData_ = gearData;
            isBaseChange_ = isBaseButton;
        }

        public SimJsonGearData originGearData
        {
            get { return originGearData_; }
        }

        public SimUIEquipMoncoreStrength equipMoncoreStrength
        {
            get { return equipMoncoreStrength_; }
        }

        public SimUIEquipGearExpGauge equipGearExpGauge
        {
            get { return equipGearExpGauge_; }
        }

        public SimUIEquipMaterialGear equipMaterialGear
        {
            get { return equipMaterialGear_; }
        }

        public SimUIEquipStrengthBtn equipStrengthButton
        {
            get { return equipStrengthButton_; }
        }

        public SimUIButton randomButton
        {
            get { return randomButton_; }
        }

        public GameObject[] goMaterialIcon
        {
            get { return goIcon_; }
        }

        /// <summary>
        /// This is called repeatedly and steps through phase. Phase 0 queues every load and
        /// advances. Phase 1 polls, and Done(null) reports completion only after all components are
        /// built.
        /// </summary>
        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    {
                        requests_ = new SysResourceRequest[(int)ResourceType.Num];
                        
                        for (int i = 0; i < (int)ResourceType.Num; ++i) {
                            requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
                        }
                        ++phase;
                    }
                    break;
                case 1:
                    {
                        for (int i = 0; i < (int)ResourceType.Num; ++i)
                        {
                            // If any request is still pending, the method returns without
                            // advancing, so the next call checks all five again.
                            if (!requests_[i].isDone)
                                return;
                        }
                        randomButton_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopLeft, requests_[(int)ResourceType.EquipRandomButton].prefab).GetComponent<SimUIButton>();                        
                        equipMoncoreStrength_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.EquipGearStrength].prefab).GetComponent<SimUIEquipMoncoreStrength>();                        
                        equipMoncoreStrength_.Setup(originGearData_);
                        // The preview takes a new gear data with the original's id and a level and
                        // exp derived from the original plus strengthParameter.getExp, so the
                        // display shows the result of strengthening while originGearData_ stays
                        // unchanged.
                        equipMoncoreStrength_.SetupStrength(SimGearLevelUtil.CreateGearData(originGearData_.id, SimGearLevelUtil.getLevelExp_(originGearData_, SimParamManager.strengthParameter.getExp)), true, 0, 0);
                        equipGearExpGauge_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.EqupGearExpGauge].prefab).GetComponent<SimUIEquipGearExpGauge>();
                        equipMaterialGear_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.EquipIndicateMaterialGear].prefab).GetComponent<SimUIEquipMaterialGear>();
                        equipStrengthButton_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.EquipStrengthenBtn].prefab).GetComponent<SimUIEquipStrengthBtn>();
                        // The change button appears only when the view was built with isBaseButton
                        // true; the gem reset button is always shown.
                        equipStrengthButton_.changeButton.isDisplay = isBaseChange_;
                        equipStrengthButton_.gemResetButton.isDisplay = true;
                        equipStrengthButton_.SetupButtonLabel(SysTextData.GetText("equip_streng_start"), SysTextData.GetText("equip_streng_change"), SysTextData.GetText("equip_short_strength"));
                        Done(null);
                    }
                    break;
            }
        }

        public override void cmdRelease()
        {
            release_();
            Done(null);
        }

        protected override void OnDestroy()
        {
            release_();
            base.OnDestroy();
        }

        /// <summary>
        /// Each field is checked for null and then cleared. This covers a release that runs before
        /// phase 1 has built anything, and running both cmdRelease and OnDestroy, because the
        /// second pass finds nulls and does nothing.
        /// </summary>
        protected void release_()
        {
            if (equipMoncoreStrength_ != null)
            {
                Destroy(equipMoncoreStrength_.gameObject);
                equipMoncoreStrength_ = null;
            }
            if (equipGearExpGauge_ != null)
            {
                Destroy(equipGearExpGauge_.gameObject);
                equipGearExpGauge_ = null;
            }
            if (equipMaterialGear_ != null)
            {
                Destroy(equipMaterialGear_.gameObject);
                equipMaterialGear_ = null;
            }
            if (equipStrengthButton_ != null)
            {
                Destroy(equipStrengthButton_.gameObject);
                equipStrengthButton_ = null;
            }
            if (randomButton_ != null)
            {
                Destroy(randomButton_.gameObject);
                randomButton_ = null;
            }
        }
        /// <summary>
        /// Needs cmdCreate to have finished, since it reads equipMaterialGear_.gearIconRoot. A
        /// filled slot reuses its existing icon or creates one, and an empty slot destroys the icon
        /// and clears its entry, so calling this after each change to materialGem keeps the icons
        /// in step.
        /// </summary>
        public void MaterialGearIconSetup()
        {
            for(int i = 0; i < SimParamManager.strengthParameter.materialGem.Length; ++i)
            {
                if(SimParamManager.strengthParameter.materialGem[i] != null)
                {
                    Transform iconRoot = equipMaterialGear_.gearIconRoot[i];
                    if (goIcon_[i] != null)
                    {
                        goIcon_[i].GetComponent<SimUIGemIcon>().Setup(SimParamManager.strengthParameter.materialGem[i], false);
                    }
                    else
                    {
                        // An icon is created only when the slot has none, so repeated calls don't
                        // stack duplicate icons under the same root.
                        goIcon_[i] = SysGameObjectExtension.InstantiateAsChild(SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGemIcon.prefab"), iconRoot);
                        goIcon_[i].GetComponent<SimUIGemIcon>().Setup(SimParamManager.strengthParameter.materialGem[i], false);
                    }
                }
                else
                {
                    UnityEngine.Object.Destroy(goIcon_[i]);
                    goIcon_[i] = null;
                }
            }
        }
    }
}
