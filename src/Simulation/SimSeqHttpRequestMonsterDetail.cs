/*
 * Sends the monster detail request, adding the monsterId form field only once it has been
 * assigned, and parses the response text into a SimJsonMonsterDetail kept in jsonResult. In the
 * dummy-server path it runs SimSeqDummyServerMonsterDetail over two phases and takes that result
 * instead. The accessors return -1 or an empty string until a result exists.
 */
namespace Simulation
{
    public class SimSeqHttpRequestMonsterDetail : SimSeqHttpRequestBase
    {
        private int __monsterId;
        /// <summary>
        /// The monsterId setter sets this flag, so assigning 0 still counts as set and sends "0".
        /// </summary>
        private bool __monsterId__set;
        public int monsterId
        {
            get
            {
                return __monsterId;
            }
            set
            {
                __monsterId = value;
                __monsterId__set = true;
            }
        }

        private SimJsonMonsterDetail __jsonResult;
        public SimJsonMonsterDetail jsonResult
        {
            get
            {
                return __jsonResult;
            }
        }

        private DRAROTEC.SysCommandRequest request_;
        protected override string url
        {
            get
            {
                return "/socialsv/game/monster/MonsterDetail.do";
            }
        }

        protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
        {
            // Without an assignment the field is left out of the request entirely rather than sent
            // as 0.
            if (__monsterId__set)
            {
                httpRequest.AddField("monsterId", __monsterId.ToString());
            }
        }

        protected override object Deserialize(string __jsonText)
        {
            // Stores the parsed result in the field before returning it, so the accessors below
            // can read it.
            return (__jsonResult = SimJsonMonsterDetailSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText)));
        }

        protected override void cmdDummyServer()
        {
            switch (phase)
            {
                case 0:
                {
                    // Starts the dummy server sequence and waits on it, then advances phase so
                    // that the next pass takes case 1.
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerMonsterDetail(this)));
                    phase++;
                    break;
                }
                case 1:
                {
                    // The as cast gives null if the result is not a SimJsonMonsterDetail, and the
                    // accessors then report -1.
                    __jsonResult = (lastRequest.result as SimJsonMonsterDetail);
                    Done(__jsonResult);
                    break;
                }
            }
        }

        protected override int GetResCode()
        {
            if (__jsonResult == null)
            {
                return -1;
            }
            return __jsonResult.res;
        }

        protected override string GetErrorMessage()
        {
            if (__jsonResult == null)
            {
                return string.Empty;
            }
            return __jsonResult.msg;
        }

        protected override int GetResStatus()
        {
            if (__jsonResult == null)
            {
                return -1;
            }
            return __jsonResult.stat;
        }
    }
}
