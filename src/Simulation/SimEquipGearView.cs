/*
 * Builds and tears down the UI parts of the equipment editing panel. cmdCreate loads seven prefabs
 * asynchronously and waits until every one is done. It then instantiates the deck list, gear edit
 * controls, main deck selector, copy button, copy dialog and AI type button, and exposes them
 * through read-only properties. isCreated_ makes a repeated cmdCreate finish at once until
 * release_ runs. release_ destroys each instance and unloads each asset, and both cmdRelease and
 * OnDestroy call it.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimEquipGearView : SimPanelView
    {

        private DRAROTEC.SysResourceRequest[] requests_;
        private bool isCreated_ = false;
        private SimUIButton buttonCopy_;
        private SimUIEquipGearEdit equipGearEdit_;
        private SimUIQuestDeckSelect questDeckSelect_;
        private SimUIMainDeckSelect mainDeckSelect_;
        private SimUIEquipGearCopy copyDialog_;

        private SimUIButton buttonAiType_;

        private SimJsonQuestData questData_ = null;

        /// <summary>
        /// Paths are read by ResourceType index, so this order must match the enum; adding a prefab
        /// needs an entry in both.
        /// </summary>
        private string[] ResourceNames = new string[]
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestDeckSelectMulti.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Quest/SimCellQuestDeckMulti.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/SimEquipChange.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/SimMenuSubCopy.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/Other/SimMainDeckSelect.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/Other/SimEquipGearCopy.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Other/SimNpcActionSelect.prefab",
        };

        /// <summary>
        /// Num equals the prefab count and sizes requests_ and every loop over it.
        /// </summary>
        private enum ResourceType : int
        {
            QuestDeckSelect = 0,
            CellQuestDeck,
            EquipGearEdit,
            MenuSubCopy,
            SimMainDeckSelect,
            SimEquipGearCopy,
			SimNpcActionSelect,

            Num,
        }

        public SimUIQuestDeckSelect questDeckSelect
        {
            get { return this.questDeckSelect_; }
        }

        public SimUIButton buttonCopy
        {
            get { return buttonCopy_; }
        }

        /// <summary>
        /// These forward to equipGearEdit_, so they only work between cmdCreate phase 1 and
        /// release_.
        /// </summary>
        public SimUIButton[] buttonChanges
        {
            get { return this.equipGearEdit_.buttonChanges; }
        }

        public SimUIButton[] buttonEquipEdits
        {
            get { return this.equipGearEdit_.buttonEquipEdits; }
        }

        public SimUIButton[] modelButtonEquipEdits
        {
            get { return this.equipGearEdit_.modelButtonEquipEdit; }
        }

        public SimUIButton buttonStrongEdit
        {
            get { return this.equipGearEdit_.buttonStrongEdit; }
        }

        public SimUIButton buttonGearCategoryBonus
        {
            get{ return this.equipGearEdit_.buttonGearCategoryBonus; }
        }

        public SimUIMainDeckSelect mainDeckSelect
        {
            get { return this.mainDeckSelect_; }
        }

        public SimUIEquipGearCopy copyDialog
        {
            get { return this.copyDialog_; }
        }

        public SimUIButton buttonAiType
        {
            get { return this.buttonAiType_; }
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    // A view already created finishes at once instead of loading and instantiating
                    // a second set.
                    if (isCreated_ == true)
                    {
                        Done();
                        return;
                    }

                    isCreated_ = true;

                    this.requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
                    for (int cnt = 0; cnt < (int)ResourceType.Num; cnt++)
                    {
                        this.requests_[cnt] = SysResourceLoader.Load(this.ResourceNames[cnt], SysResourceLoadType.Async);
                    }
                    phase++;
                    break;

                case 1:
                    // Phase 1 is repeated each frame until every request is done.
                    foreach(var request in this.requests_)
                    {
                        if (!request.isDone)
                        {
                            return;
                        }
                    }

                    this.questData_ = null;
                    // The quest data argument is optional; without it the deck list is set up with
                    // null quest data.
                    if (this.args.Length > 0)
                    {
                        this.questData_ = (SimJsonQuestData)this.args[0];
                    }

                    this.questDeckSelect_ = SysUIPanelManager.Instantiate2d(this.panelId, SysUIAnchorType.CenterScale, this.requests_[(int)ResourceType.QuestDeckSelect].prefab).GetComponent<SimUIQuestDeckSelect>();
                    this.questDeckSelect_.SetupQuestLimitation(null);
                    // The CellQuestDeck prefab is not instantiated here but given to Setup as the
                    // template for the list's cells.
                    this.questDeckSelect_.Setup(this.requests_[(int)ResourceType.CellQuestDeck].prefab, null, this.questData_);
                    this.questDeckSelect_.objectUserName.SetActive(true);
                    this.questDeckSelect_.buttonChange1.isDisplay = false;
                    this.questDeckSelect_.buttonChange2.isDisplay = false;

                    this.equipGearEdit_ = SysUIPanelManager.Instantiate2d(this.panelId, SysUIAnchorType.CenterScale, this.requests_[(int)ResourceType.EquipGearEdit].prefab).GetComponent<SimUIEquipGearEdit>();
                    this.equipGearEdit_.buttonStrongEdit.gameObject.SetActive(true);

                    this.mainDeckSelect_ = SysUIPanelManager.Instantiate2d(this.panelId, SysUIAnchorType.CenterScale, this.requests_[(int)ResourceType.SimMainDeckSelect].prefab).GetComponent<SimUIMainDeckSelect>();

                    // Each edit button's UIDragScrollView is pointed at the deck list's scroll
                    // view, so dragging on a button scrolls the list.
                    foreach (GameObject obj in this.equipGearEdit_.goButton)
                    {
                        obj.GetComponent<UIDragScrollView>().scrollView = this.questDeckSelect_.scrollView;
                    }
                    foreach (GameObject obj in this.equipGearEdit_.goModelButton)
                    {
                        obj.GetComponent<UIDragScrollView>().scrollView = this.questDeckSelect_.scrollView;
                    }

                    this.buttonCopy_ = SysUIPanelManager.Instantiate2d(this.panelId, SysUIAnchorType.TopRight, this.requests_[(int)ResourceType.MenuSubCopy].prefab).GetComponent<SimUIButton>();
                    // The copy dialog goes on the shared Dialog panel instead of this view's
                    // panel, while the copy button is anchored top right.
                    this.copyDialog_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.Center, this.requests_[(int)ResourceType.SimEquipGearCopy].prefab).GetComponent<SimUIEquipGearCopy>();
                    this.copyDialog_.Setup();

                    this.buttonAiType_ = SysUIPanelManager.Instantiate2d(this.panelId, SysUIAnchorType.CenterScale, this.requests_[(int)ResourceType.SimNpcActionSelect].prefab).GetComponent<SimUIButton>();

                    phase++;
                    break;

                case 2:
                    Done();
                    break;
            }
        }

        public override void cmdRelease()
        {
            this.release_();
            Done();
        }

        /// <summary>
        /// Cleanup also runs here, so objects are freed when the view is destroyed without
        /// cmdRelease; a second call skips parts already nulled.
        /// </summary>
        protected override void OnDestroy()
        {
            this.release_();
            base.OnDestroy();
        }

        // 解放
        protected void release_()
        {
            if (this.questDeckSelect_ != null)
            {
                Destroy(this.questDeckSelect_.gameObject);
                this.questDeckSelect_ = null;
            }
            if (this.equipGearEdit_ != null)
            {
                Destroy(this.equipGearEdit_.gameObject);
                this.equipGearEdit_ = null;
            }
            if (this.mainDeckSelect_ != null)
            {
                Destroy(this.mainDeckSelect_.gameObject);
                this.mainDeckSelect_ = null;
            }
            if (this.copyDialog_ != null)
            {
                Destroy(this.copyDialog_.gameObject);
                this.copyDialog_ = null;
            }
            if (this.buttonAiType_ != null)
            {
                Destroy(this.buttonAiType_.gameObject);
                this.buttonAiType_ = null;
            }
            if (this.buttonCopy_ != null)
            {
                Destroy(this.buttonCopy_.gameObject);
                this.buttonCopy_ = null;
            }
            // requests_ is null if cmdCreate never started, and then nothing is unloaded.
            if (this.requests_ != null)
            {
                for (int cnt = 0; cnt < (int)ResourceType.Num; cnt++)
                {
                    this.requests_[cnt].UnloadAsset();
                }
                this.requests_ = null;
            }

            // Resetting the flag lets the next cmdCreate load and build everything again.
            this.isCreated_ = false;
        }
    }
}
