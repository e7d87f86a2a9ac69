/*
 * Answers the refund application request locally. cmdEntry creates a SimJsonRefundApplication
 * holding only its initial values and passes it to Done. The reply therefore has res, stat and
 * status_code of 0, an empty msg and user_name, and an empty description array.
 */
using DRAROTEC;

namespace Simulation {
//==============================================================================
// SimHttpRequestクラス実装
//==============================================================================

// - 機能  「ダミーサーバからの返却値」
// - 説明  他で実装されているSimHttpRequestクラスの中に注入してあるため、
// - 　　　変更を加える際には気を付けてください。
public class SimSeqDummyServerRefundApplication : SimSeqHttpDummyServerBase {
    private SimSeqHttpRequestRefundApplication   request_;



    // コンストラクタ
    public SimSeqDummyServerRefundApplication(SimSeqHttpRequestRefundApplication request)
    {
        request_ = request;
    }



    //--------------------------------------------------------------------------
    // ダミーサーバ -> request(cache) : レスポンス返却値作成
    //--------------------------------------------------------------------------
    protected override void cmdEntry() {
        SimJsonRefundApplication     __data;

        __data = new SimJsonRefundApplication();

        Done(__data);
    }
}
}
