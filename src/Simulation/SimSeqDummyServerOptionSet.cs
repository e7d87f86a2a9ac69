/*
 * Stands in for the option-set endpoint: SimSeqHttpRequestOptionSet's dummy path waits on this
 * command, which completes with a default SimJsonOptionSet.
 */
namespace Simulation
{
    //=========================================================================
    /** オプション変更 ダミー通信用クラス.
      * ゲーム内で通信処理をせずに、想定しうるレスポンスをゲームに送ります。
      * 開発中にサーバーが用意できていないなどの場合に利用してください。
    */
    //=========================================================================
    public class SimSeqDummyServerOptionSet : DRAROTEC.SimSeqHttpDummyServerBase
    {
        /// リクエスト引数.
        private SimSeqHttpRequestOptionSet request_;
        /// [コンストラクタ]
        public SimSeqDummyServerOptionSet(SimSeqHttpRequestOptionSet request)
        {
            request_ = request;
        }
        /// [override]提供するレスポンスのデータを生成する
        protected override void cmdEntry()
        {
            // A default result with res 0, stat 0 and an empty msg. The account and p values are
            // not read when building it.
            SimJsonOptionSet jsonResult = new SimJsonOptionSet();
            Done(jsonResult);
        }
    }
}
