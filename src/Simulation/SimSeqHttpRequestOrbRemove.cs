/*
 * Describes the OrbRemove call: optional uniqueId, isBreak and isFree parameters, the endpoint
 * path, and a typed SimJsonOrbRemove result. Assigning a property marks it set, and setupField_
 * sends only set parameters. Deserialize parses the reply into jsonResult, while cmdDummyServer
 * gets the result from SimSeqDummyServerOrbRemove instead. GetResCode, GetErrorMessage and
 * GetResStatus read whichever result was stored last.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimSeqHttpRequestOrbRemove : SimSeqHttpRequestBase
    {
        /// <summary>
        /// The setter also raises __uniqueId__set, so an explicitly assigned 0 is still sent, while
        /// a property never assigned is left out.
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

        public bool isBreak {
            get {
                return __isBreak;
            }
            set {
                __isBreak = value;
                __isBreak__set = true;
            }
        }
        bool __isBreak;
        bool __isBreak__set = false;

        public bool isFree {
            get {
                return __isFree;
            }
            set {
                __isFree = value;
                __isFree__set = true;
            }
        }
        bool __isFree;
        bool __isFree__set = false;

        protected override string url { get { return "/socialsv/game/equip/OrbRemove.do"; } }

        SimJsonOrbRemove __jsonResult;
        public SimJsonOrbRemove jsonResult {
            get {
                return __jsonResult;
            }
        }

        protected override void setupField_(SysHttpRequest httpRequest)
        {
            if (__uniqueId__set) {
                httpRequest.AddField("uniqueId", __uniqueId.ToString());
            }
            if (__isBreak__set) {
                // bool.ToString yields "True" or "False", so isBreak and isFree are sent with a
                // capital first letter.
                httpRequest.AddField("isBreak", __isBreak.ToString());
            }
            if (__isFree__set) {
                httpRequest.AddField("isFree", __isFree.ToString());
            }
        }

        /// <summary>
        /// The parsed reply is kept in __jsonResult before being returned, because jsonResult and
        /// the Get methods below read that field.
        /// </summary>
        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonOrbRemoveSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
            return __jsonResult;
        }
        SysCommandRequest request_;

        // ========================================================================= //
        // dimmy server
        // ========================================================================= //
        protected override void cmdDummyServer()
        {
            // Runs as two steps. In phase 0, a new SimSeqDummyServerOrbRemove built on this
            // request is passed through setupDummyServer_ into WaitSequence, and phase moves to 1
            // so a later call takes the result branch.
            switch (phase) {
            case 0:
                WaitSequence(setupDummyServer_(new SimSeqDummyServerOrbRemove(this)));
                phase++;
                break;
            case 1:
                // The as cast leaves __jsonResult null if the dummy result is not a
                // SimJsonOrbRemove, so the Get methods then report -1 and an empty message.
                __jsonResult = lastRequest.result as SimJsonOrbRemove;
                Done( __jsonResult);
                break;
            default:
                break;
            }
        }

        protected override int GetResCode()
        {
            // Until a result is stored, or after a failed cast, the code reports -1 instead of
            // reading res.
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
