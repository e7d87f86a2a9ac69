/*
 * Runs the request sequence for the game base data endpoint, sending an optional hash field, and a
 * dummy server that answers with a default SimJsonGameBaseData. setupField_ sends hash only once
 * it has been assigned, and Deserialize parses and stores the reply. cmdDummyServer steps through
 * two phases, and the getters read res, msg and stat from the stored reply.
 */
namespace Simulation
{
    public class SimSeqDummyServerGameBaseData : DRAROTEC.SimSeqHttpDummyServerBase
    {
        private SimSeqHttpRequestGameBaseData request_;

        public SimSeqDummyServerGameBaseData(SimSeqHttpRequestGameBaseData request)
        {
            request_ = request;
        }

        protected override void cmdEntry()
        {
            var result = new SimJsonGameBaseData();
            Done(result);
        }
    }

    public class SimSeqHttpRequestGameBaseData : SimSeqHttpRequestBase
    {
        private string __hash;
        private bool __hash__set;

        private SimJsonGameBaseData __jsonResult;
        private DRAROTEC.SysCommandRequest request_;

        public SimSeqHttpRequestGameBaseData() { }

        public string hash
        {
            set
            {
                __hash = value;
                __hash__set = true;
            }
            get { return __hash; }
        }

        public SimJsonGameBaseData jsonResult
        {
            get { return __jsonResult; }
        }

        protected override string url { get { return "/socialsv/game/GameBaseData.do"; } }

        protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
        {
            // An assigned hash is sent as its ToString value; if it was never assigned, no hash
            // field is added at all.
            if (__hash__set) httpRequest.AddField("hash", __hash.ToString());
        }

        /// <summary>
        /// The parsed reply is stored before it is returned, and that stored copy is what
        /// jsonResult and the getters below read.
        /// </summary>
        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonGameBaseDataSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
            return __jsonResult;
        }

        protected override void cmdDummyServer()
        {
            switch (phase)
            {
                case 0:
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerGameBaseData(this)));
                    phase++;
                    break;
                case 1:
                    __jsonResult = lastRequest.result as SimJsonGameBaseData;
                    Done(__jsonResult);
                    break;
            }
        }

        /// <summary>
        /// -1 means no reply has been stored yet.
        /// </summary>
        protected override int GetResCode()
        {
            if (__jsonResult == null)
                return -1;
            return __jsonResult.res;
        }

        protected override string GetErrorMessage()
        {
            if (__jsonResult == null)
                return string.Empty;
            return __jsonResult.msg;
        }

        protected override int GetResStatus()
        {
            if (__jsonResult == null)
                return -1;
            return __jsonResult.stat;
        }
    }
}
