/*
 * Builds the alchemy screen panels and keeps the start button's enabled state in step with the
 * selected materials and the resources held. cmdCreate is polled in phases. The first call starts
 * loading four prefabs; later calls return until every load is done, then each prefab is
 * instantiated, its component cached and set up from the alchemy data, and UpdateView runs once
 * with a count of 1. UpdateView reads the shared SimParamManager.evolutionParameter material
 * slots. release_ destroys whichever panels exist and is reached from both cmdRelease and
 * OnDestroy.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimAlchemyView : SimPanelView
    {

        /// <summary>
        /// Each value indexes both ResourceNames and requests_, so the enum order must match the
        /// path order in ResourceNames; Num sizes the request array and bounds the load loops.
        /// </summary>
        private enum ResourceType
        {
            EquipRandomButton = 0,
            SimAlchemy,
            SimAlchemyMaterial,
            SimAlchemyButton,

            Num,
        };
        /// <summary>
        /// Filled in cmdCreate phase 0, one request per ResourceType value, and polled in phase 1
        /// until all report done.
        /// </summary>
        private SysResourceRequest[] requests_;
        private SimUIAlchemyStatus alchemyStatus_;
        private SimUIAlchemyMaterial alchemyMaterial_;
        /// <summary>
        /// The UI references below stay null until cmdCreate phase 1 instantiates their prefabs,
        /// and release_ sets them back to null after destroying them.
        /// </summary>
        private SimUIButton randomButton_ = null; 
        private SimUIEquipStrengthBtn alchemyButton_ = null;
        private SimJsonAlchemyData alchemyData_ = null;
        private SimUIButton countButton_ = null;


        /// <summary>
        /// Paths are listed in the same order as ResourceType, so
        /// ResourceNames[(int)ResourceType.SimAlchemy] is the status prefab.
        /// </summary>
        private string[] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimEquipRandomButton.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Alchemy/SimAlchemy.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Alchemy/SimAlchemyMaterial.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Alchemy/SimAlchemyButton.prefab",
		};

        /// <summary>
        /// Only stores the data; no panels exist until cmdCreate has finished, so the properties
        /// below return null before then.
        /// </summary>
        public SimAlchemyView(SimJsonAlchemyData alchemyData)
        {
            alchemyData_ = alchemyData;
        }

        public SimUIAlchemyStatus alchemyStatus
        {
            get { return alchemyStatus_; }
        }
        public SimUIAlchemyMaterial alchemyMaterial
        {
            get { return alchemyMaterial_; }
        }

        public SimUIEquipStrengthBtn alchemyButton
        {
            get { return alchemyButton_; }
        }

        public SimUIButton randomButton
        {
            get { return randomButton_; }
        }

        public SimUIButton countButton
        {
            get { return countButton_; }
        }

        /// <summary>
        /// 画面表示の更新
        /// </summary>
        public void UpdateView(int alchemyCount = 1)
        {
            //必要素材の振り分け
            SimEvolutionMaterial material;
            bool enable = true;

            // i walks the shared evolutionMaterial slots in step with recipeData, so that array
            // needs at least as many entries as recipeData has.
            int i = 0;
            foreach (SimJsonAlchemyRecipeData data in alchemyData_.recipeData)
            {
                material = SimParamManager.evolutionParameter.evolutionMaterial[i];

                // A recipe entry with zero or several item ids is checked against the count of
                // materials selected into its slot; for example num 2 at alchemyCount 3 needs
                // selectCount of at least 6.
                if (data.itemId.Length == 0 || data.itemId.Length > 1)
                {
                    if (data.num * alchemyCount > material.selectCount)
                    {
                        enable = false;
                        break;
                    }
                    i++;
                    continue;
                }
                // A single-id entry is checked by its item type against the matching holding; a
                // type outside these five cases leaves enable unchanged.
                switch (SimItemUtil.GetItemType(data.itemId[0]))
                {
                    case SimItemType.Gear:
                        // Gear is judged by how many pieces the player has selected into the slot,
                        // not by how many they own.
                        if (data.num * alchemyCount > material.selectCount)
                        {
                            enable = false;
                        }
                        break;
                    case SimItemType.Soul:
                        if (data.num * alchemyCount > SimItemUtil.GetEquipSoulNumber(data.itemId[0]))
                        {
                            enable = false;
                        }
                        break;
                    case SimItemType.Orb:
                        if (data.num * alchemyCount > SimItemUtil.GetOrbPossession(data.itemId[0], 1))
                        {
                            enable = false;
                        }
                        break;
                    case SimItemType.Recipe:
                        if (data.num * alchemyCount > SimItemUtil.GetOrbRecipeNum(data.itemId[0]))
                        {
                            enable = false;
                        }
                        break;
                    case SimItemType.Item:
                        if (data.num * alchemyCount > SimItemUtil.GetItemNumber(data.itemId[0]))
                        {
                            enable = false;
                        }
                        break;
                }
                // Stops at the first short material; the gold check below still runs but cannot
                // turn enable back on.
                if (enable == false)
                {
                    break;
                }
                i++;
            }
            // Gold is scaled by the count too; with a cost of 500 and alchemyCount 3, at least
            // 1500 gold is needed.
            if (SimParamManager.jsonHome.userParam.gold < alchemyData_.gold * alchemyCount)
            {
                enable = false;
            }
            
            // Runs after the loop so one shortage anywhere disables the start button; the label
            // always shows the requested count.
            alchemyButton_.startButton.isEnable = enable;
            alchemyStatus.countLabel.text = alchemyCount.ToString();
        }

        /// <summary>
        /// Called repeatedly until Done; the phase value decides whether this call starts the loads
        /// or waits for them and builds the panels.
        /// </summary>
        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    requests_ = new SysResourceRequest[(int)ResourceType.Num];
                    for (int i = 0; i < (int)ResourceType.Num; ++i)
                    {
                        requests_[i] = SysResourceLoader.Load(ResourceNames[i]);
                    }
                    ++phase;
                    break;

                case 1:
                    for (int i = 0; i < (int)ResourceType.Num; ++i)
                    {
                        // Returning without Done leaves phase at 1, so the next call checks the
                        // requests again.
                        if (requests_[i].isDone == false)
                        {
                            return;
                        }
                    }
                    GameObject panel;

                    // The random button must be assigned before RandomButtonEnable runs, because
                    // that method toggles its game object.
                    panel = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopLeft, requests_[(int)ResourceType.EquipRandomButton].prefab);
                    randomButton_ = panel.GetComponent<SimUIButton>();
                    this.RandomButtonEnable();

                    panel = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.SimAlchemy].prefab);
                    alchemyStatus_ = panel.GetComponent<SimUIAlchemyStatus>();
                    // The status and material panels are both set up from the same alchemy data
                    // passed to the constructor.
                    alchemyStatus_.Setup(alchemyData_);
                    panel = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.SimAlchemyMaterial].prefab);
                    alchemyMaterial_ = panel.GetComponent<SimUIAlchemyMaterial>();
                    alchemyMaterial_.Setup(alchemyData_);
                    alchemyMaterial_.SetupIcon(alchemyData_);
                    panel = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.SimAlchemyButton].prefab);
                    alchemyButton_ = panel.GetComponent<SimUIEquipStrengthBtn>();

                    // The count button is taken from the status panel, so this must follow the
                    // status setup.
                    countButton_ = alchemyStatus_.countButton;
                    // UpdateView writes to alchemyButton_.startButton and
                    // alchemyStatus.countLabel, so it must come after both are assigned.
                    UpdateView();
                    Done();
                    break;
            }
        }

        /// <summary>
        /// Destroys the panels and completes the release command in a single call.
        /// </summary>
        public override void cmdRelease()
        {
            release_();

            Done();
        }

        /// <summary>
        /// Runs release_ again; the null checks in release_ make this harmless after cmdRelease has
        /// already cleared the fields.
        /// </summary>
        protected override void OnDestroy()
        {
            release_();

            base.OnDestroy();
        }

        /// <summary>
        /// Each reference is destroyed only if set and then nulled, so repeated calls and calls
        /// before cmdCreate finished skip the missing panels.
        /// </summary>
        protected void release_()
        { 
            if(countButton_ != null)
            {
                GameObject.Destroy(countButton_.gameObject);
                countButton_ = null;
            }

            if (alchemyStatus_ != null)
            {
                GameObject.Destroy(alchemyStatus_.gameObject);
                alchemyStatus_ = null;
            }

            if (alchemyMaterial_ != null)
            {
                GameObject.Destroy(alchemyMaterial_.gameObject);
                alchemyMaterial_ = null;
            }

            if (randomButton_ != null)
            {
                GameObject.Destroy(randomButton_.gameObject);
                randomButton_ = null;
            }

            if(alchemyButton_ != null)
            {
                GameObject.Destroy(alchemyButton_.gameObject);
                alchemyButton_ = null;
            }

        }

        // 擬似錬金レシピに装備の設定を持つか判別する
        private void RandomButtonEnable()
        {
            // The random-select button shows only when at least one counted recipe entry is a
            // single-id gear and no counted entry has a different number of ids; a later non-gear
            // entry does not hide it again.
            bool enable = false;

            foreach (SimJsonAlchemyRecipeData data in alchemyData_.recipeData)
            {
                // Entries with num 0 are unused slots and do not affect the result.
                if (data.num == 0)
                {
                    continue;
                }

                // Any counted entry with zero or several ids hides the button, even if an earlier
                // entry was gear.
                if (data.itemId.Length != 1)
                {
                    enable = false;
                    break;
                }

                if (SimItemUtil.GetItemType(data.itemId[0]) == SimItemType.Gear)
                {
                    enable = true;
                }

            }
            // Visibility is set from the final flag; the window still registers its press handler
            // either way.
            randomButton_.gameObject.SetActive(enable);
        }
    }
}
