/*
 * Request sequence for the guild scout list endpoint, which sends no form fields. A response is
 * turned into a SimJsonGuildScoutList either by Deserialize or by the dummy server path, and the
 * res, msg and stat accessors read from that stored result.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimSeqHttpRequestGuildScoutList : SimSeqHttpRequestBase
    {
        protected override string url { get { return "/socialsv/game/guild/GuildScoutList.do"; } }

        // フォームフィールド拡張
        protected override void setupField_(SysHttpRequest httpRequest)
        {
        }

        /// <summary>
        /// Stays null until Deserialize or the dummy path fills it. While it is null, the res and
        /// stat accessors return -1 and msg returns an empty string.
        /// </summary>
        private SimJsonGuildScoutList __jsonResult;
        public SimJsonGuildScoutList jsonResult { get { return __jsonResult; } }

        // レスポンスのデシリアライズ
        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonGuildScoutListSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
            return __jsonResult;
        }

        // サーバー通信失敗の時にダミーサーバーレスポンスに使われる
        protected override void cmdDummyServer()
        {
            // Phase 0 starts the dummy server and advances phase, so a later call takes case 1.
            switch (phase)
            {
                case 0:
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerGuildScoutList(this)));
                    ++phase;
                    break;
                case 1:
                    // The as-cast gives null if the result has another type, and the accessors
                    // then report -1.
                    __jsonResult = lastRequest.result as SimJsonGuildScoutList;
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
