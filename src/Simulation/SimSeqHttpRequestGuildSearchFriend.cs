/*
 * Request sequence for the friend guild search endpoint, which sends no form fields. The reply is
 * stored as a SimJsonGuildSearchFriend by Deserialize or by the dummy server path, and the res,
 * msg and stat accessors read from it.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimSeqHttpRequestGuildSearchFriend : SimSeqHttpRequestBase
    {
        protected override string url { get { return "/socialsv/game/guild/GuildSearchFriend.do"; } }

        // フォームフィールド拡張
        protected override void setupField_(SysHttpRequest httpRequest)
        {
        }

        /// <summary>
        /// Null until a reply is stored. While it is null, res and stat read as -1 and msg reads as
        /// an empty string.
        /// </summary>
        private SimJsonGuildSearchFriend __jsonResult;
        public SimJsonGuildSearchFriend jsonResult { get { return __jsonResult; } }

        // レスポンスのデシリアライズ
        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonGuildSearchFriendSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
            return __jsonResult;
        }

        // サーバー通信失敗の時にダミーサーバーレスポンスに使われる
        protected override void cmdDummyServer()
        {
            // Phase 0 launches the dummy server and increments phase, so the next call finishes in
            // case 1.
            switch (phase)
            {
                case 0:
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerGuildSearchFriend(this)));
                    ++phase;
                    break;
                case 1:
                    // The as-cast leaves null if the dummy result is of another type.
                    __jsonResult = lastRequest.result as SimJsonGuildSearchFriend;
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
