/*
 * Stands in for the orb-create endpoint: SimSeqHttpRequestOrbCreate's dummy path waits on this
 * command, which completes with a default SimJsonOrbCreate.
 */
namespace Simulation
{
    //=========================================================================
    /** オーブ生成 ダミー通信用クラス.
      * ゲーム内で通信処理をせずに、想定しうるレスポンスをゲームに送ります。
      * 開発中にサーバーが用意できていないなどの場合に利用してください。
    */
    //=========================================================================
    public class SimSeqDummyServerOrbCreate : DRAROTEC.SimSeqHttpDummyServerBase
    {
        /// リクエスト引数.
        private SimSeqHttpRequestOrbCreate request_;
        /// [コンストラクタ]
        public SimSeqDummyServerOrbCreate(SimSeqHttpRequestOrbCreate request)
        {
            request_ = request;
        }
        /// [override]提供するレスポンスのデータを生成する
        protected override void cmdEntry()
        {
            // res, stat and uniqueId are all 0 and msg is empty. orbId and type from the request
            // do not affect the response.
            SimJsonOrbCreate jsonResult = new SimJsonOrbCreate();
            Done(jsonResult);
        }
    }
}
