/*
 * Answers the after-close request locally: cmdEntry passes Done a new SimJsonAfterClose, so every
 * number is 0, the flags are false, and the strings and description are empty.
 */
using DRAROTEC;

namespace Simulation
{
    /** ダミーサーバー処理 */
    public class SimSeqDummyServerAfterClose : SimSeqHttpDummyServerBase
    {
        /** リクエスト構造体 */
        private SimSeqHttpRequestAfterClose request_;

        /** コンストラクタ */
        public SimSeqDummyServerAfterClose(SimSeqHttpRequestAfterClose request)
        {
            request_ = request;
        }

        /** ダミーサーバー処理 */
        protected override void cmdEntry()
        {
            SimJsonAfterClose jsonResult = new SimJsonAfterClose();
            Done(jsonResult);
        }
    }
}
