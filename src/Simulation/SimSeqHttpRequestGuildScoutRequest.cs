/*
 * Request sequence for the guild scout request endpoint, which sends an optional id field. The
 * response is stored as a SimJsonGuildScoutRequest by Deserialize or by the dummy server path, and
 * the res, msg and stat accessors read from it.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimSeqHttpRequestGuildScoutRequest : SimSeqHttpRequestBase
    {
        protected override string url { get { return "/socialsv/game/guild/GuildScoutRequest.do"; } }

        private int __id;
        /// <summary>
        /// Records whether id was ever assigned, which lets an explicit 0 be told apart from never
        /// set.
        /// </summary>
        private bool __id__set;
        public int id { set { __id = value; __id__set = true; } get { return __id; } }

        // フォームフィールド拡張
        protected override void setupField_(SysHttpRequest httpRequest)
        {
            // If id was set to 0, the field id=0 is sent. If id was never set, no id field is sent
            // at all.
            if (__id__set) httpRequest.AddField("id", __id.ToString());
        }

        /// <summary>
        /// Null until a response or dummy result is stored. While it is null, the accessors return
        /// -1 and an empty message.
        /// </summary>
        private SimJsonGuildScoutRequest __jsonResult;
        public SimJsonGuildScoutRequest jsonResult { get { return __jsonResult; } }

        // レスポンスのデシリアライズ
        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonGuildScoutRequestSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
            return __jsonResult;
        }

        // サーバー通信失敗の時にダミーサーバーレスポンスに使われる
        protected override void cmdDummyServer()
        {
            // Case 0 starts the dummy server and moves to phase 1. Case 1 then collects that
            // server's result.
            switch (phase)
            {
                case 0:
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerGuildScoutRequest(this)));
                    ++phase;
                    break;
                case 1:
                    // The as-cast yields null if the result has another type.
                    __jsonResult = lastRequest.result as SimJsonGuildScoutRequest;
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
