/*
 * Stands in for the server on OrbRemove: cmdEntry completes at once with a freshly constructed
 * SimJsonOrbRemove, so res and stat are 0 and msg is empty.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimSeqDummyServerOrbRemove : SimSeqHttpDummyServerBase
    {
        SimSeqHttpRequestOrbRemove request_;

        public SimSeqDummyServerOrbRemove(SimSeqHttpRequestOrbRemove request)
        {
            request_ = request;
        }

        override protected void cmdEntry()
        {
            var __result = new SimJsonOrbRemove();

            Done(__result);
        }
    }
}
