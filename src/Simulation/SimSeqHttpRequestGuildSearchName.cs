/*
 * Request sequence for the guild name search endpoint, with one optional string field, name. The
 * reply is stored as a SimJsonGuildSearchName by Deserialize or by the dummy server path, and the
 * res, msg and stat accessors read from that stored object.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimSeqHttpRequestGuildSearchName : SimSeqHttpRequestBase
    {
        protected override string url { get { return "/socialsv/game/guild/GuildSearchName.do"; } }

        // name ギルド名に含まれる文字列
        private string __name;
        /// <summary>
        /// Set by the setter, so any assignment, even an empty string, causes name to be sent.
        /// </summary>
        private bool __name__set;
        public string name { set { __name = value; __name__set = true; } get { return __name; } }

        // フォームフィールド拡張
        protected override void setupField_(SysHttpRequest httpRequest)
        {
            // The value goes to AddField unchanged. If name was never assigned, the request
            // carries no name field.
            if (__name__set) httpRequest.AddField("name", __name);
        }

        /// <summary>
        /// Null until a reply is stored. While it is null, res and stat read as -1 and msg reads as
        /// an empty string.
        /// </summary>
        private SimJsonGuildSearchName __jsonResult;
        public SimJsonGuildSearchName jsonResult { get { return __jsonResult; } }

        // レスポンスのデシリアライズ
        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonGuildSearchNameSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
            return __jsonResult;
        }

        // サーバー通信失敗の時にダミーサーバーレスポンスに使われる
        protected override void cmdDummyServer()
        {
            // Case 0 starts the dummy server and advances phase. Case 1, on a later call, collects
            // its result and completes.
            switch (phase)
            {
                case 0:
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerGuildSearchName(this)));
                    ++phase;
                    break;
                case 1:
                    // The as-cast yields null when the dummy result has a different type.
                    __jsonResult = lastRequest.result as SimJsonGuildSearchName;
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
