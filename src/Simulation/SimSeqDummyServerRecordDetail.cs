/*
 * Answers the record-detail request locally. cmdEntry creates a SimJsonRecordDetail holding only
 * its initial values and hands it to Done. The reply therefore has res and stat of 0, an empty
 * msg, an empty wave array and a new detail object.
 */
using DRAROTEC;

namespace Simulation {
//==============================================================================
// SimHttpRequestクラス実装
//==============================================================================

// - 機能  「ダミーサーバからの返却値」
// - 説明  他で実装されているSimHttpRequestクラスの中に注入してあるため、
// - 　　　変更を加える際には気を付けてください。
public class SimSeqDummyServerRecordDetail : SimSeqHttpDummyServerBase {
    private SimSeqHttpRequestRecordDetail   request_;



    // コンストラクタ
    public SimSeqDummyServerRecordDetail(SimSeqHttpRequestRecordDetail request)
    {
        request_ = request;
    }



    //--------------------------------------------------------------------------
    // ダミーサーバ -> request(cache) : レスポンス返却値作成
    //--------------------------------------------------------------------------
    protected override void cmdEntry() {
        SimJsonRecordDetail     __data;

        __data = new SimJsonRecordDetail();

        Done(__data);
    }
}
}
