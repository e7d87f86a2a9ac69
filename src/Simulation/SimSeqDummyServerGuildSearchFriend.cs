namespace Simulation
{
    public class SimSeqDummyServerGuildSearchFriend : DRAROTEC.SimSeqHttpDummyServerBase
    {
        /// <summary>
        /// Stored but never read by cmdEntry.
        /// </summary>
        SimSeqHttpRequestGuildSearchFriend request_;

        public SimSeqDummyServerGuildSearchFriend(SimSeqHttpRequestGuildSearchFriend request)
        {
            request_ = request;
        }

        protected override void cmdEntry()
        {
            SimJsonGuildSearchFriend __result = new SimJsonGuildSearchFriend();
            Done(__result);
        }
    }
}
