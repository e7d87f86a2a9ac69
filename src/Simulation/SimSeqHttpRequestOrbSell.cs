/*
 * Describes the OrbSell call: five optional int parameters (orbId, level, num, estimateGold,
 * estimateMedal), the endpoint path, and a typed SimJsonOrbSell result. Each setter flags its
 * value, and setupField_ sends only flagged ones. Deserialize stores the parsed reply, and
 * cmdDummyServer takes a result from SimSeqDummyServerOrbSell instead. The Get methods read res,
 * msg and stat from whichever result is held.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimSeqHttpRequestOrbSell : SimSeqHttpRequestBase
    {
        /// <summary>
        /// Setting the property also raises __orbId__set, so an explicitly assigned 0 is sent,
        /// while an orbId never assigned is not added at all.
        /// </summary>
        public int orbId {
            get {
                return __orbId;
            }
            set {
                __orbId = value;
                __orbId__set = true;
            }
        }
        int __orbId;
        bool __orbId__set = false;

        public int level {
            get {
                return __level;
            }
            set {
                __level = value;
                __level__set = true;
            }
        }
        int __level;
        bool __level__set = false;

        public int num {
            get {
                return __num;
            }
            set {
                __num = value;
                __num__set = true;
            }
        }
        int __num;
        bool __num__set = false;

        /// <summary>
        /// estimateGold and estimateMedal follow the same pattern: each is sent only if assigned,
        /// even when the assigned value is 0.
        /// </summary>
        public int estimateGold {
            get {
                return __estimateGold;
            }
            set {
                __estimateGold = value;
                __estimateGold__set = true;
            }
        }
        int __estimateGold;
        bool __estimateGold__set = false;

        public int estimateMedal {
            get {
                return __estimateMedal;
            }
            set {
                __estimateMedal = value;
                __estimateMedal__set = true;
            }
        }
        int __estimateMedal;
        bool __estimateMedal__set = false;

        protected override string url { get { return "/socialsv/game/equip/OrbSell.do"; } }

        SimJsonOrbSell __jsonResult;
        public SimJsonOrbSell jsonResult {
            get {
                return __jsonResult;
            }
        }

        /// <summary>
        /// Adds only flagged parameters, each as its int's ToString text and in this fixed order.
        /// Setting orbId to 12 and num to 3 sends orbId "12" and num "3", and nothing for level or
        /// the estimates.
        /// </summary>
        protected override void setupField_(SysHttpRequest httpRequest)
        {
            if (__orbId__set) {
                httpRequest.AddField("orbId", __orbId.ToString());
            }
            if (__level__set) {
                httpRequest.AddField("level", __level.ToString());
            }
            if (__num__set) {
                httpRequest.AddField("num", __num.ToString());
            }
            if (__estimateGold__set) {
                httpRequest.AddField("estimateGold", __estimateGold.ToString());
            }
            if (__estimateMedal__set) {
                httpRequest.AddField("estimateMedal", __estimateMedal.ToString());
            }
        }

        /// <summary>
        /// The parsed reply is kept in __jsonResult before being returned, because jsonResult and
        /// the Get methods read that field.
        /// </summary>
        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonOrbSellSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
            return __jsonResult;
        }
        SysCommandRequest request_;

        // ========================================================================= //
        // dimmy server
        // ========================================================================= //
        protected override void cmdDummyServer()
        {
            // Phase 0 hands a new SimSeqDummyServerOrbSell built on this request through
            // setupDummyServer_ to WaitSequence. It then moves phase to 1, so the next call copies
            // out the result.
            switch (phase) {
            case 0:
                WaitSequence(setupDummyServer_(new SimSeqDummyServerOrbSell(this)));
                phase++;
                break;
            case 1:
                // If lastRequest.result is not a SimJsonOrbSell, the as cast yields null, and Done
                // receives null.
                __jsonResult = lastRequest.result as SimJsonOrbSell;
                Done( __jsonResult);
                break;
            default:
                break;
            }
        }

        protected override int GetResCode()
        {
            // With no stored result, -1 is reported in place of res.
            if (__jsonResult == null) {
                return -1; // internal
            }
            return __jsonResult.res;
        }

        protected override string GetErrorMessage()
        {
            // With no stored result, the error message is an empty string, not null.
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
