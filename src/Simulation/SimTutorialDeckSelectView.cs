/*
 * Builds the tutorial deck selection screen. It loads five prefabs at once, then instantiates the
 * weapon selection, the select button and the tutorial deck on this view's panel. deckData must be
 * assigned before cmdCreate reaches phase 1, because the weapon selection is set up from it
 * together with the hunter model prefab. The deck starts hidden with its intro animation stopped,
 * and deckObjectSetup later fills it from the chosen entry using the cell deck prefab. release_
 * destroys the instantiated parts, unloads every request and clears isCreated_, so the view can be
 * created again.
 */
using UnityEngine;

namespace Simulation
{
    public class SimTutorialDeckSelectView : SimPanelView
    {
        /// <summary>
        /// Each value indexes both ResourceNames and requests_, and Num is their length, so the
        /// enum and the name list must stay in the same order.
        /// </summary>
        private enum ResourceType
        {
            TutorialSelectWeapon,
            TutorialHunterModel,
            GearSetSelect,
            TutorialDeck,
            CellQuestDeck,
            Num
        }

        private DRAROTEC.SysResourceRequest[]     requests_;
        private string[] ResourceNames = new string[(int)ResourceType.Num]
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Tutorial/SimTutorialSelectWeapon.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Tutorial/SimTutorialHunterModel.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Tutorial/SimGearSetSelect.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Tutorial/SimTutorialDeck.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Quest/SimCellQuestDeck.prefab"
        };

        private SimUIButton              buttonSelect_;
        private SimUIEquipGearEdit       equipGearEdit_;
        private SimUITutorialWeaponSelect questDeckSelect_;
        private SimUITutorialDeck        tutorialDeck_;

        /// <summary>
        /// Set when loading starts; until release_ clears it, a further cmdCreate finishes at once.
        /// </summary>
        private bool   isCreated_;
        private SimJsonTutorialDeckData[] deckData_;

        public SimUITutorialWeaponSelect questDeckSelect
        {
            get
            {
                return questDeckSelect_;
            }
        }

        public SimUIButton buttonSelect
        {
            get
            {
                return buttonSelect_;
            }
        }

        public SimJsonTutorialDeckData[] deckData
        {
            get
            {
                return deckData_;
            }
            set
            {
                deckData_ = value;
            }
        }

        public SimUITutorialDeck tutorialDeck
        {
            get
            {
                return tutorialDeck_;
            }
        }

        /// <summary>
        /// deckId indexes deckData_, and the CellQuestDeck request must still be loaded, so this
        /// works only between cmdCreate and release.
        /// </summary>
        public void deckObjectSetup(int deckId)
        {
            tutorialDeck_.Setup(requests_[(int)ResourceType.CellQuestDeck].prefab, deckData_[deckId].deckData);
        }

        ////////////////////////////////
        // コマンド
        ////////////////////////////////
        public override void cmdCreate()
        {
            switch (phase)
            {
            case 0:
                if (isCreated_)
                {
                    Done();
                    return;
                }
                isCreated_ = true;
                requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    requests_[i] = DRAROTEC.SysResourceLoader.Load(this.ResourceNames[i], DRAROTEC.SysResourceLoadType.Async);
                }
                ++phase;
                break;

            case 1:
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    // Any unfinished request returns early, so phase 1 repeats until all five are
                    // done.
                    if (requests_[i].isDone == false)
                    {
                        return;
                    }
                }

                questDeckSelect_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.CenterScale, requests_[(int)ResourceType.TutorialSelectWeapon].prefab).GetComponent<SimUITutorialWeaponSelect>();

                // deckData_ is passed here, so it must already be set by the owner.
                questDeckSelect_.Setup(requests_[(int)ResourceType.TutorialHunterModel].prefab, deckData_);
                // モデル準備
                questDeckSelect_.ModelSetup();

                buttonSelect_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.CenterScale, requests_[(int)ResourceType.GearSetSelect].prefab).GetComponent<SimUIButton>();
                tutorialDeck_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.CenterScale, requests_[(int)ResourceType.TutorialDeck].prefab).GetComponent<SimUITutorialDeck>();
      
                // Stopped and hidden here; the owning window activates the deck and plays
                // inAnimation later.
                tutorialDeck_.inAnimation.Stop();
                tutorialDeck_.gameObject.SetActive(false);
                ++phase;
                break;

            case 2:
                // 終了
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

        protected void release_()
        {
            if (questDeckSelect_ != null)
            {
                Object.Destroy(questDeckSelect_.gameObject);
                questDeckSelect_ = null;
            }

            if (equipGearEdit_ != null)
            {
                Object.Destroy(equipGearEdit_.gameObject);
                equipGearEdit_ = null;
            }

            if (tutorialDeck_ != null)
            {
                Object.Destroy(tutorialDeck_.gameObject);
                tutorialDeck_ = null;
            }

            if (requests_ != null)
            {
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    // Every slot is unloaded, since cmdCreate filled all Num entries.
                    requests_[i].UnloadAsset();
                }
                requests_ = null;
            }

            // Cleared so a later cmdCreate loads again instead of finishing at once.
            isCreated_ = false;
        }
    }
}
