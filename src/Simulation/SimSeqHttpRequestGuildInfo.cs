/*
 * Sends the guild info request for one guild and parses the reply into SimJsonGuildInfo. The id is
 * posted only if it was assigned. SimSeqDummyServerGuildInfo replies with a default
 * SimJsonGuildInfo. cmdDummyServer runs that dummy in phase 0 and collects its result in phase 1.
 * Both Deserialize and phase 1 fill __jsonResult, which the code, message and status getters read
 * and which falls back to -1 or empty when null.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
    public class SimSeqDummyServerGuildInfo : SimSeqHttpDummyServerBase {
        public SimSeqDummyServerGuildInfo(SimSeqHttpRequestGuildInfo request) {
            request_ = request;
        }

        protected override void cmdEntry()
        {
            // The dummy reply is built with default values and does not depend on the request's
            // id.
            var __json = new SimJsonGuildInfo();
            Done(__json);
        }
        private SimSeqHttpRequestGuildInfo request_;
    }
}

namespace Simulation {
    public class SimSeqHttpRequestGuildInfo : SimSeqHttpRequestBase {
        public SimSeqHttpRequestGuildInfo() {
        }

        // ギルドID
        public int id {
            get { return __id; }
            // Setting the id also marks it as set, so setupField_ can tell an explicit 0 apart
            // from an id that was never assigned.
            set { __id = value; __id__set = true; }
        }
        private int __id;
        private bool __id__set;

        /// <summary>
        /// ギルド情報
        /// </summary>
        public Simulation.SimJsonGuildInfo jsonResult {
            get { return __jsonResult; }
        }
        private Simulation.SimJsonGuildInfo __jsonResult;

        protected override string url {
            get { return "/socialsv/game/guild/GuildInfo.do"; }
        }

        protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest) {
            // The id field is added only after the setter has run: with id = 0 assigned the
            // request posts id=0, and with no assignment no id field is sent.
            if(__id__set) httpRequest.AddField("id", __id.ToString());
        }

        protected override object Deserialize(string __jsonText)
        {
             // The parsed reply replaces any earlier result and is also returned.
             __jsonResult = global::Simulation.SimJsonGuildInfoSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
            return __jsonResult;
        }

        protected override void cmdDummyServer()
        {
            switch(phase) {
            case 0:
                WaitSequence(setupDummyServer_(new SimSeqDummyServerGuildInfo(this)));
                // Moving to phase 1 makes the next call read the finished dummy sequence's result.
                phase += 1;
                break;
            case 1:
                // If the result has another type, the as cast yields null and the getters report
                // -1 or an empty message.
                __jsonResult = lastRequest.result as Simulation.SimJsonGuildInfo;
                Done(__jsonResult);
                break;
            }
        }

        protected override int GetResCode() {
            // -1 means no response has been parsed or received.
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
