/*
 * Stands in for the face-change endpoint: SimSeqHttpRequestOptionFaceSet's dummy path waits on
 * this command, which completes with a default SimJsonOptionFaceSet.
 */
namespace Simulation
{
    //=========================================================================
    /** オプション：顔変更 ダミー通信用クラス.
      * ゲーム内で通信処理をせずに、想定しうるレスポンスをゲームに送ります。
      * 開発中にサーバーが用意できていないなどの場合に利用してください。
    */
    //=========================================================================
    public class SimSeqDummyServerOptionFaceSet : DRAROTEC.SimSeqHttpDummyServerBase
    {
        /// リクエスト引数.
        private SimSeqHttpRequestOptionFaceSet request_;
        /// [コンストラクタ]
        public SimSeqDummyServerOptionFaceSet(SimSeqHttpRequestOptionFaceSet request)
        {
            request_ = request;
        }
        /// [override]提供するレスポンスのデータを生成する
        protected override void cmdEntry()
        {
            // The response has res 0, stat 0 and an empty msg; the face, gender and position sent
            // by the request are not used to build it.
            SimJsonOptionFaceSet jsonResult = new SimJsonOptionFaceSet();
            Done(jsonResult);
        }
    }
}
