/*
 * Stands in for the server on OrbSell: cmdEntry completes at once with a new SimJsonOrbSell, so
 * res, stat, gold and medal are 0 and msg is empty.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimSeqDummyServerOrbSell : SimSeqHttpDummyServerBase
    {
        SimSeqHttpRequestOrbSell request_;

        public SimSeqDummyServerOrbSell(SimSeqHttpRequestOrbSell request)
        {
            request_ = request;
        }

        override protected void cmdEntry()
        {
            var __result = new SimJsonOrbSell();

            Done(__result);
        }
    }
}
