/*
 * Stands in for the server on OrbTryEquip: cmdEntry completes at once with a new
 * SimJsonOrbTryEquip, so its ints are 0 and gearData is a freshly constructed SimJsonGearData.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimSeqDummyServerOrbTryEquip : SimSeqHttpDummyServerBase
    {
        SimSeqHttpRequestOrbTryEquip request_;

        public SimSeqDummyServerOrbTryEquip(SimSeqHttpRequestOrbTryEquip request)
        {
            request_ = request;
        }

        override protected void cmdEntry()
        {
            var __result = new SimJsonOrbTryEquip();

            Done(__result);
        }
    }
}
