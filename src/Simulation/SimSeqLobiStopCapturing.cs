/*
 * Sequence that ends an active recording and, if that left a capture, opens the post screen. Phase
 * 0 finishes at once when nothing is recording or when isCaptured is still false after
 * StopCapturing. Otherwise it clears isCaptured so the capture is handed on only once, may wait,
 * and then phase 1 calls PresentLobiPost.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimSeqLobiStopCapturing : SysSequenceBase
    {
        public SimSeqLobiStopCapturing()
        {
        }

        protected override void cmdEntry()
        {
            switch (phase)
            {
                case 0:
                    {
                        if (!SimLobiSetting.isRecording)
                        {
                            // 録画中でない
                            Done();
                            return;
                        }

                        // 録画終了
                        SimLobiSetting.StopCapturing();

                        // 撮影ファイル生成入ってない
                        if (!SimLobiSetting.isCaptured)
                        {
                            Done();
                            return;
                        }

                        // 終了処理実行
                        SimLobiSetting.isCaptured = false;

                        // 補正値分ウェイトする
                        if (Kayac.Lobi.SDK.LobiRecBridge.ShouldUseRecAfterNougat())
                        {
                            // Under the post-Nougat recording mode, phase 1 and the post screen
                            // are delayed by SimDebugMenuLobiRec.WaitCounter seconds.
                            WaitSequence(new SimSeqWaitForSeconds(SimDebugMenuLobiRec.WaitCounter));
                        }

                        phase++;
                    }
                    break;

                case 1:
                    {
                        SimLobiSetting.PresentLobiPost();

                        Done();
                    }
                    break;
            }
        }
    }
}
