/*
 * Stands in for the server on OrbSlotGrow: cmdEntry completes at once with a new
 * SimJsonOrbSlotGrow, so isSuccess is false, all int fields are 0, and msg is empty.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimSeqDummyServerOrbSlotGrow : SimSeqHttpDummyServerBase
    {
        SimSeqHttpRequestOrbSlotGrow request_;

        public SimSeqDummyServerOrbSlotGrow(SimSeqHttpRequestOrbSlotGrow request)
        {
            request_ = request;
        }

        override protected void cmdEntry()
        {
            var __result = new SimJsonOrbSlotGrow();

            Done(__result);
        }
    }
}
