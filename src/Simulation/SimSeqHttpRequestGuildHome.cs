/*
 * Sends the guild home request, which carries no form fields, and parses the reply.
 * SimSeqDummyServerGuildHome stands in for the server and returns a default SimJsonGuildHome.
 * cmdDummyServer runs in two phases: phase 0 starts and waits on the dummy server, and phase 1
 * takes its result. Deserialize and phase 1 both store the parsed reply in __jsonResult, and the
 * result-code getters read it from there.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
    public class SimSeqDummyServerGuildHome : SimSeqHttpDummyServerBase {
        public SimSeqDummyServerGuildHome(SimSeqHttpRequestGuildHome request) {
            request_ = request;
        }

        /// <summary>
        /// The dummy reply is a freshly constructed SimJsonGuildHome, so its res, msg and stat keep
        /// their initial values.
        /// </summary>
        protected override void cmdEntry()
        {
            var __json = new SimJsonGuildHome();
            Done(__json);
        }
        private SimSeqHttpRequestGuildHome request_;
    }
}

namespace Simulation {
    public class SimSeqHttpRequestGuildHome : SimSeqHttpRequestBase {
        public SimSeqHttpRequestGuildHome() {
        }

        /// <summary>
        /// ギルドホーム
        /// </summary>
        public Simulation.SimJsonGuildHome jsonResult {
            get { return __jsonResult; }
        }
        private Simulation.SimJsonGuildHome __jsonResult;

        protected override string url {
            get { return "/socialsv/game/guild/GuildHome.do"; }
        }

        /// <summary>
        /// This endpoint takes no parameters, so nothing is added to the request.
        /// </summary>
        protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest) {
        }

        protected override object Deserialize(string __jsonText)
        {
             // The parsed reply is kept in __jsonResult for jsonResult and the status getters, and
             // is also returned to the caller.
             __jsonResult = global::Simulation.SimJsonGuildHomeSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
            return __jsonResult;
        }

        protected override void cmdDummyServer()
        {
            switch(phase) {
            case 0:
                WaitSequence(setupDummyServer_(new SimSeqDummyServerGuildHome(this)));
                // Advancing the phase means the next call reads the dummy server's result instead
                // of starting it again.
                phase += 1;
                break;
            case 1:
                // The as cast gives null if the result is not a SimJsonGuildHome, and the getters
                // below then report -1 or an empty message.
                __jsonResult = lastRequest.result as Simulation.SimJsonGuildHome;
                Done(__jsonResult);
                break;
            }
        }

        protected override int GetResCode() {
            // When there is no result yet, -1 is returned instead of a code from the response.
            if(__jsonResult == null) return -1;
            return __jsonResult.res;
        }

        protected override string GetErrorMessage() {
            if(__jsonResult == null) return string.Empty;
            return __jsonResult.msg;
        }

        protected override int GetResStatus() {
            if(__jsonResult == null) return -1;
            return __jsonResult.stat;
        }

        private DRAROTEC.SysCommandRequest request_;
    }
}
