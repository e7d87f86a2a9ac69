/*
 * Answers the region quest list request locally. cmdEntry creates a SimJsonRegionQuestList holding
 * only its initial values and passes it to Done. The reply therefore has res and stat of 0, empty
 * strings and a zero-length questData array.
 */
using DRAROTEC;

namespace Simulation {
//==============================================================================
// SimHttpRequestクラス実装
//==============================================================================

// - 機能  「ダミーサーバからの返却値」
// - 説明  他で実装されているSimHttpRequestクラスの中に注入してあるため、
// - 　　　変更を加える際には気を付けてください。
public class SimSeqDummyServerRegionQuestList : SimSeqHttpDummyServerBase {
    private SimSeqHttpRequestRegionQuestList   request_;



    // コンストラクタ
    public SimSeqDummyServerRegionQuestList(SimSeqHttpRequestRegionQuestList request)
    {
        request_ = request;
    }



    //--------------------------------------------------------------------------
    // ダミーサーバ -> request(cache) : レスポンス返却値作成
    //--------------------------------------------------------------------------
    protected override void cmdEntry() {
        SimJsonRegionQuestList     __data;

        __data = new SimJsonRegionQuestList();

        Done(__data);
    }
}
}
