/*
 * Sends a guild join request and parses the reply, including its join flag, into
 * SimJsonGuildJoinRequest. The id is posted only once it has been set.
 * SimSeqDummyServerGuildJoinRequest returns a default reply, whose join flag is false, when the
 * dummy server is used. cmdDummyServer starts that reply in phase 0 and picks it up in phase 1.
 * __jsonResult holds the latest reply for jsonResult and the result-code, message and status
 * getters.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
    public class SimSeqDummyServerGuildJoinRequest : SimSeqHttpDummyServerBase {
        public SimSeqDummyServerGuildJoinRequest(SimSeqHttpRequestGuildJoinRequest request) {
            request_ = request;
        }

        protected override void cmdEntry()
        {
            // A new SimJsonGuildJoinRequest has join false and zero codes, and that is what the
            // dummy reply returns.
            var __json = new SimJsonGuildJoinRequest();
            Done(__json);
        }
        private SimSeqHttpRequestGuildJoinRequest request_;
    }
}

namespace Simulation {
    public class SimSeqHttpRequestGuildJoinRequest : SimSeqHttpRequestBase {
        public SimSeqHttpRequestGuildJoinRequest() {
        }

        public int id {
            get { return __id; }
            // Assigning id raises the flag that decides whether setupField_ posts it.
            set { __id = value; __id__set = true; }
        }
        private int __id;
        private bool __id__set;

        /// <summary>
        /// ギルド加入申請
        /// </summary>
        public Simulation.SimJsonGuildJoinRequest jsonResult {
            get { return __jsonResult; }
        }
        private Simulation.SimJsonGuildJoinRequest __jsonResult;

        protected override string url {
            get { return "/socialsv/game/guild/GuildJoinRequest.do"; }
        }

        protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest) {
            // The id is sent as decimal text only after it has been assigned, so an explicit 0 is
            // still sent.
            if(__id__set) httpRequest.AddField("id", __id.ToString());
        }

        protected override object Deserialize(string __jsonText)
        {
             // Parsing replaces the previous result, and the new one is returned.
             __jsonResult = global::Simulation.SimJsonGuildJoinRequestSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
            return __jsonResult;
        }

        protected override void cmdDummyServer()
        {
            switch(phase) {
            case 0:
                WaitSequence(setupDummyServer_(new SimSeqDummyServerGuildJoinRequest(this)));
                // Incrementing the phase ensures the dummy sequence is started only once.
                phase += 1;
                break;
            case 1:
                // An as cast yields null for any other result type, and the getters then fall back
                // to -1 or an empty string.
                __jsonResult = lastRequest.result as Simulation.SimJsonGuildJoinRequest;
                Done(__jsonResult);
                break;
            }
        }

        protected override int GetResCode() {
            // Without a stored reply the code is -1.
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
