/*
 * Implements the request sequence for the gear-and-gem merge endpoint, plus a dummy server that
 * answers it locally. The caller sets target and sacrifice, and each becomes a form field only
 * once assigned. A real reply is parsed by Deserialize into SimJsonGearAndGemMerge; in dummy mode,
 * cmdDummyServer runs SimSeqDummyServerGearAndGemMerge and takes its result instead. Either way
 * the stored reply drives the result code, message and status getters.
 */
namespace Simulation
{
    public class SimSeqDummyServerGearAndGemMerge : DRAROTEC.SimSeqHttpDummyServerBase
    {
        private SimSeqHttpRequestGearAndGemMerge request_;

        public SimSeqDummyServerGearAndGemMerge(SimSeqHttpRequestGearAndGemMerge request)
        {
            request_ = request;
        }

        /// <summary>
        /// Replies with a default-constructed body, so res and stat are 0, msg is empty and gear is
        /// a new SimJsonGearData.
        /// </summary>
        protected override void cmdEntry()
        {
            var result = new SimJsonGearAndGemMerge();
            Done(result);
        }
    }

    public class SimSeqHttpRequestGearAndGemMerge : SimSeqHttpRequestBase
    {
        private long __target;
        /// <summary>
        /// Each __set flag records whether its property was ever assigned, so an unassigned
        /// parameter is left out of the request instead of being sent as 0 or an empty value.
        /// </summary>
        private bool __target__set;
        private string __sacrifice;
        private bool __sacrifice__set;

        private SimJsonGearAndGemMerge __jsonResult;
        private DRAROTEC.SysCommandRequest request_;

        public SimSeqHttpRequestGearAndGemMerge() { }

        public long target
        {
            set
            {
                __target = value;
                __target__set = true;
            }
            get { return __target; }
        }

        public string sacrifice
        {
            set
            {
                __sacrifice = value;
                __sacrifice__set = true;
            }
            get { return __sacrifice; }
        }

        public SimJsonGearAndGemMerge jsonResult
        {
            get { return __jsonResult; }
        }

        protected override string url { get { return "/socialsv/game/equip/GearAndGemMerge.do"; } }

        /// <summary>
        /// With target set to 42 and sacrifice never set, only the field target with value 42 is
        /// added.
        /// </summary>
        protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
        {
            if (__target__set) httpRequest.AddField("target", __target.ToString());
            if (__sacrifice__set) httpRequest.AddField("sacrifice", __sacrifice.ToString());
        }

        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonGearAndGemMergeSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
            return __jsonResult;
        }

        protected override void cmdDummyServer()
        {
            switch (phase)
            {
                case 0:
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerGearAndGemMerge(this)));
                    phase++;
                    break;
                case 1:
                    __jsonResult = lastRequest.result as SimJsonGearAndGemMerge;
                    Done(__jsonResult);
                    break;
            }
        }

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
