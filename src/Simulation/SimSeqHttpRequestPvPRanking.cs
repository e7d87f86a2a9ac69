/*
 * Sends the ranking query and parses its reply, and also serializes single ranking entries.
 * SimSeqHttpRequestPvPRanking supplies its url path and adds round and range as form fields only
 * when their setters were called. It parses the reply text through SimJsonPvPRankingSerializer
 * into jsonResult. On the dummy-server path, cmdDummyServer starts a SimSeqDummyServerPvPRanking
 * on one call and, once phase is 1, takes the result from lastRequest.
 * SimJsonPvPRankingDataSerializer reads and writes one ranking entry with the same key loop as the
 * other serializers.
 */
using DRAROTEC;
using System;

namespace Simulation {
    /**
	 * clientから呼ばれるリクエストの定義を元に生成したコード(ランキング照会)
     */
    public class SimSeqHttpRequestPvPRanking
        : SimSeqHttpRequestBase {
        private int __round;
        /// <summary>
        /// Records whether round was assigned, so an explicit 0 is still sent while a value never
        /// assigned is left out. __range__set does the same for range.
        /// </summary>
        private bool __round__set;
        private int __range;
        private bool __range__set;
        private SimJsonPvPRanking __jsonResult;

        private SysCommandRequest request_;

        public SimSeqHttpRequestPvPRanking() {
        }

        public int round {
            get { return __round; }
            set {
                __round = value;
                __round__set = true;
            }
        }

        public int range {
            get { return __range; }
            set {
                __range = value;
                __range__set = true;
            }
        }

        public SimJsonPvPRanking jsonResult {
            get { return __jsonResult; }
        }

        protected override string url {
            get { return "/socialsv/game/pvp/PvPRanking.do"; }
        }

        protected override void setupField_(SysHttpRequest httpRequest) {
            // With round set to 0 and range never set, only round=0 is added. With neither set, no
            // fields are added.
            if (__round__set)		httpRequest.AddField("round", __round.ToString());
            if (__range__set)		httpRequest.AddField("range", __range.ToString());
        }

        protected override object Deserialize(string __jsonText) {
            // Stores the parsed object before returning it, so jsonResult and the status getters
            // see it afterwards.
            __jsonResult = SimJsonPvPRankingSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
            return __jsonResult;
        }
        protected override void cmdDummyServer() {
            // Phase 0 starts the dummy server sequence and advances phase. A later call with phase
            // 1 reads the dummy result.
            switch (phase) {
                case 0:
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerPvPRanking(this)));
                    ++phase;
                    break;
                case 1:
                    // The as cast gives null if the last result is not a SimJsonPvPRanking.
                    // GetResCode and GetResStatus then report -1.
                    __jsonResult = lastRequest.result as SimJsonPvPRanking;
                    Done(__jsonResult);
                    break;
            }
        }

        protected override int GetResCode() {
            // -1 means there is neither a parsed result nor a dummy result; otherwise the reply's
            // own res code is returned.
            return (__jsonResult == null)? -1 : __jsonResult.res;
        }

        protected override string GetErrorMessage() {
            return (__jsonResult == null)? string.Empty : __jsonResult.msg;
        }

        protected override int GetResStatus() {
            return (__jsonResult == null)? -1 : __jsonResult.stat;
        }
    }


    /**
     * json構造体SimJsonPvPRankingDataのシリアライザ
     */
    public class SimJsonPvPRankingDataSerializer {
        public SimJsonPvPRankingDataSerializer() {
        }

        public static string Serialize(SimJsonPvPRankingData __data) {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /**
		 * jsonReaderからのデシリアライズ
		 */
        public static SimJsonPvPRankingData DeserializeJsonReader(SysJsonReader __reader) {
            SimJsonPvPRankingData d__ = new SimJsonPvPRankingData();
            for (;;) {
                var token = __reader.GetToken();
                if (token.type == SysJsonToken.Type.ObjectBegin) continue;
                if (token.type == SysJsonToken.Type.ObjectEnd) break;
                if (token.type == SysJsonToken.Type.INVALID) break;
                switch (token.GetString()) {
                    // userId, guildId and score, like the other int fields here, are narrowed from
                    // long to int.
                    case "userId":		d__.userId = (int) __reader.GetToken().GetLong(); break;
                    case "name":		d__.name = __reader.GetToken().GetString(); break;
                    case "hunteRank":		d__.hunteRank = (int) __reader.GetToken().GetLong(); break;
                    case "guildId":		d__.guildId = (int) __reader.GetToken().GetLong(); break;
                    case "guildLv":		d__.guildLv = (int) __reader.GetToken().GetLong(); break;
                    case "rank":		d__.rank = (int) __reader.GetToken().GetLong(); break;
                    case "score":		d__.score = (int) __reader.GetToken().GetLong(); break;
                    default:				SysJsonUtil.CheckOptionParams("SimJsonPvPRankingData", token.GetString(), __reader); break;
                }
            }
            return d__;
        }

        public static SysJsonData SerializeJsonData(SimJsonPvPRankingData __data) {
            SysJsonData jd__ = SysJsonData.CreateDictionary();
            jd__["userId"] = (SysJsonData) (long) __data.userId;
            jd__["name"] = (SysJsonData) __data.name;
            jd__["hunteRank"] = (SysJsonData) (long) __data.hunteRank;
            jd__["guildId"] = (SysJsonData) (long) __data.guildId;
            jd__["guildLv"] = (SysJsonData) (long) __data.guildLv;
            jd__["rank"] = (SysJsonData) (long) __data.rank;
            jd__["score"] = (SysJsonData) (long) __data.score;
            return jd__;
        }

    }
}
