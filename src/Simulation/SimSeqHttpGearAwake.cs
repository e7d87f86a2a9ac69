/*
 * Provides the gear-awake request sequence and its dummy server. Assigning target or type marks
 * that value for sending, and setupField_ adds only the marked values as string fields. The reply,
 * whether parsed from JSON text or taken from the dummy server, is kept in __jsonResult for the
 * jsonResult property and the three status getters.
 */
namespace Simulation
{
    public class SimSeqDummyServerGearAwake : DRAROTEC.SimSeqHttpDummyServerBase
    {
        private SimSeqHttpRequestGearAwake request_;

        public SimSeqDummyServerGearAwake(SimSeqHttpRequestGearAwake request)
        {
            request_ = request;
        }

        protected override void cmdEntry()
        {
            var result = new SimJsonGearAwake();
            Done(result);
        }
    }

    public class SimSeqHttpRequestGearAwake : SimSeqHttpRequestBase
    {
        private long __target;
        private bool __target__set;
        private int __type;
        private bool __type__set;

        private SimJsonGearAwake __jsonResult;
        private DRAROTEC.SysCommandRequest request_;

        public SimSeqHttpRequestGearAwake() { }

        public long target
        {
            set
            {
                __target = value;
                __target__set = true;
            }
            get { return __target; }
        }

        public int type
        {
            set
            {
                __type = value;
                __type__set = true;
            }
            get { return __type; }
        }

        public SimJsonGearAwake jsonResult
        {
            get { return __jsonResult; }
        }

        protected override string url { get { return "/socialsv/game/equip/GearAwake.do"; } }

        protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
        {
            if (__target__set) httpRequest.AddField("target", __target.ToString());
            if (__type__set) httpRequest.AddField("type", __type.ToString());
        }

        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonGearAwakeSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
            return __jsonResult;
        }

        protected override void cmdDummyServer()
        {
            // Runs over two calls: phase 0 starts the dummy server as a sequence to wait on and
            // advances phase, and phase 1 reads lastRequest.result. The as cast yields null if
            // that result is not a SimJsonGearAwake.
            switch (phase)
            {
                case 0:
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerGearAwake(this)));
                    phase++;
                    break;
                case 1:
                    __jsonResult = lastRequest.result as SimJsonGearAwake;
                    Done(__jsonResult);
                    break;
            }
        }

        /// <summary>
        /// Returns -1 while no reply is stored, including after phase 1's cast gave null; otherwise
        /// it returns the reply's res, which is 0 in the dummy server's default body.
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
