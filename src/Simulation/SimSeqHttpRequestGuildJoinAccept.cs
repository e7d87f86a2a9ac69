/*
 * Sends the accept call for a guild join request, identified by the applicant's user id, and
 * parses the reply into SimJsonGuildJoinAccept. The id field is posted only if it was assigned.
 * For dummy runs, SimSeqDummyServerGuildJoinAccept answers with a default SimJsonGuildJoinAccept.
 * cmdDummyServer starts that answer in phase 0 and reads it in phase 1. __jsonResult holds
 * whichever reply arrived last and backs jsonResult and the three status getters.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
    public class SimSeqDummyServerGuildJoinAccept : SimSeqHttpDummyServerBase {
        public SimSeqDummyServerGuildJoinAccept(SimSeqHttpRequestGuildJoinAccept request) {
            request_ = request;
        }

        protected override void cmdEntry()
        {
            // The dummy reply has default res, msg and stat whatever the id is.
            var __json = new SimJsonGuildJoinAccept();
            Done(__json);
        }
        private SimSeqHttpRequestGuildJoinAccept request_;
    }
}

namespace Simulation {
    public class SimSeqHttpRequestGuildJoinAccept : SimSeqHttpRequestBase {
        public SimSeqHttpRequestGuildJoinAccept() {
        }

        // 申請者のユーザID
        public int id {
            get { return __id; }
            // The setter sets a flag as well as the value, so an id is sent only after it has been
            // assigned at least once.
            set { __id = value; __id__set = true; }
        }
        private int __id;
        private bool __id__set;

        /// <summary>
        /// ギルド加入申請受諾
        /// </summary>
        public Simulation.SimJsonGuildJoinAccept jsonResult {
            get { return __jsonResult; }
        }
        private Simulation.SimJsonGuildJoinAccept __jsonResult;

        protected override string url {
            get { return "/socialsv/game/guild/GuildJoinAccept.do"; }
        }

        protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest) {
            // An unassigned id sends no field at all, while an assigned id, even 0, is sent as its
            // decimal text.
            if(__id__set) httpRequest.AddField("id", __id.ToString());
        }

        protected override object Deserialize(string __jsonText)
        {
             // Each parse overwrites __jsonResult, so jsonResult always reflects the most recent
             // reply.
             __jsonResult = global::Simulation.SimJsonGuildJoinAcceptSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
            return __jsonResult;
        }

        protected override void cmdDummyServer()
        {
            switch(phase) {
            case 0:
                WaitSequence(setupDummyServer_(new SimSeqDummyServerGuildJoinAccept(this)));
                // After the dummy sequence is started, the phase advances so the following call
                // reads its result.
                phase += 1;
                break;
            case 1:
                // An as cast to another type yields null, which the getters turn into -1 or an
                // empty string.
                __jsonResult = lastRequest.result as Simulation.SimJsonGuildJoinAccept;
                Done(__jsonResult);
                break;
            }
        }

        protected override int GetResCode() {
            // -1 is returned when no reply has been stored yet.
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
