/*
 * Runs the tutorial step of the quest difficulty screen on a SimQuestDifficultyView owned by the
 * caller. cmdInput disables the menu buttons, the cancel button and every difficulty button except
 * the first, then waits for a press. Only buttons[0] gets a handler, and that handler opens a
 * SimQuestDetailWindow for the matching quest. The callback is removed again before the result is
 * handed back.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimQuestDifficultyTutorialWindow : SimWindowBase
    {
        private SimQuestDifficultyView baseView_;

        private SimWindowInputResult inputResult_;
        private SimJsonQuestData[] questDatas_;
        private SimCallFrom callFrom_;

        public SimQuestDifficultyTutorialWindow(SimQuestDifficultyView view, SimJsonQuestData[] questDatas, SimCallFrom callFrom)
        {
            baseView_ = view;
            questDatas_ = questDatas;
            callFrom_= callFrom;
        }

        public override void cmdInput()
        {
            switch (phase)
            {
                case 0:
                    phase = 0;
                    inputResult_ = null;
                    addCallback_();
                    SimUIManager.BeginAcceptButtonPress();
                    // メニューボタンが触れないように押し込む
                    SimUIManager.menuButtons.isEnable = false;
                    // チュートリアルでクエスト難易度選択時はキャンセルボタンを操作不能に
                    baseView_.questDifficulty.buttonCancel.isEnable = false;
                    baseView_.questDifficulty.buttonCancel.isDisplay = true;
                    // チュートリアルでは初心者向けクエストのボタンを際立たせたい
                    for(int i = 1; i < baseView_.questDifficulty.buttons.Length; i++)
                    {
                        baseView_.questDifficulty.buttons[i].isEnable = false;
                        baseView_.questDifficulty.buttons[i].isDisplay = true;
                    }
                    phase++;
                        break;

                case 1:
                    // A result recorded by OnPressButton takes priority. Otherwise the shared
                    // SimUIManager.inputResult is polled, and the method returns while both are
                    // null.
                    if (inputResult_ == null)
                    {
                        inputResult_ = SimUIManager.inputResult;
                        if (inputResult_ == null) return;
                    }
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    Done(inputResult_);
                    break;
            }

        }
        private void addCallback_()
        {
            // Sets the first button's number to 0, so when the press passes that number
            // OnPressButton indexes questDatas_[0].
            baseView_.questDifficulty.buttons[0].buttonNo = 0;
            baseView_.questDifficulty.buttons[0].onPressOn += OnPressButton;
        }

        private void removeCallback_()
        {
            baseView_.questDifficulty.buttons[0].onPressOn -= OnPressButton;
        }

        /// <summary>
        /// Indexes questDatas_ with the pressed button's number, so questDatas_ must have an entry
        /// at that index.
        /// </summary>
        private void OnPressButton(int buttonNo)
        {            inputResult_ = new SimWindowInputResult
                {
                    changeType = SimWindowChangeType.Next,
                    nextWindow = new SimQuestDetailWindow(questDatas_[buttonNo], callFrom_),
                };
        }
    }
}
