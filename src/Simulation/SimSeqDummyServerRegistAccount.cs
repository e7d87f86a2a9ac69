/*
 * Answers the account registration request locally. cmdEntry creates a SimJsonRegistAccount
 * holding only its initial values and passes it to Done, so res and stat are 0 and msg, account
 * and uuid are empty strings. The platform set on the request plays no part in cmdEntry.
 */
using DRAROTEC;

namespace Simulation {
//==============================================================================
// SimHttpRequestクラス実装
//==============================================================================

// - 機能  「ダミーサーバからの返却値」
// - 説明  他で実装されているSimHttpRequestクラスの中に注入してあるため、
// - 　　　変更を加える際には気を付けてください。
public class SimSeqDummyServerRegistAccount : SimSeqHttpDummyServerBase {
    private SimSeqHttpRequestRegistAccount   request_;



    // コンストラクタ
    public SimSeqDummyServerRegistAccount(SimSeqHttpRequestRegistAccount request)
    {
        request_ = request;
    }



    //--------------------------------------------------------------------------
    // ダミーサーバ -> request(cache) : レスポンス返却値作成
    //--------------------------------------------------------------------------
    protected override void cmdEntry() {
        SimJsonRegistAccount     __data;

        __data = new SimJsonRegistAccount();

        Done(__data);
    }
}
}
