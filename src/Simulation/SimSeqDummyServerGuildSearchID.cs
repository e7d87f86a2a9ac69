namespace Simulation
{
    public class SimSeqDummyServerGuildSearchID : DRAROTEC.SimSeqHttpDummyServerBase
    {
        /// <summary>
        /// Kept but unused, so code has no effect on the offline reply.
        /// </summary>
        SimSeqHttpRequestGuildSearchID request_;

        public SimSeqDummyServerGuildSearchID(SimSeqHttpRequestGuildSearchID request)
        {
            request_ = request;
        }

        protected override void cmdEntry()
        {
            SimJsonGuildSearchID __result = new SimJsonGuildSearchID();
            Done(__result);
        }
    }
}
