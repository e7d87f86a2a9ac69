/*
 * Runs a tutorial step on the gacha quest top screen as a phased window. cmdCreate shows the sort
 * button but disables it, then finishes at once. cmdInput listens for either a gallery icon click
 * or a general button press and finishes with the first result. A gallery click opens the
 * difficulty window for the quest at that button's index.
 */
namespace Simulation
{
    public class SimGachaQuestTopTutorialWindow : SimWindowBase
    {
        private SimGachaQuestTopView view_;
        SimWindowInputResult inputResult_;

        public SimGachaQuestTopTutorialWindow(SimGachaQuestTopView view)
        {
            view_ = view;
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
            case 0:
                view_.buttonSort.button.isEnable = false;
                view_.buttonSort.button.isDisplay = true;
                Done(null);
                break;
            }
        }

        public override void cmdInput()
        {
            switch (phase)
            {
            // Clears any old result and hooks the gallery before presses are accepted, so phase 1
            // only sees input from this step.
            case 0:
                phase = 0;
                inputResult_ = null;
                addCallback_();
                SimUIManager.BeginAcceptButtonPress();
                ++phase;
                break;
            case 1:
                // A stored gallery click wins. Otherwise SimUIManager is polled, and a null result
                // leaves the phase at 1 so it retries on the next call.
                if (inputResult_ == null)
                {
                    inputResult_ = SimUIManager.inputResult;
                    if (inputResult_ == null)
                    {
                        return;
                    }
                }
                removeCallback_();
                SimUIManager.EndAcceptButtonPress();
                Done(inputResult_);
                break;
            }
        }

        private void addCallback_()
        {
            view_.iconGallery.onClick += OnPressMonster;
        }

        private void removeCallback_()
        {
            view_.iconGallery.onClick -= OnPressMonster;
        }

        private void OnPressMonster(int buttonNo)
        {
            // buttonNo is used directly as an index into questData.
            inputResult_ = new SimWindowInputResult()
            {
                nextWindow = new SimQuestDifficultyWindow(SimParamManager.jsonGachaQuestList.questData[buttonNo]),
                changeType = SimWindowChangeType.Open
            };
        }
    }
}
