namespace Simulation
{
    public class SimSeqDummyServerGuildSearch : DRAROTEC.SimSeqHttpDummyServerBase
    {
        /// <summary>
        /// Stored but unused, so the filters have no effect on the offline reply.
        /// </summary>
        SimSeqHttpRequestGuildSearch request_;

        public SimSeqDummyServerGuildSearch(SimSeqHttpRequestGuildSearch request)
        {
            request_ = request;
        }

        protected override void cmdEntry()
        {
            SimJsonGuildSearch __result = new SimJsonGuildSearch();
            Done(__result);
        }
    }
}
