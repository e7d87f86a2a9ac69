/*
 * Fetches all options from "/socialsv/game/OptionGet.do" as a SimSeqHttpRequestBase sequence
 * command. An optional account string is sent only if its setter ran before the request. The
 * response is parsed into a SimJsonOptionGet in Deserialize, or taken from a
 * SimSeqDummyServerOptionGet over two phases of cmdDummyServer. The result-code, message and
 * status overrides read that stored object and fall back to -1 or an empty string while it is
 * null.
 */
using Simulation;
using DRAROTEC;

namespace Simulation
{
    //=========================================================================
    /** オプション：全て取得 HTTP通信用シーケンスコマンドです.
    */
    //=========================================================================
    public class SimSeqHttpRequestOptionGet : SimSeqHttpRequestBase
    {
		/// <summary>
		/// The flag is raised only by the account setter, so setupField_ can tell an assigned value
		/// apart from one that was never set.
		/// </summary>
		private bool __account__set; private string __account;
        /// 通信で得られたJSON結果.
        private SimJsonOptionGet __jsonResult;
        SysCommandRequest request_;
		//*****************************************************************//
		/** @name [プロパティ]
		  * それぞれのプロパティの値は通信実行前に設定してください。
		*/
		//*****************************************************************//
        //@{
        public string account
        {
            // Assigning account marks it for sending; reading it has no such effect.
            set { __account = value; __account__set = true; }
            get { return __account; }
		}
        //@}
        //*****************************************************************//
        /** @name [プロパティ]
		  * 通信で得られたJSON結果を返します。
		  * null または、 通常JSONとして得られるべき値が欠けている場合、
		  * 通信前またはレスポンス取得前/通信エラー時に取得しようとしたと判断してください.
        */
        //*****************************************************************//
        //@{
        public SimJsonOptionGet jsonResult
        {
            // Null until Deserialize or the dummy phase 1 stores a result. param_array is then a
            // zero-length array or the parsed list.
            get { return __jsonResult; }
        }
        //@}

		//*****************************************************************//
		/** @name [コンストラクタ]
		*/
		//*****************************************************************//
		//@{
        public SimSeqHttpRequestOptionGet()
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
			// Relative path, passed as is; the account field is added separately.
			get { return "/socialsv/game/OptionGet.do"; }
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
			// "account" is added only after its setter has run; otherwise the request carries no
			// fields.
			if (__account__set) httpRequest.AddField("account", __account.ToString());
		}

        /// 継承先クラスオブジェクトの復元処理に成功した場合、成功した結果オブジェクトを返します。
        protected override object Deserialize(string __jsonText)
        {
            // Storing the result here also fixes what the Get overrides and jsonResult return.
            __jsonResult = SimJsonOptionGetSerializer.DeserializeJsonReader(
                        new SysJsonReader(__jsonText));
            return __jsonResult;
        }
        /// [override]ダミー通信用のシーケンスコマンド
        protected override void cmdDummyServer()
        {
            // Two phases over separate calls: phase 0 starts the dummy server and waits, and phase
            // 1 takes its answer and completes.
            switch (phase) {
            case 0:
                { var __subRequest = setupDummyServer_(
                        new SimSeqDummyServerOptionGet(this));
                // Because phase++ follows WaitSequence, case 1 runs on a later call.
                WaitSequence(__subRequest); }
                phase++;
                break;
            case 1:
                // If the dummy server's result is not a SimJsonOptionGet, the as cast gives null,
                // and Done receives null.
                __jsonResult = lastRequest.result as SimJsonOptionGet;
                Done(__jsonResult);
                break;
            }
        }
        //@}
        /// リザルトコードを返します。
        protected override int GetResCode()
        {
            // -1 marks a missing result object, which is different from a parsed res of 0.
            if (__jsonResult == null) return -1;
            return __jsonResult.res;
        }
        /// エラーメッセージを返します。
        protected override string GetErrorMessage()
        {
            // Empty string while there is no result.
            if (__jsonResult == null) return string.Empty;
            return __jsonResult.msg;
        }
        /// ステータスコードを返します。
        protected override int GetResStatus()
        {
            // -1 when there is no result, matching GetResCode.
            if (__jsonResult == null) return -1;
            return __jsonResult.stat;
        }
    }
}
