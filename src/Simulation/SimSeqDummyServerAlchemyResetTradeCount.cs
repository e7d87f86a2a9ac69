/*
 * Answers the alchemy trade-count reset request locally: cmdEntry passes Done a new
 * SimJsonAlchemyResetTradeCount, so res, stat and restRestTrade are 0 and msg is empty. GetResCode
 * in the request then reports 0.
 */
using DRAROTEC;

namespace Simulation
{
    /** ダミーサーバー処理 */
    public class SimSeqDummyServerAlchemyResetTradeCount : SimSeqHttpDummyServerBase
    {
        /** リクエスト構造体 */
        private SimSeqHttpRequestAlchemyResetTradeCount request_;

        /** コンストラクタ */
        public SimSeqDummyServerAlchemyResetTradeCount(SimSeqHttpRequestAlchemyResetTradeCount request)
        {
            request_ = request;
        }

        /** ダミーサーバー処理 */
        protected override void cmdEntry()
        {
            SimJsonAlchemyResetTradeCount jsonResult = new SimJsonAlchemyResetTradeCount();
            Done(jsonResult);
        }
    }
}
