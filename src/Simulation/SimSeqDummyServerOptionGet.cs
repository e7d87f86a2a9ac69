/*
 * Stands in for the option-get endpoint: SimSeqHttpRequestOptionGet's dummy path waits on this
 * command, which completes with a default SimJsonOptionGet.
 */
namespace Simulation
{
    //=========================================================================
    /** オプション：全て取得 ダミー通信用クラス.
      * ゲーム内で通信処理をせずに、想定しうるレスポンスをゲームに送ります。
      * 開発中にサーバーが用意できていないなどの場合に利用してください。
    */
    //=========================================================================
    public class SimSeqDummyServerOptionGet : DRAROTEC.SimSeqHttpDummyServerBase
    {
        /// リクエスト引数.
        private SimSeqHttpRequestOptionGet request_;
        /// [コンストラクタ]
        public SimSeqDummyServerOptionGet(SimSeqHttpRequestOptionGet request)
        {
            request_ = request;
        }
        /// [override]提供するレスポンスのデータを生成する
        protected override void cmdEntry()
        {
            // res and stat are 0, msg is empty and param_array is zero-length. The type matches
            // the as cast in the request's phase 1.
            SimJsonOptionGet jsonResult = new SimJsonOptionGet();
            Done(jsonResult);
        }
    }
}
