/*
 * Sends the alchemy-trade request and exposes its parsed response. Each request parameter pairs a
 * backing field with a flag that its setter raises. setupField_ adds a form field only for
 * parameters whose flag is set. Deserialize parses the response text through
 * SimJsonAlchemyTradeSerializer into __jsonResult. cmdDummyServer instead runs
 * SimSeqDummyServerAlchemyTrade and takes its result. GetResCode, GetErrorMessage and GetResStatus
 * all read __jsonResult, so they return -1, empty or -1 until one of these two paths has stored a
 * response.
 */
using UnityEngine;
using Simulation;
using DRAROTEC;

namespace Simulation{
//-------------------------------------------------------------------------
///	<generate>
///		<import file="SimJsonAlchemyTrade.cs" />
///		<import file="SimJsonAlchemyTradeSerializer.cs" />
///		<import file="SimSeqDummyServerAlchemyTrade.cs" />
///	</generate>
///	<summary>古代魔法の交換</summary>
//-------------------------------------------------------------------------
public class SimSeqHttpRequestAlchemyTrade : SimSeqHttpRequestBase {
	/// <summary>
	/// Holds the last parsed response. Deserialize writes it, phase 1 of cmdDummyServer writes it,
	/// and the three Get methods read it.
	/// </summary>
	private SimJsonAlchemyTrade __jsonResult;
	public SimJsonAlchemyTrade jsonResult { get{ return __jsonResult;}}
	private SysCommandRequest request_;

	/// <summary>
	/// Holds the value only; __exchangeId__set records whether the caller assigned it.
	/// </summary>
	private int __exchangeId ;/*!< $PARAM = 0 交換するID  */
	private bool __exchangeId__set = false;
	/// <summary>
	/// Assigning any value, even 0, raises the flag, so exchangeId = 0 is sent as "0" while never
	/// assigning it sends nothing.
	/// </summary>
	public int exchangeId { get{ return __exchangeId;} set { __exchangeId = value; __exchangeId__set = true;}}

	private int __alchemyId ;/*!< $PARAM = 0 古代魔法id  */
	private bool __alchemyId__set = false;
	public int alchemyId { get{ return __alchemyId;} set { __alchemyId = value; __alchemyId__set = true;}}

	private string __sacrifice1 ;/*!< $PARAM = JSON形式   生贄１  */
	private bool __sacrifice1__set = false;
	/// <summary>
	/// Setting this to null raises the flag, and the later ToString call in setupField_ would then
	/// throw.
	/// </summary>
	public string sacrifice1 { get{ return __sacrifice1;} set { __sacrifice1 = value; __sacrifice1__set = true;}}

	private string __sacrifice2 ;/*!< $PARAM = JSON形式   生贄２  */
	private bool __sacrifice2__set = false;
	public string sacrifice2 { get{ return __sacrifice2;} set { __sacrifice2 = value; __sacrifice2__set = true;}}

	private string __sacrifice3 ;/*!< $PARAM = JSON形式   生贄３  */
	private bool __sacrifice3__set = false;
	public string sacrifice3 { get{ return __sacrifice3;} set { __sacrifice3 = value; __sacrifice3__set = true;}}

	private string __sacrifice4 ;/*!< $PARAM = JSON形式   生贄４  */
	private bool __sacrifice4__set = false;
	public string sacrifice4 { get{ return __sacrifice4;} set { __sacrifice4 = value; __sacrifice4__set = true;}}

	private string __sacrifice5 ;/*!< $PARAM = JSON形式   生贄５  */
	private bool __sacrifice5__set = false;
	public string sacrifice5 { get{ return __sacrifice5;} set { __sacrifice5 = value; __sacrifice5__set = true;}}

	private string __sacrifice6 ;/*!< $PARAM = JSON形式   生贄６  */
	private bool __sacrifice6__set = false;
	public string sacrifice6 { get{ return __sacrifice6;} set { __sacrifice6 = value; __sacrifice6__set = true;}}

	private int __count ;/*!< $PARAM = 0 合成回数  */
	private bool __count__set = false;
	public int count { get{ return __count;} set { __count = value; __count__set = true;}}

	/// <summary>
	/// All parameters start unset, so a request with nothing assigned sends no form fields.
	/// </summary>
	public SimSeqHttpRequestAlchemyTrade() { }
	
	/// <summary>
	
		/// URLを取得する
		/// </summary>
		protected override string url{ get{ return "/socialsv/game/alchemy/AlchemyTrade.do";}}

		/// <summary>
		/// FRHttpRequestFieldに設定をする処理
		/// </summary>
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			// Fields are added in the fixed order exchangeId, alchemyId, sacrifice1 to sacrifice6,
			// count. Int values are converted with ToString, for example count = 3 is sent as "3".
			if (__exchangeId__set) httpRequest.AddField( "exchangeId" , __exchangeId.ToString());
			if (__alchemyId__set) httpRequest.AddField( "alchemyId" , __alchemyId.ToString());
			if (__sacrifice1__set) httpRequest.AddField( "sacrifice1" , __sacrifice1.ToString());
			if (__sacrifice2__set) httpRequest.AddField( "sacrifice2" , __sacrifice2.ToString());
			if (__sacrifice3__set) httpRequest.AddField( "sacrifice3" , __sacrifice3.ToString());
			if (__sacrifice4__set) httpRequest.AddField( "sacrifice4" , __sacrifice4.ToString());
			if (__sacrifice5__set) httpRequest.AddField( "sacrifice5" , __sacrifice5.ToString());
			if (__sacrifice6__set) httpRequest.AddField( "sacrifice6" , __sacrifice6.ToString());
			if (__count__set) httpRequest.AddField( "count" , __count.ToString());
		}
		
		/// <summary>
		/// Jsonのデシリアライズ処理をおこない、結果オブジェクトを返却する。
		/// </summary>
		protected override object Deserialize(string __jsonText)
		{
			 // The parsed object is kept in __jsonResult before being returned, so the Get methods
			 // see it.
			 __jsonResult = SimJsonAlchemyTradeSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		/// <summary>
		/// ダミーサーバー処理
		/// </summary>
		protected override void cmdDummyServer()
		{
			// phase starts the dummy sequence on the first pass and advances. The next pass
			// handles the result.
			switch(phase)
			{
				case 0:
					WaitSequence(setupDummyServer_(new SimSeqDummyServerAlchemyTrade(this)));
					phase ++;
					break;
				case 1:
					// The as-cast yields null if the result is another type, and GetResCode would
					// then report -1.
					__jsonResult = lastRequest.result as SimJsonAlchemyTrade;
					Done(__jsonResult);
					break;
			}
		}

	//-------------------------------------------
		/// \レスポンスのres（0なら正常に動作）を取得してください。
		protected override int GetResCode()
		{
			// -1 marks "no response yet". It sits outside the documented 0 to 9 range of res.
			if(__jsonResult == null) return -1;
			return __jsonResult.res;
		}
		/// \レスポンスのmsg（メッセージ）を取得してください。
		protected override string GetErrorMessage()
		{
			if(__jsonResult == null) return string.Empty;
			return __jsonResult.msg;
		}
		/// \レスポンスのstat（ゲーム状態）を取得してください。
		protected override int GetResStatus()
		{
			if(__jsonResult == null) return -1;
			return __jsonResult.stat;
		}
	}
}
