/*
 * Sends the change-equip request to its fixed path and keeps the parsed reply. Each parameter
 * property records in a paired flag that it was assigned, and setupField_ adds only flagged
 * fields. Deserialize parses the reply into __jsonResult, which jsonResult and the error accessors
 * read. cmdDummyServer instead runs SimSeqDummyServerChangeEquip and takes its result.
 */
namespace Simulation
{
	/// <summary>
	/// 装備変更リクエスト(JSON Only)
	/// </summary>
	public class SimSeqHttpRequestChangeEquip : SimSeqHttpRequestBase
	{
		private string __equip;
		/// <summary>
		/// Flags are set by the setter, not by the value. So assigning deckNo = 0 still sends
		/// deckNo, while a property never assigned sends nothing.
		/// </summary>
		private bool __equip__set = false;
		private int __deckNo;
		private bool __deckNo__set = false;
		private int __mainDeckNo;
		private bool __mainDeckNo__set = false;
		private string __deckName;
		private bool __deckName__set = false;
		private SimJsonChangeEquip __jsonResult = null;
		private DRAROTEC.SysCommandRequest request_ = null;

		public string equip
		{ get{ return __equip; } set { __equip = value; __equip__set = true;} }

		/// <summary>
		/// デッキナンバー
		/// </summary>
		public int deckNo
		{ get{ return __deckNo; } set { __deckNo = value; __deckNo__set = true;} }

		public int mainDeckNo
		{ get{ return __mainDeckNo; } set { __mainDeckNo = value; __mainDeckNo__set = true;} }

		public string deckName
		{ get{ return __deckName; } set { __deckName = value; __deckName__set = true;} }
		
		/// <summary>
		/// JSON結果データ
		/// </summary>
		public SimJsonChangeEquip jsonResult { get{return __jsonResult;} }
		
		/// <summary>
		/// URL
		/// </summary>
		protected override string url { get{ return "/socialsv/game/equip/ChangeEquip.do"; } }
		
		/// <summary>
		/// リクエストに各フィールドを追加を行う
		/// </summary>
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			// Set fields are added in the order equip, deckNo, mainDeckNo, deckName, with numbers
			// sent as their ToString text; for example, mainDeckNo = 2 sends "2".
			if(__equip__set) { httpRequest.AddField( "equip", __equip.ToString() ); }
			if(__deckNo__set) { httpRequest.AddField( "deckNo", __deckNo.ToString() ); }
			if(__mainDeckNo__set) { httpRequest.AddField( "mainDeckNo", __mainDeckNo.ToString() ); }
			if(__deckName__set) { httpRequest.AddField( "deckName", __deckName.ToString() ); }
		}
		
		/// <summary>
		/// JSON文字列のデシリアライズを行う・
		/// </summary>
		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonChangeEquipSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader(__jsonText) );
			return __jsonResult;
		}

		/// <summary>
		/// ダミーサーバのシーケンス
		/// </summary>
		protected override void cmdDummyServer()
		{
			// Phase 0 starts the dummy sequence and waits. On the next call, phase 1 casts the
			// last result with as, so a result of another type leaves __jsonResult null.
			switch(phase) {
			case 0:
				// リクエストからのシーケンスを実行
				WaitSequence( setupDummyServer_( new SimSeqDummyServerChangeEquip( this ) ) );
				++phase;
				break;
			case 1:
				// 結果を設定して終了する
				__jsonResult = lastRequest.result as SimJsonChangeEquip;
				Done( __jsonResult );
				break;
			}
		}

		#region ErrorHandling
		/// <summary>
		/// レスポンスコードを取得する
		/// </summary>
		protected override int GetResCode()
		{
			// Gives -1 while no reply is stored, either before a response or after a failed cast.
			if(__jsonResult == null) {
				return -1;
			}
			return __jsonResult.res;
		}
		/// <summary>
		/// エラーメッセージを取得する
		/// </summary>
		protected override string GetErrorMessage()
		{
			if(__jsonResult == null) {
				return string.Empty;
			}
			return __jsonResult.msg;
		}
		/// <summary>
		/// レスポンスステータスを取得する
		/// </summary>
		protected override int GetResStatus()
		{
			if(__jsonResult == null) {
				return -1;
			}
			return __jsonResult.stat;
		}
		#endregion // ErrorHandling
	} // SimSeqHttpRequestChangeEquip
} // Simulation
