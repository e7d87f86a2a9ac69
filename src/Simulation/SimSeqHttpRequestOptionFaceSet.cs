/*
 * Sends a face change to "/socialsv/game/option/OptionFaceSet.do" as a SimSeqHttpRequestBase
 * sequence command. Callers assign face, gender and position before the request runs, and each
 * setter also raises a flag so that setupField_ sends only the fields that were assigned. The
 * response is parsed into a SimJsonOptionFaceSet in Deserialize, or taken from a
 * SimSeqDummyServerOptionFaceSet over two phases of cmdDummyServer. The Get overrides read that
 * stored object and return -1 or an empty string while it is null.
 */
using Simulation;
using DRAROTEC;

namespace Simulation
{
    //=========================================================================
    /** オプション：顔変更 HTTP通信用シーケンスコマンドです.
    */
    //=========================================================================
    public class SimSeqHttpRequestOptionFaceSet : SimSeqHttpRequestBase
    {
		/// <summary>
		/// Each value is paired with a flag that only its setter raises, so an assigned 0 is sent
		/// while an unassigned field is left out.
		/// </summary>
		private bool __face__set; private int __face;
		private bool __gender__set; private int __gender;
		private bool __position__set; private int __position;
        /// 通信で得られたJSON結果.
        private SimJsonOptionFaceSet __jsonResult;
        SysCommandRequest request_;
		//*****************************************************************//
		/** @name [プロパティ]
		  * それぞれのプロパティの値は通信実行前に設定してください。
		*/
		//*****************************************************************//
        //@{
        public int face
        {
            // Setting face = 3 stores 3 and raises the flag; setupField_ then adds the field
            // "face" with the text "3".
            set { __face = value; __face__set = true; }
            get { return __face; }
		}

        public int gender
        {
            // Same pattern as face: the value is sent only after this setter has run at least
            // once.
            set { __gender = value; __gender__set = true; }
            get { return __gender; }
		}

        public int position
        {
            // Reading the getter before any assignment returns 0 and does not raise the flag.
            set { __position = value; __position__set = true; }
            get { return __position; }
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
        public SimJsonOptionFaceSet jsonResult
        {
            // Null until a response has been parsed or the dummy phase 1 has stored a result.
            get { return __jsonResult; }
        }
        //@}

		//*****************************************************************//
		/** @name [コンストラクタ]
		*/
		//*****************************************************************//
		//@{
        public SimSeqHttpRequestOptionFaceSet()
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
			// Relative path for the face-change endpoint; the fields are added separately in
			// setupField_.
			get { return "/socialsv/game/option/OptionFaceSet.do"; }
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
			// The fields are added in the order face, gender, position. One whose setter never ran
			// is omitted entirely rather than sent as 0.
			if (__face__set) httpRequest.AddField("face", __face.ToString());
			if (__gender__set) httpRequest.AddField("gender", __gender.ToString());
			if (__position__set) httpRequest.AddField("position", __position.ToString());
		}

        /// 継承先クラスオブジェクトの復元処理に成功した場合、成功した結果オブジェクトを返します。
        protected override object Deserialize(string __jsonText)
        {
            // The parsed object is kept so that jsonResult and the Get overrides reflect this
            // response.
            __jsonResult = SimJsonOptionFaceSetSerializer.DeserializeJsonReader(
                        new SysJsonReader(__jsonText));
            return __jsonResult;
        }
        /// [override]ダミー通信用のシーケンスコマンド
        protected override void cmdDummyServer()
        {
            // phase 0 starts the dummy server and waits; a later call in phase 1 takes its result
            // and completes.
            switch (phase) {
            case 0:
                { var __subRequest = setupDummyServer_(
                        new SimSeqDummyServerOptionFaceSet(this));
                // phase is incremented after the wait is set up, so the result is read only on the
                // next call.
                WaitSequence(__subRequest); }
                phase++;
                break;
            case 1:
                // The as cast yields null for any other result type, and the Get overrides then
                // fall back to -1 and an empty string.
                __jsonResult = lastRequest.result as SimJsonOptionFaceSet;
                Done(__jsonResult);
                break;
            }
        }
        //@}
        /// リザルトコードを返します。
        protected override int GetResCode()
        {
            // -1 signals that no result object exists, distinct from a parsed res of 0.
            if (__jsonResult == null) return -1;
            return __jsonResult.res;
        }
        /// エラーメッセージを返します。
        protected override string GetErrorMessage()
        {
            // Empty string rather than null when there is no result.
            if (__jsonResult == null) return string.Empty;
            return __jsonResult.msg;
        }
        /// ステータスコードを返します。
        protected override int GetResStatus()
        {
            // -1 when no result has been stored, like GetResCode.
            if (__jsonResult == null) return -1;
            return __jsonResult.stat;
        }
    }
}
