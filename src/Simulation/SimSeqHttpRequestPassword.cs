/*
 * Describes the Password call under the account path: one optional password string parameter and a
 * typed SimJsonPassword result. setupField_ sends the password only after it has been assigned.
 * Deserialize stores the parsed reply, while cmdDummyServer gets one from
 * SimSeqDummyServerPassword instead. The Get methods then report res, msg and stat from the stored
 * result.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimSeqHttpRequestPassword : SimSeqHttpRequestBase
    {
        /// <summary>
        /// Assigning null still raises __password__set, so setupField_ calls ToString on null and
        /// throws NullReferenceException.
        /// </summary>
        public string password {
            get {
                return __password;
            }
            set {
                __password = value;
                __password__set = true;
            }
        }
        string __password;
        bool __password__set = false;

        protected override string url { get { return "/socialsv/game/account/Password.do"; } }

        SimJsonPassword __jsonResult;
        public SimJsonPassword jsonResult {
            get {
                return __jsonResult;
            }
        }

        protected override void setupField_(SysHttpRequest httpRequest)
        {
            if (__password__set) {
                httpRequest.AddField("password", __password.ToString());
            }
        }

        protected override object Deserialize(string __jsonText)
        {
            // The parsed reply is kept in __jsonResult before being returned, because jsonResult
            // and the Get methods read that field.
            __jsonResult = SimJsonPasswordSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
            return __jsonResult;
        }
        SysCommandRequest request_;

        // ========================================================================= //
        // dimmy server
        // ========================================================================= //
        protected override void cmdDummyServer()
        {
            // Phase 0 passes a new SimSeqDummyServerPassword built on this request through
            // setupDummyServer_ into WaitSequence. It then sets phase to 1, so the next call takes
            // the result branch.
            switch (phase) {
            case 0:
                WaitSequence(setupDummyServer_(new SimSeqDummyServerPassword(this)));
                phase++;
                break;
            case 1:
                // A result of any other type becomes null through the as cast, so the Get methods
                // report -1 and an empty message.
                __jsonResult = lastRequest.result as SimJsonPassword;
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
