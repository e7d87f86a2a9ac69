/*
 * Describes the OrbSlotGrow call: optional uniqueId, slotNum, target, isRetry and type parameters,
 * the endpoint path, and a typed SimJsonOrbSlotGrow result. Setters flag what was assigned, and
 * setupField_ sends only flagged parameters as ToString text. Deserialize stores the parsed reply,
 * and cmdDummyServer gets one from SimSeqDummyServerOrbSlotGrow instead. The Get methods read res,
 * msg and stat from whichever result is held.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimSeqHttpRequestOrbSlotGrow : SimSeqHttpRequestBase
    {
        /// <summary>
        /// Assigning uniqueId also raises __uniqueId__set, so an assigned 0 is sent, while an
        /// untouched uniqueId is left out.
        /// </summary>
        public long uniqueId {
            get {
                return __uniqueId;
            }
            set {
                __uniqueId = value;
                __uniqueId__set = true;
            }
        }
        long __uniqueId;
        bool __uniqueId__set = false;

        public int slotNum {
            get {
                return __slotNum;
            }
            set {
                __slotNum = value;
                __slotNum__set = true;
            }
        }
        int __slotNum;
        bool __slotNum__set = false;

        /// <summary>
        /// Assigning null still raises __target__set, and setupField_ then calls ToString on null,
        /// which throws NullReferenceException.
        /// </summary>
        public string target {
            get {
                return __target;
            }
            set {
                __target = value;
                __target__set = true;
            }
        }
        string __target;
        bool __target__set = false;

        /// <summary>
        /// isRetry is sent through bool.ToString, so the text is "True" or "False".
        /// </summary>
        public bool isRetry {
            get {
                return __isRetry;
            }
            set {
                __isRetry = value;
                __isRetry__set = true;
            }
        }
        bool __isRetry;
        bool __isRetry__set = false;

        public int type {
            get {
                return __type;
            }
            set {
                __type = value;
                __type__set = true;
            }
        }
        int __type;
        bool __type__set = false;

        protected override string url { get { return "/socialsv/game/equip/OrbSlotGrow.do"; } }

        SimJsonOrbSlotGrow __jsonResult;
        public SimJsonOrbSlotGrow jsonResult {
            get {
                return __jsonResult;
            }
        }

        /// <summary>
        /// Parameters are added in this order, and only if assigned. Setting slotNum to 2 and
        /// isRetry to false sends slotNum "2" and isRetry "False", with nothing for uniqueId,
        /// target or type.
        /// </summary>
        protected override void setupField_(SysHttpRequest httpRequest)
        {
            if (__uniqueId__set) {
                httpRequest.AddField("uniqueId", __uniqueId.ToString());
            }
            if (__slotNum__set) {
                httpRequest.AddField("slotNum", __slotNum.ToString());
            }
            if (__target__set) {
                httpRequest.AddField("target", __target.ToString());
            }
            if (__isRetry__set) {
                httpRequest.AddField("isRetry", __isRetry.ToString());
            }
            if (__type__set) {
                httpRequest.AddField("type", __type.ToString());
            }
        }

        protected override object Deserialize(string __jsonText)
        {
            // The parsed reply is kept in __jsonResult before being returned, because jsonResult
            // and the Get methods read that field.
            __jsonResult = SimJsonOrbSlotGrowSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
            return __jsonResult;
        }
        SysCommandRequest request_;

        // ========================================================================= //
        // dimmy server
        // ========================================================================= //
        protected override void cmdDummyServer()
        {
            // Phase 0 passes a new SimSeqDummyServerOrbSlotGrow built on this request through
            // setupDummyServer_ into WaitSequence. It then sets phase to 1, so the next call picks
            // up the result.
            switch (phase) {
            case 0:
                WaitSequence(setupDummyServer_(new SimSeqDummyServerOrbSlotGrow(this)));
                phase++;
                break;
            case 1:
                // A result that is not a SimJsonOrbSlotGrow becomes null through the as cast,
                // which the Get methods below report as -1 and an empty message.
                __jsonResult = lastRequest.result as SimJsonOrbSlotGrow;
                Done( __jsonResult);
                break;
            default:
                break;
            }
        }

        protected override int GetResCode()
        {
            // With no result stored yet, or after a failed cast, -1 is reported in place of res.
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
