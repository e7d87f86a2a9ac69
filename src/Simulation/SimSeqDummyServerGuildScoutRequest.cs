namespace Simulation
{
    public class SimSeqDummyServerGuildScoutRequest : DRAROTEC.SimSeqHttpDummyServerBase
    {
        /// <summary>
        /// Kept from the constructor. cmdEntry ignores it, so the id that was sent has no effect
        /// here.
        /// </summary>
        SimSeqHttpRequestGuildScoutRequest request_;

        public SimSeqDummyServerGuildScoutRequest(SimSeqHttpRequestGuildScoutRequest request)
        {
            request_ = request;
        }

        protected override void cmdEntry()
        {
            SimJsonGuildScoutRequest __result = new SimJsonGuildScoutRequest();
            Done(__result);
        }
    }
}
