/*
 * Requests orb creation from "/socialsv/game/equip/OrbCreate.do" as a SimSeqHttpRequestBase
 * sequence command. orbId and type are sent only if their setters ran before the request. The
 * reply is parsed into a SimJsonOrbCreate, whose long uniqueId carries the created orb's
 * identifier, or collected from a SimSeqDummyServerOrbCreate over two phases of cmdDummyServer.
 * The Get overrides read the stored result and fall back to -1 or an empty string while it is
 * null.
 */
using Simulation;
using DRAROTEC;

namespace Simulation
{
    //=========================================================================
    /** オーブ生成 HTTP通信用シーケンスコマンドです.
    */
    //=========================================================================
    public class SimSeqHttpRequestOrbCreate : SimSeqHttpRequestBase
    {
		/// <summary>
		/// Each int is paired with a flag raised by its setter, so an assigned 0 is sent while an
		/// untouched field is omitted.
		/// </summary>
		private bool __orbId__set; private int __orbId;
		private bool __type__set; private int __type;
        /// 通信で得られたJSON結果.
        private SimJsonOrbCreate __jsonResult;
        SysCommandRequest request_;
		//*****************************************************************//
		/** @name [プロパティ]
		  * それぞれのプロパティの値は通信実行前に設定してください。
		*/
		//*****************************************************************//
        //@{
        public int orbId
        {
            // Setting orbId = 12 stores 12 and raises the flag; setupField_ then adds "orbId" with
            // the text "12".
            set { __orbId = value; __orbId__set = true; }
            get { return __orbId; }
		}

        public int type
        {
            // type follows the same rule: it is sent only after this setter has run.
            set { __type = value; __type__set = true; }
            get { return __type; }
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
        public SimJsonOrbCreate jsonResult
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
        public SimSeqHttpRequestOrbCreate()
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
			// Relative path; orbId and type are added separately as fields.
			get { return "/socialsv/game/equip/OrbCreate.do"; }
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
			// Fields are added in the order orbId, then type, each only when its flag is set.
			if (__orbId__set) httpRequest.AddField("orbId", __orbId.ToString());
			if (__type__set) httpRequest.AddField("type", __type.ToString());
		}

        /// 継承先クラスオブジェクトの復元処理に成功した場合、成功した結果オブジェクトを返します。
        protected override object Deserialize(string __jsonText)
        {
            // Storing the parsed result makes uniqueId and the status values available through
            // jsonResult and the Get overrides.
            __jsonResult = SimJsonOrbCreateSerializer.DeserializeJsonReader(
                        new SysJsonReader(__jsonText));
            return __jsonResult;
        }
        /// [override]ダミー通信用のシーケンスコマンド
        protected override void cmdDummyServer()
        {
            // phase 0 starts the dummy server and waits; a later call in phase 1 collects its
            // answer.
            switch (phase) {
            case 0:
                { var __subRequest = setupDummyServer_(
                        new SimSeqDummyServerOrbCreate(this));
                // phase is incremented after the wait begins, so case 1 runs on the next call.
                WaitSequence(__subRequest); }
                phase++;
                break;
            case 1:
                // The as cast yields null for any other result type, in which case Done receives
                // null and GetResCode reports -1.
                __jsonResult = lastRequest.result as SimJsonOrbCreate;
                Done(__jsonResult);
                break;
            }
        }
        //@}
        /// リザルトコードを返します。
        protected override int GetResCode()
        {
            // -1 marks a missing result object, distinct from a parsed res of 0.
            if (__jsonResult == null) return -1;
            return __jsonResult.res;
        }
        /// エラーメッセージを返します。
        protected override string GetErrorMessage()
        {
            // Empty string rather than null while there is no result.
            if (__jsonResult == null) return string.Empty;
            return __jsonResult.msg;
        }
        /// ステータスコードを返します。
        protected override int GetResStatus()
        {
            // -1 while no result has been stored, matching GetResCode.
            if (__jsonResult == null) return -1;
            return __jsonResult.stat;
        }
    }
}
