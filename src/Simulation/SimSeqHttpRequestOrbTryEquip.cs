/*
 * Describes the OrbTryEquip call: one optional equip string parameter, the endpoint path, and a
 * typed SimJsonOrbTryEquip result. setupField_ sends equip only once it has been assigned.
 * Deserialize stores the parsed reply, while cmdDummyServer takes one from
 * SimSeqDummyServerOrbTryEquip instead. The Get methods then read res, msg and stat from the
 * stored result.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimSeqHttpRequestOrbTryEquip : SimSeqHttpRequestBase
    {
        /// <summary>
        /// Assigning null still raises __equip__set, so setupField_ calls ToString on null and
        /// throws NullReferenceException.
        /// </summary>
        public string equip {
            get {
                return __equip;
            }
            set {
                __equip = value;
                __equip__set = true;
            }
        }
        string __equip;
        bool __equip__set = false;

        protected override string url { get { return "/socialsv/game/equip/OrbTryEquip.do"; } }

        SimJsonOrbTryEquip __jsonResult;
        public SimJsonOrbTryEquip jsonResult {
            get {
                return __jsonResult;
            }
        }

        protected override void setupField_(SysHttpRequest httpRequest)
        {
            if (__equip__set) {
                httpRequest.AddField("equip", __equip.ToString());
            }
        }

        protected override object Deserialize(string __jsonText)
        {
            // The parsed reply is kept in __jsonResult before being returned, because jsonResult
            // and the Get methods read that field.
            __jsonResult = SimJsonOrbTryEquipSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
            return __jsonResult;
        }
        SysCommandRequest request_;

        // ========================================================================= //
        // dimmy server
        // ========================================================================= //
        protected override void cmdDummyServer()
        {
            // Phase 0 passes a new SimSeqDummyServerOrbTryEquip built on this request through
            // setupDummyServer_ into WaitSequence. It then sets phase to 1, so the next call
            // copies out the result.
            switch (phase) {
            case 0:
                WaitSequence(setupDummyServer_(new SimSeqDummyServerOrbTryEquip(this)));
                phase++;
                break;
            case 1:
                // The as cast yields null for a result of any other type, and the Get methods
                // below then report -1 and an empty message.
                __jsonResult = lastRequest.result as SimJsonOrbTryEquip;
                Done( __jsonResult);
                break;
            default:
                break;
            }
        }

        protected override int GetResCode()
        {
            // Without a stored result, -1 stands in for res.
            if (__jsonResult == null) {
                return -1; // internal
            }
            return __jsonResult.res;
        }

        protected override string GetErrorMessage()
        {
            if (__jsonResult == null) {
                return string.Empty;
            }
            return __jsonResult.msg;
        }

        protected override int GetResStatus()
        {
            if (__jsonResult == null) {
                return -1; // internal
            }
            return __jsonResult.stat;
        }
    }
}
