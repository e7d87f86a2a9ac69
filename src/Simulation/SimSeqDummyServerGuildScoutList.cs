namespace Simulation
{
    public class SimSeqDummyServerGuildScoutList : DRAROTEC.SimSeqHttpDummyServerBase
    {
        /// <summary>
        /// Held for the constructor but never read by cmdEntry.
        /// </summary>
        SimSeqHttpRequestGuildScoutList request_;

        public SimSeqDummyServerGuildScoutList(SimSeqHttpRequestGuildScoutList request)
        {
            request_ = request;
        }

        protected override void cmdEntry()
        {
            SimJsonGuildScoutList __result = new SimJsonGuildScoutList();
            Done(__result);
        }
    }
}
