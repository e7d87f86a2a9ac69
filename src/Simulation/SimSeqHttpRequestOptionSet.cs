/*
 * Changes options through "/socialsv/game/OptionSet.do" as a SimSeqHttpRequestBase sequence
 * command. The two string fields, account and p, are sent only if their setters ran before the
 * request, in that order. Deserialize parses the reply into a SimJsonOptionSet, or cmdDummyServer
 * takes it from a SimSeqDummyServerOptionSet over two phases. The Get overrides read the stored
 * result and fall back to -1 or an empty string while it is null.
 */
using Simulation;
using DRAROTEC;

namespace Simulation
{
    //=========================================================================
    /** オプション変更 HTTP通信用シーケンスコマンドです.
    */
    //=========================================================================
    public class SimSeqHttpRequestOptionSet : SimSeqHttpRequestBase
    {
		/// <summary>
		/// Each string is paired with a flag that its setter raises, so a value that was never
		/// assigned is left out of the request.
		/// </summary>
		private bool __account__set; private string __account;
		private bool __p__set; private string __p;
        /// 通信で得られたJSON結果.
        private SimJsonOptionSet __jsonResult;
        SysCommandRequest request_;
		//*****************************************************************//
		/** @name [プロパティ]
		  * それぞれのプロパティの値は通信実行前に設定してください。
		*/
		//*****************************************************************//
        //@{
        public string account
        {
            // Assigning account stores the value and marks it for sending.
            set { __account = value; __account__set = true; }
            get { return __account; }
		}

        public string p
        {
            // p works the same way: it is sent as the field "p" only after this setter has run.
            set { __p = value; __p__set = true; }
            get { return __p; }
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
        public SimJsonOptionSet jsonResult
        {
            // Null until a result has been parsed or collected from the dummy server.
            get { return __jsonResult; }
        }
        //@}

		//*****************************************************************//
		/** @name [コンストラクタ]
		*/
		//*****************************************************************//
		//@{
        public SimSeqHttpRequestOptionSet()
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
			// Relative path; the account and p fields are added in setupField_.
			get { return "/socialsv/game/OptionSet.do"; }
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
			// The fields are added in the order account, then p, and each one only if its flag is
			// set.
			if (__account__set) httpRequest.AddField("account", __account.ToString());
			if (__p__set) httpRequest.AddField("p", __p.ToString());
		}

        /// 継承先クラスオブジェクトの復元処理に成功した場合、成功した結果オブジェクトを返します。
        protected override object Deserialize(string __jsonText)
        {
            // The parsed object is stored for jsonResult and the Get overrides.
            __jsonResult = SimJsonOptionSetSerializer.DeserializeJsonReader(
                        new SysJsonReader(__jsonText));
            return __jsonResult;
        }
        /// [override]ダミー通信用のシーケンスコマンド
        protected override void cmdDummyServer()
        {
            // phase 0 starts the dummy server and waits; a later call with phase 1 reads the
            // result and calls Done.
            switch (phase) {
            case 0:
                { var __subRequest = setupDummyServer_(
                        new SimSeqDummyServerOptionSet(this));
                // phase is incremented after WaitSequence, so the result is not read during this
                // call.
                WaitSequence(__subRequest); }
                phase++;
                break;
            case 1:
                // A result of any other type becomes null through the as cast, and the Get
                // overrides then report -1 and an empty string.
                __jsonResult = lastRequest.result as SimJsonOptionSet;
                Done(__jsonResult);
                break;
            }
        }
        //@}
        /// リザルトコードを返します。
        protected override int GetResCode()
        {
            // -1 stands for no result object, not for a parsed res value.
            if (__jsonResult == null) return -1;
            return __jsonResult.res;
        }
        /// エラーメッセージを返します。
        protected override string GetErrorMessage()
        {
            // Empty string when no result exists.
            if (__jsonResult == null) return string.Empty;
            return __jsonResult.msg;
        }
        /// ステータスコードを返します。
        protected override int GetResStatus()
        {
            // -1 when no result exists, as in GetResCode.
            if (__jsonResult == null) return -1;
            return __jsonResult.stat;
        }
    }
}
