/*
 * Window for sound options. It creates the sound view and shows it with a ticker. During input it
 * turns on the sound panel's own listeners alongside the UI manager's button acceptance, polls for
 * a result, and then turns both off. cmdInput depends on cmdCreate having run, because the
 * callbacks reach the panel through the view.
 */
namespace Simulation {
    using DRAROTEC;

    public class SimOptionSoundWindow : SimWindowBase {

        SimOptionSoundView view_;

        SimWindowInputResult inputResult_;

        public SimOptionSoundWindow() {
        }

        public override SimViewBase OnInitialize() {
            menuTitle = SysTextData.GetText("title_option_sound");

            view_ = new SimOptionSoundView();

            return view_;
        }

        public override void cmdCreate() {
            switch (phase) {
                case 0:
                    // Waits for the view to finish loading and instantiating; phase 1 then reports
                    // completion.
                    WaitCommand(view_, view_.cmdCreate);
                    phase++;
                    break;

                case 1:
                    Done();
                    break;
            }
        }

        public override void cmdShow() {
            SimUIManager.ticker.Setup(10006);

            // Only the first show argument is forwarded to the base show.
            SelfCommand(base.cmdShow, args[0]);
            Done();
        }

        public override void cmdInput() {
            switch (phase) {
                case 0:
                    phase = 0;
                    inputResult_ = null;

                    // Enables the sliders and option buttons before general button acceptance
                    // begins.
                    addCallback_();
                    SimUIManager.BeginAcceptButtonPress();

                    phase++;
                    break;

                case 1:
                    // Polls the UI manager on each step until a result exists; then the panel
                    // listeners and button acceptance are removed and the result is passed to
                    // Done.
                    if (inputResult_ == null) {
                        inputResult_ = SimUIManager.inputResult;
                        if (inputResult_ == null) {
                            return;
                        }
                    }
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();

                    Done(inputResult_);
                    break;
            }
        }

        private void addCallback_() {
            view_.optionSound.BeginAcceptButtonPress();
        }

        private void removeCallback_() {
            view_.optionSound.EndAcceptButtonPress();
        }
    }
}
