/*
 * Request sequence for the guild search endpoint, with five optional int filters. Each filter has
 * a flag that its setter raises, and setupField_ sends only the flagged filters. The reply becomes
 * a SimJsonGuildSearch through Deserialize or the dummy server path, and the res, msg and stat
 * accessors read from that stored object.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimSeqHttpRequestGuildSearch : SimSeqHttpRequestBase
    {
        protected override string url { get { return "/socialsv/game/guild/GuildSearch.do"; } }

        // activity 活動方針
        private int __activity;
        /// <summary>
        /// Set by the setter, so an explicit 0 is still sent. The other four flags below work the
        /// same way.
        /// </summary>
        private bool __activity__set;
        public int activity { set { __activity = value; __activity__set = true; } get { return __activity; } }

        private int __scale;
        private bool __scale__set;
        public int scale { set { __scale = value; __scale__set = true; } get { return __scale; } }

        private int __level;
        private bool __level__set;
        public int level { set { __level = value; __level__set = true; } get { return __level; } }

        private int __admission;
        private bool __admission__set;
        public int admission { set { __admission = value; __admission__set = true; } get { return __admission; } }

        // gvgRankId ギルド階級ランクID
        private int __gvgRankId;
        private bool __gvgRankId__set;
        public int gvgRankId { set { __gvgRankId = value; __gvgRankId__set = true; } get { return __gvgRankId; } }

        // フォームフィールド拡張
        protected override void setupField_(SysHttpRequest httpRequest)
        {
            // For example, setting activity = 2 and level = 10 sends only activity=2 and level=10.
            // scale, admission and gvgRankId are left out.
            if (__activity__set) httpRequest.AddField("activity", __activity.ToString());
            if (__scale__set) httpRequest.AddField("scale", __scale.ToString());
            if (__level__set) httpRequest.AddField("level", __level.ToString());
            if (__admission__set) httpRequest.AddField("admission", __admission.ToString());
            if (__gvgRankId__set) httpRequest.AddField("gvgRankId", __gvgRankId.ToString());
        }

        /// <summary>
        /// Null until filled. While it is null, the accessors return -1 for res and stat and an
        /// empty msg.
        /// </summary>
        private SimJsonGuildSearch __jsonResult;
        public SimJsonGuildSearch jsonResult { get { return __jsonResult; } }

        // レスポンスのデシリアライズ
        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonGuildSearchSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
            return __jsonResult;
        }

        // サーバー通信失敗の時にダミーサーバーレスポンスに使われる
        protected override void cmdDummyServer()
        {
            // Phase 0 starts the dummy server and advances phase. Phase 1, on a later call, reads
            // the result and completes.
            switch (phase)
            {
                case 0:
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerGuildSearch(this)));
                    ++phase;
                    break;
                case 1:
                    // The as-cast gives null for a result of another type, and the accessors then
                    // return -1.
                    __jsonResult = lastRequest.result as SimJsonGuildSearch;
                    Done(__jsonResult);
                    break;
            }
        }


        // レスポンスのres
        protected override int GetResCode() { return __jsonResult != null ? __jsonResult.res : -1; }

        // レスポンスのmsg
        protected override string GetErrorMessage() { return __jsonResult != null ? __jsonResult.msg : string.Empty; }

        // レスポンスのstat
        protected override int GetResStatus() { return __jsonResult != null ? __jsonResult.stat : -1; }
    }
}
