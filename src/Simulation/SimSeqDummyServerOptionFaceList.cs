/*
 * Answers face-list requests without any network traffic: SimSeqHttpRequestOptionFaceList's dummy
 * path waits on this command, which completes with a freshly constructed SimJsonOptionFaceList.
 */
namespace Simulation
{
    //=========================================================================
    /** オプション：顔リスト取得 ダミー通信用クラス.
      * ゲーム内で通信処理をせずに、想定しうるレスポンスをゲームに送ります。
      * 開発中にサーバーが用意できていないなどの場合に利用してください。
    */
    //=========================================================================
    public class SimSeqDummyServerOptionFaceList : DRAROTEC.SimSeqHttpDummyServerBase
    {
        /// リクエスト引数.
        private SimSeqHttpRequestOptionFaceList request_;
        /// [コンストラクタ]
        public SimSeqDummyServerOptionFaceList(SimSeqHttpRequestOptionFaceList request)
        {
            request_ = request;
        }
        /// [override]提供するレスポンスのデータを生成する
        protected override void cmdEntry()
        {
            // Every field keeps its default: res and stat 0, msg empty and faces null. The type
            // must match the as cast in the request's phase 1, or that cast gives null.
            SimJsonOptionFaceList jsonResult = new SimJsonOptionFaceList();
            Done(jsonResult);
        }
    }
}
