/*
 * Detail view for one monster book entry. cmdCreate is a phase machine. Phase 0 reads the entry
 * and monster id from args and starts async loads of every prefab in ResourceNames. Phase 1 waits
 * until all loads are done, then instantiates the profile, switch button, title, 3D model and
 * camera. Phase 2 fills the profile and title and calls Done. After that, SetUp and then
 * SetUpEvolve build the monster, hunter and evolved hunter models from the entry's gear.
 * ChangeModels and SelectShowModels choose which of the three model roots is visible. release_
 * unloads the assets and destroys the objects, from both cmdRelease and OnDestroy.
 */
using UnityEngine;
using U = UnityEngine;

using System;
using DRAROTEC;

namespace Simulation
{
    //------------------------------------------------------------------------
    // モンスター図鑑
    //------------------------------------------------------------------------
    public class SimMonsterDetailprofileView : SimPanelView
    {
        /// <summary>
        /// Each value indexes both requests_ and ResourceNames, so the order here must match the
        /// path order there. Num is the count (seven) and sizes the request array and every loop.
        /// </summary>
        private enum ResourceType
        {
            ProfileBase = 0,
            Inventory,
            Switch,
            Title,
            MonsterModel,
            HunterModels,
			SimGachaCamera,
            Num,
        }

        /// <summary>
        /// One load request per ResourceType. It is null before phase 0 and after release_.
        /// </summary>
        private DRAROTEC.SysResourceRequest[] requests_;
        private U.GameObject goMonsterProfile_;
        private U.GameObject goSwitchModel_;
        private U.GameObject goMonsterTitle_;
        private U.GameObject goMonsterModel_;
        private U.GameObject goHunterModels_;
        private U.GameObject goGachaCamera_;

        private SimMonsterProfile profile_;
        private SimJsonMonsterpediaData monpedia_;

        private SimUIButton modelChangeBtn_;
        private SimMenuSubBookSwitch showSwitchBtn_;

        private int monsterId_;

        private SimUIMonsterProfileTitle monsterTitle_;
        private SimUIDetailMonsterModel monsterModel_;

        /// <summary>
        /// Becomes true only when SetUpEvolve builds evolved models. It switches ChangeModels and
        /// SelectShowModels from a two-way toggle to a three-way cycle.
        /// </summary>
        private bool isEvolve_;
        /// <summary>
        /// Set by SetUp when the entry has no gear. SetUpEvolve then returns at once, so SetUp must
        /// run first.
        /// </summary>
        private bool isMonsterOnly_;

        /// <summary>
        /// Prefab paths in ResourceType order. A new resource needs an enum value placed before Num
        /// and its path at the same position here.
        /// </summary>
        private string[] ResourceNames = new string[]
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Reference/SimMonsterProfile.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/SimInventory.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Reference/SimMenuSubBookSwitch.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Reference/SimMonsterProfileTitle.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Detail/SimDetailMonsterModel.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Detail/SimDetailBookHunterModels.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaCamera.prefab"
		};

        /// <summary>
        /// Each call runs one phase and may advance phase by one. The view reaches Done only in
        /// phase 2.
        /// </summary>
        public override void cmdCreate()
        {
            switch (phase)
            {

                case 0:
                    // args must hold the book entry at 0 and a boxed int id at 1, or these casts
                    // throw.
                    monpedia_ = (SimJsonMonsterpediaData)args[0];
                    monsterId_ = (int)args[1];

                    isEvolve_ = false;


                    requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
                    for (int i = 0; i < (int)ResourceType.Num; ++i)
                    {
                        requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
                    }
                    phase++;
                    break;
                case 1:
                    // Returning here leaves phase at 1, so the next call polls again. Nothing is
                    // instantiated until all seven requests are done.
                    for (int i = 0; i < (int)ResourceType.Num; ++i)
                    {
                        if (!requests_[i].isDone)
                        {
                            return;

                        }

                    }

                    goMonsterProfile_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.ProfileBase].prefab);
                    profile_ = goMonsterProfile_.GetComponent<SimMonsterProfile>();

                    goSwitchModel_ = SysUIPanelManager.Instantiate2d(this.panelId, DRAROTEC.SysUIAnchorType.TopRight, requests_[(int)ResourceType.Switch].prefab);
                    modelChangeBtn_ = goSwitchModel_.GetComponent<SimUIButton>();
                    // The switch prefab root carries both the button and the SimMenuSubBookSwitch
                    // used by callers through the properties below.
                    showSwitchBtn_ = goSwitchModel_.GetComponent<SimMenuSubBookSwitch>();

                    goMonsterTitle_ = SysUIPanelManager.Instantiate2d(this.panelId, DRAROTEC.SysUIAnchorType.TopLeft, requests_[(int)ResourceType.Title].prefab);
                    monsterTitle_ = goMonsterTitle_.GetComponent<SimUIMonsterProfileTitle>();

					goMonsterModel_ = SysUIPanelManager.Instantiate2d(this.panelId, DRAROTEC.SysUIAnchorType.Top, requests_[(int)ResourceType.MonsterModel].prefab);
					monsterModel_ = goMonsterModel_.GetComponent<SimUIDetailMonsterModel>();

					// The camera goes under the main panel rather than this view's panelId, yet it
					// is still destroyed in release_.
					goGachaCamera_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Center, requests_[(int)ResourceType.SimGachaCamera].prefab);

                    phase++;
                    break;
                case 2:
                    // Setup runs one phase after instantiation, so the profile and title
                    // components exist before they are filled.
                    profile_.Setup(monpedia_, monsterId_);
                    monsterTitle_.Setup(monsterId_);
                    Done();
                    break;
            }
        }

        public override void cmdShow()
        {
			// Resets the model rotation before the base show runs, so each showing starts from the
			// same facing.
			monsterModel_.InitRotation ();
			SelfCommand(() => base.cmdShow(), args);
			Done();

        }


        public override void cmdRelease()
        {

            // release_ also runs from OnDestroy. Clearing requests_ to null keeps the assets from
            // being unloaded a second time.
            release_();
            Done();
        }
        protected override void OnDestroy()
        {
            release_();
            base.OnDestroy();
        }

        protected void release_()
        {
            if (requests_ != null)
            {
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    requests_[i].UnloadAsset();
                }
                requests_ = null;
            }

            if (goMonsterProfile_ != null)
            {
                U.Object.Destroy(goMonsterProfile_);
                profile_ = null;
            }

            if (goSwitchModel_ != null)
            {
                U.Object.Destroy(goSwitchModel_);
                goSwitchModel_ = null;
            }

            if (goMonsterTitle_ != null)
            {
                U.Object.Destroy(goMonsterTitle_);
                monsterTitle_ = null;
            }

            if (goMonsterModel_ != null)
            {
                U.Object.Destroy(goMonsterModel_);
                goMonsterModel_ = null;
            }

            if (goHunterModels_ != null)
            {
                U.Object.Destroy(goHunterModels_);
                goHunterModels_ = null;
            }

            if (goGachaCamera_ != null)
            {
                U.Object.Destroy(goGachaCamera_);
                goGachaCamera_ = null;
            }

            // Every game object and component reference is tested and cleared in turn. Any
            // reference left set by the blocks above is destroyed through its own game object.
            if (profile_ != null)
            {
                U.Object.Destroy(profile_.gameObject);
                profile_ = null;
            }

            monpedia_ = null;
            modelChangeBtn_ = null;
            if (showSwitchBtn_ != null)
            {
                U.Object.Destroy(showSwitchBtn_.gameObject);
                showSwitchBtn_ = null;
            }
            if (monsterTitle_ != null)
            {
                U.Object.Destroy(monsterTitle_.gameObject);
                monsterTitle_ = null;
            }
            if (monsterModel_ != null)
            {
                U.Object.Destroy(monsterModel_.gameObject);
                monsterModel_ = null;
            }
        }

        //------------------------------------------
        // Property
        //------------------------------------------
        public SimUIButton switchButton
        {
            get { return modelChangeBtn_; }
        }

        public SimMenuSubBookSwitch showSwitchButton
        {
            get { return showSwitchBtn_; }
        }

        public SimMonsterProfile MonsterProfile
        {
            get { return profile_; }
        }

        public SimUIMonsterProfileTitle MonsterProfileTitle
        {
            get { return monsterTitle_; }
        }

        public bool isEvolve
        {
            get { return isEvolve_; }
        }

        public bool isMonsterOnly
        {
            get { return isMonsterOnly_; }
        }



        /// <summary>
        /// Needs cmdCreate to have finished, since it uses monsterModel_ and monpedia_. The monster
        /// model gets the entry's monster id. Each hunter model gets four gear ids. With more than
        /// four gear entries it uses gear 2, 5, 6 and 7. Otherwise it uses gear 0 to 3. For
        /// example, eight entries give both models gear[2], gear[5], gear[6] and gear[7]. The
        /// female and male models differ only in the 2 or 1 argument.
        /// </summary>
        public void SetUp()
        {

            SimUIMonsterModel model = this.monsterModel_.monsterModel;
            model.SetupBook(
                monpedia_.monsterId,
                null);


            if (monpedia_.gear.Length == 0)
            {
                this.isMonsterOnly_ = true;
            }
            else
            {
                this.isMonsterOnly_ = false;
                SimUIHunterModel hunterModelF = this.monsterModel_.hunterModelF;
                SimUIHunterModel hunterModelM = this.monsterModel_.hunterModelM;
                if (monpedia_.gear.Length > 4)
                {

                    hunterModelF.SetupBook(
                        monpedia_.gear[2].gearId,
                        monpedia_.gear[5].gearId,
                        monpedia_.gear[6].gearId,
                        monpedia_.gear[7].gearId,
                        2, -1, null);

                    hunterModelM.SetupBook(
                        monpedia_.gear[2].gearId,
                        monpedia_.gear[5].gearId,
                        monpedia_.gear[6].gearId,
                        monpedia_.gear[7].gearId,
                        1, -1, null);
                }
                else
                {

                    hunterModelF.SetupBook(
                        monpedia_.gear[0].gearId,
                        monpedia_.gear[1].gearId,
                        monpedia_.gear[2].gearId,
                        monpedia_.gear[3].gearId,
                        2, -1, null);

                    hunterModelM.SetupBook(
                        monpedia_.gear[0].gearId,
                        monpedia_.gear[1].gearId,
                        monpedia_.gear[2].gearId,
                        monpedia_.gear[3].gearId,
                        1, -1, null);
                }
            }

            // The hunter root is hidden whatever the branch, so after SetUp only the monster root
            // or the evolve root can be showing.
            this.monsterModel_.hunterRoot.SetActive(false);


        }

        /// <summary>
        /// Reads gear 0 to 3. For each one it takes the first evolution's gearId, or keeps the
        /// gear's own id and counts it as unchanged when there is no evolution. Example: two of the
        /// four gears have evolutions that have already started. Then evolveCount is 2, both evolve
        /// models get the mixed ids, and isEvolve_ becomes true.
        /// </summary>
        public void SetUpEvolve()
        {
            int[] gearIds = new int[4];
            int evolveCount = 0;

            if (isMonsterOnly_)
            {
                return;
            }

            for (int i = 0; i < 4; i++)
            {
                if (SimBaseDataUtil.GetGearBaseData(monpedia_.gear[i].gearId).evolution.Length == 0)
                {
                    gearIds[i] = monpedia_.gear[i].gearId;
                    evolveCount++;
                }
                else
                {
                    gearIds[i] = SimBaseDataUtil.GetGearBaseData(monpedia_.gear[i].gearId).evolution[0].gearId;

                    // An evolution whose startTime is not yet past the client clock forces
                    // evolveCount to 4. Later steps only raise it, so the whole evolved look is
                    // skipped.
                    if (DRAROTEC.SysTime.clientTime <= SimBaseDataUtil.GetGearBaseData(monpedia_.gear[i].gearId).evolution[0].startTime)
                    {
                        evolveCount = 4;
                    }
                }
            }

            if (evolveCount >= 4)
            {
                // 全部同じならreturn
                return;
            }

            SimUIHunterModel evolveModelF = this.monsterModel_.evolveModelF;
            SimUIHunterModel evolveModelM = this.monsterModel_.evolveModelM;

            evolveModelF.SetupBook(
                gearIds[0],
                gearIds[1],
                gearIds[2],
                gearIds[3],
                2, -1, null);

            evolveModelM.SetupBook(
                gearIds[0],
                gearIds[1],
                gearIds[2],
                gearIds[3],
                1, -1, null);

            isEvolve_ = true;
        }

        /// <summary>
        /// Without evolve, the monster and hunter roots swap and evolve is kept hidden. With evolve
        /// it steps monster, then hunter, then evolve. If no root is active, nothing changes.
        /// </summary>
        public void ChangeModels()
        {

            if (isEvolve_ == false)
            {
                if (monsterModel_.monsterRoot.activeSelf == true)
                {
                    monsterModel_.monsterRoot.SetActive(false);
                    monsterModel_.hunterRoot.SetActive(true);
                }
                else
                {
                    monsterModel_.monsterRoot.SetActive(true);
                    monsterModel_.hunterRoot.SetActive(false);
                }
                monsterModel_.evolveRoot.SetActive(false);
            }
            else
            {
                if (monsterModel_.monsterRoot.activeSelf == true)
                {
                    monsterModel_.monsterRoot.SetActive(false);
                    monsterModel_.hunterRoot.SetActive(true);
                    monsterModel_.evolveRoot.SetActive(false);
                }
                else if (monsterModel_.hunterRoot.activeSelf == true)
                {
                    monsterModel_.monsterRoot.SetActive(false);
                    monsterModel_.hunterRoot.SetActive(false);
                    monsterModel_.evolveRoot.SetActive(true);
                }
                else if (monsterModel_.evolveRoot.activeSelf == true)
                {
                    monsterModel_.monsterRoot.SetActive(true);
                    monsterModel_.hunterRoot.SetActive(false);
                    monsterModel_.evolveRoot.SetActive(false);
                }
            }

        }

        /// <summary>
        /// SelectShowModels turns both of these back on.
        /// </summary>
        public void DisableModels()
        {
            goMonsterModel_.SetActive(false);
            profile_.gameObject.SetActive(false);
        }

        /// <summary>
        /// Re-enables what DisableModels hid. Without evolve, false shows the monster and true
        /// shows the hunter. With evolve the flag is ignored and whichever root was active is kept.
        /// If none was active, all stay hidden.
        /// </summary>
        public void SelectShowModels(bool monsterModelFlag)
        {

            profile_.gameObject.SetActive(true);
            goMonsterModel_.SetActive(true);


            if (isEvolve_ == false)
            {
                if (monsterModelFlag == false)
                {
                    monsterModel_.monsterRoot.SetActive(true);
                    monsterModel_.hunterRoot.SetActive(false);
                }
                else
                {
                    monsterModel_.monsterRoot.SetActive(false);
                    monsterModel_.hunterRoot.SetActive(true);
                }

                monsterModel_.evolveRoot.SetActive(false);
            }
            else
            {
                if (monsterModel_.monsterRoot.activeSelf == true)
                {
                    monsterModel_.monsterRoot.SetActive(true);
                    monsterModel_.hunterRoot.SetActive(false);
                    monsterModel_.evolveRoot.SetActive(false);
                }
                else if (monsterModel_.hunterRoot.activeSelf == true)
                {
                    monsterModel_.monsterRoot.SetActive(false);
                    monsterModel_.hunterRoot.SetActive(true);
                    monsterModel_.evolveRoot.SetActive(false);
                }
                else if (monsterModel_.evolveRoot.activeSelf == true)
                {
                    monsterModel_.monsterRoot.SetActive(false);
                    monsterModel_.hunterRoot.SetActive(false);
                    monsterModel_.evolveRoot.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Both layers are reset to "2D" on every call, whether enabling or not. Then the whole
        /// switch object is shown or hidden.
        /// </summary>
        public void SetSwitchBtnEnable(bool isEnable)
        {
            showSwitchBtn_.buttonBG.layer = LayerMask.NameToLayer("2D");
            profile_.GoGearQuestButton.layer = LayerMask.NameToLayer("2D");

            goSwitchModel_.SetActive(isEnable);

        }
    }
}
