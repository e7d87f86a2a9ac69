/*
 * Answers the RegistNoahId request locally. cmdEntry builds a SimJsonRegistNoahId with res and
 * stat of 0 and an empty msg, then passes it to Done.
 */
using DRAROTEC;

namespace Simulation {
//==============================================================================
// SimHttpRequestクラス実装
//==============================================================================

// - 機能  「ダミーサーバからの返却値」
// - 説明  他で実装されているSimHttpRequestクラスの中に注入してあるため、
// - 　　　変更を加える際には気を付けてください。
public class SimSeqDummyServerRegistNoahId : SimSeqHttpDummyServerBase {
    private SimSeqHttpRequestRegistNoahId   request_;



    // コンストラクタ
    public SimSeqDummyServerRegistNoahId(SimSeqHttpRequestRegistNoahId request)
    {
        request_ = request;
    }



    //--------------------------------------------------------------------------
    // ダミーサーバ -> request(cache) : レスポンス返却値作成
    //--------------------------------------------------------------------------
    protected override void cmdEntry() {
        SimJsonRegistNoahId     __data;

        __data = new SimJsonRegistNoahId();

        // Done receives the object itself rather than JSON text, so nothing is parsed on this
        // path.
        Done(__data);
    }
}
}
