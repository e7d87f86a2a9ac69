/*
 * Runs one face-list call to "/socialsv/game/option/OptionFaceList.do" as a sequence command built
 * on SimSeqHttpRequestBase. The request adds no fields. Deserialize parses the response text with
 * SimJsonOptionFaceListSerializer and stores the result in __jsonResult. On the dummy path,
 * cmdDummyServer waits on a SimSeqDummyServerOptionFaceList and collects its result in a second
 * phase. The result-code, message and status overrides all read that one stored object and fall
 * back to -1 or an empty string while it is null.
 */
using Simulation;
using DRAROTEC;

namespace Simulation
{
    //=========================================================================
    /** オプション：顔リスト取得 HTTP通信用シーケンスコマンドです.
    */
    //=========================================================================
    public class SimSeqHttpRequestOptionFaceList : SimSeqHttpRequestBase
    {
        /// 通信で得られたJSON結果.
        private SimJsonOptionFaceList __jsonResult;
        SysCommandRequest request_;
		//*****************************************************************//
		/** @name [プロパティ]
		  * それぞれのプロパティの値は通信実行前に設定してください。
		*/
		//*****************************************************************//
        //@{

        //@}
        //*****************************************************************//
        /** @name [プロパティ]
		  * 通信で得られたJSON結果を返します。
		  * null または、 通常JSONとして得られるべき値が欠けている場合、
		  * 通信前またはレスポンス取得前/通信エラー時に取得しようとしたと判断してください.
        */
        //*****************************************************************//
        //@{
        public SimJsonOptionFaceList jsonResult
        {
            // Null until Deserialize or phase 1 of cmdDummyServer has stored a result.
            get { return __jsonResult; }
        }
        //@}

		//*****************************************************************//
		/** @name [コンストラクタ]
		*/
		//*****************************************************************//
		//@{
        public SimSeqHttpRequestOptionFaceList()
		{
        }
        //@}
		//*****************************************************************//
		/** @name [プロパティ]
		  * リクエストURLを取得します。
		  * 継承先クラスでオーバーライドしてください。
        */
        //*****************************************************************//
        //@{
        protected override string url 
		{
			// Only a path is returned; this class attaches no host and no fields to it.
			get { return "/socialsv/game/option/OptionFaceList.do"; }
		}
        //@}
		//*****************************************************************//
		/** @name [メソッド]
		*/
		//*****************************************************************//
		//@{
        /// 通信時のフィールドを設定します。継承先クラスでオーバーライドしてください。
        protected override void setupField_(SysHttpRequest httpRequest)
        {
		}

        /// 継承先クラスオブジェクトの復元処理に成功した場合、成功した結果オブジェクトを返します。
        protected override object Deserialize(string __jsonText)
        {
            // Storing the parsed object here also sets what jsonResult and the three Get overrides
            // report.
            __jsonResult = SimJsonOptionFaceListSerializer.DeserializeJsonReader(
                        new SysJsonReader(__jsonText));
            return __jsonResult;
        }
        /// [override]ダミー通信用のシーケンスコマンド
        protected override void cmdDummyServer()
        {
            // A two-step state machine spread over calls: phase 0 starts the dummy server and
            // waits on it, and a later call in phase 1 collects its answer.
            switch (phase) {
            case 0:
                { var __subRequest = setupDummyServer_(
                        new SimSeqDummyServerOptionFaceList(this));
                // WaitSequence runs before phase++, so the case 1 branch runs only on a later
                // call, never in this one.
                WaitSequence(__subRequest); }
                phase++;
                break;
            case 1:
                // The as cast gives null if the dummy server finished with an object of another
                // type. Done then receives null, and the Get overrides report -1 and an empty
                // string.
                __jsonResult = lastRequest.result as SimJsonOptionFaceList;
                Done(__jsonResult);
                break;
            }
        }
        //@}
        /// リザルトコードを返します。
        protected override int GetResCode()
        {
            // -1 means no response object was stored, which is different from the 0 a parsed
            // response has when it omits "res".
            if (__jsonResult == null) return -1;
            return __jsonResult.res;
        }
        /// エラーメッセージを返します。
        protected override string GetErrorMessage()
        {
            // Empty string rather than null while no result has been stored.
            if (__jsonResult == null) return string.Empty;
            return __jsonResult.msg;
        }
        /// ステータスコードを返します。
        protected override int GetResStatus()
        {
            // -1 for the same no-result case as GetResCode, so callers can tell it apart from a
            // parsed stat of 0.
            if (__jsonResult == null) return -1;
            return __jsonResult.stat;
        }
    }
}
