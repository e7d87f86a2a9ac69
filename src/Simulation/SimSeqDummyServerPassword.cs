/*
 * Stands in for the server on Password: cmdEntry completes at once with a freshly constructed
 * SimJsonPassword, so res and stat are 0 and msg is empty.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimSeqDummyServerPassword : SimSeqHttpDummyServerBase
    {
        SimSeqHttpRequestPassword request_;

        public SimSeqDummyServerPassword(SimSeqHttpRequestPassword request)
        {
            request_ = request;
        }

        override protected void cmdEntry()
        {
            var __result = new SimJsonPassword();

            Done(__result);
        }
    }
}
