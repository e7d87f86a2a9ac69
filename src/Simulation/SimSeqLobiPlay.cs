/*
 * Sequence that opens the playback view through SimLobiSetting.PresentLobiPlay with the given meta
 * JSON and finishes in its first step.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimSeqLobiPlay : SysSequenceBase
    {
        private string metaJson_;

        public SimSeqLobiPlay(string metaJson = "{}")
        {
            metaJson_ = metaJson;
        }

        protected override void cmdEntry()
        {
            SimLobiSetting.PresentLobiPlay(metaJson_);
            Done();
        }
    }
}
