/*
 * Request sequence for the guild ID search endpoint, with one optional string field, code. The
 * reply becomes a SimJsonGuildSearchID through Deserialize or the dummy server path, and the res,
 * msg and stat accessors read from that stored object.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimSeqHttpRequestGuildSearchID : SimSeqHttpRequestBase
    {
        protected override string url { get { return "/socialsv/game/guild/GuildSearchID.do"; } }

        // code IDに含まれる文字列
        private string __code;
        /// <summary>
        /// Raised by the setter, so assigning even an empty string marks code for sending.
        /// </summary>
        private bool __code__set;
        public string code { set { __code = value; __code__set = true; } get { return __code; } }

        // フォームフィールド拡張
        protected override void setupField_(SysHttpRequest httpRequest)
        {
            // The string is passed to AddField as is. If code was never assigned, no code field is
            // added.
            if (__code__set) httpRequest.AddField("code", __code);
        }

        /// <summary>
        /// Null until filled. While it is null, the accessors return -1 and an empty message.
        /// </summary>
        private SimJsonGuildSearchID __jsonResult;
        public SimJsonGuildSearchID jsonResult { get { return __jsonResult; } }

        // レスポンスのデシリアライズ
        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonGuildSearchIDSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
            return __jsonResult;
        }

        // サーバー通信失敗の時にダミーサーバーレスポンスに使われる
        protected override void cmdDummyServer()
        {
            // Phase 0 starts the dummy server and advances phase. Phase 1 takes its result and
            // completes.
            switch (phase)
            {
                case 0:
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerGuildSearchID(this)));
                    ++phase;
                    break;
                case 1:
                    // The as-cast gives null if the result is of another type.
                    __jsonResult = lastRequest.result as SimJsonGuildSearchID;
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
