namespace Simulation
{
    public class SimSeqDummyServerGuildSearchName : DRAROTEC.SimSeqHttpDummyServerBase
    {
        /// <summary>
        /// Stored but never read, so name has no effect on the offline reply.
        /// </summary>
        SimSeqHttpRequestGuildSearchName request_;

        public SimSeqDummyServerGuildSearchName(SimSeqHttpRequestGuildSearchName request)
        {
            request_ = request;
        }

        protected override void cmdEntry()
        {
            SimJsonGuildSearchName __result = new SimJsonGuildSearchName();
            Done(__result);
        }
    }
}
