/*
 * Shows an on-screen FPS and audio-load readout while the SysPerformanceMeter debug flag is on.
 * The object starts inactive and is toggled by the flag-change event. Each frame it updates an
 * average FPS, a worst FPS over the last 90 samples, and a CRI audio server load percentage.
 */
using System.Linq;
using UnityEngine;

namespace DRAROTEC
{
    public class SysDebugPerformance : SysSingletonBase<SysDebugPerformance> {
        private const int NUM_SPIKES = 90;
        private const float NUM_AVERAGE = 10f;

        /// <summary>
        /// A ring buffer of per-frame FPS samples. curSpikes_ is the next slot to write.
        /// </summary>
        private float[] fpss_ = new float[NUM_SPIKES];
        private float fps_ = 0;
        private int curSpikes_ = 0;

        [SerializeField]
        private UILabel _label;

        protected override void OnSingletonAwake() {

            SysDebugFlag.AddEventOnSwitchFlag(onDebugFlagChange_);
            gameObject.SetActive(false);
        }
        protected override void OnSingletonDestroy() {

            SysDebugFlag.RemoveEventOnSwitchFlag(onDebugFlagChange_);
        }
        private void onDebugFlagChange_(SysDebugFlagType flag, bool isOn) {
            if (flag == SysDebugFlagType.SysPerformanceMeter) {
                gameObject.SetActive(isOn);
            }
        }

        private void Update() {
            // Frames of 1 ms or less are skipped, which keeps 1/deltaTime from blowing up. A 0.02
            // s frame gives 50 FPS.
            if (Time.deltaTime > 0.001f) {
                float current = 1.0f / Time.deltaTime;
                // An exponential moving average that weights the newest frame by 10%. The first
                // sample seeds it directly.
                fps_ = (fps_ == 0f) ? current : fps_ * 0.9f + current * 0.1f;
                fpss_[curSpikes_] = current;
                curSpikes_ = ((curSpikes_ + 1) % NUM_SPIKES);
            }
            // Unwritten slots are still 0, so the worst value reads 0 until 90 frames have been
            // sampled.
            float spikeMin = fpss_.Min();
            
            _label.text = string.Format("FPS(平均){0:F1}, FPS(最悪){1:F1}", fps_, spikeMin);

            CriAtomEx.PerformanceInfo info;
            CriAtomEx.GetPerformanceInfo(out info);

            // Average server time divided by average server interval, as a percentage. For
            // example, 2 over 16 shows 12.5%.
            _label.text += string.Format("\nCRI {0:F1}%", ((float)info.averageServerTime / (float)info.averageServerInterval) * 100f);
        }
    }
}
