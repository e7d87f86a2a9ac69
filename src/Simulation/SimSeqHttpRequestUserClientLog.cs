/*
 * Sends a client log entry, an integer kind plus a text log, to a fixed server path and keeps the
 * parsed SimJsonUserClientLog reply. Fields, parsing, the two-step dummy-server path and the -1 or
 * empty fallbacks work the same way as in the other request classes.
 */
#pragma warning disable 0109
namespace Simulation
{
    public class SimSeqHttpRequestUserClientLog : SimSeqHttpRequestBase
    {
        private int __kind;
        /// <summary>
        /// kind is sent only after its setter has run, so a kind that is never assigned is omitted
        /// rather than sent as 0.
        /// </summary>
        private bool __kind__set;

        private string __log;
        private bool __log__set;

        /// <summary>
        /// Null until Deserialize or the dummy-server step stores a reply.
        /// </summary>
        private SimJsonUserClientLog __jsonResult;

        DRAROTEC.SysCommandRequest request_;

        public SimSeqHttpRequestUserClientLog()
        {

        }

        public int kind
        {
            get
            {
                return __kind;
            }
            set
            {
                __kind = value;
                __kind__set = true;
            }
        }

        public string log
        {
            get
            {
                return __log;
            }
            set
            {
                __log = value;
                __log__set = true;
            }
        }

        public SimJsonUserClientLog jsonResult
        {
            get
            {
                return __jsonResult;
            }
        }

        protected override string url
        {
            get
            {
                return "/socialsv/game/UserClientLog.do";
            }
        }

        /// <summary>
        /// Adds at most two fields, kind and then log, each only when its property was assigned.
        /// </summary>
        protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
        {
            if (__kind__set) { httpRequest.AddField("kind", __kind.ToString()); }
            if (__log__set) { httpRequest.AddField("log", __log.ToString()); }
        }

        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonUserClientLogSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
            return __jsonResult;
        }

        /// <summary>
        /// Step 0 hands control to the dummy-server sequence and advances phase. Step 1 reads that
        /// sequence's result and finishes with it.
        /// </summary>
        protected override void cmdDummyServer()
        {
            switch (phase)
            {
                case 0:
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerUserClientLog(this)));
                    phase++;
                    break;

                case 1:
                    // A result of any other type becomes null, which the Get* methods report as -1
                    // or an empty message.
                    __jsonResult = lastRequest.result as SimJsonUserClientLog;
                    Done(__jsonResult);
                    break;
            }
        }

        protected override int GetResCode()
        {
            if (__jsonResult == null) return -1;
            return __jsonResult.res;
        }

        protected override string GetErrorMessage()
        {
            if (__jsonResult == null) return string.Empty;
            return __jsonResult.msg;
        }

        protected override int GetResStatus()
        {
            if (__jsonResult == null) return -1;
            return __jsonResult.stat;
        }
    }
}
