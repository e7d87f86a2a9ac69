/*
 * Handles the WorldOpen exchange. It converts a response holding only res, msg and stat to and
 * from JSON, and defines the request sequence that posts worldId to WorldOpen.do. The request
 * sends worldId only if it was assigned, and parses the reply into jsonResult. Its overrides then
 * report the code, message and status from that result. In dummy-server mode, phase 0 runs
 * SimSeqDummyServerWorldOpen, and phase 1 reads that sequence's unpopulated result back from
 * lastRequest.
 */
using System;
using System.Text;
namespace Simulation{
public class SimJsonWorldOpen {
	public int res;
	public int stat;
	public string msg = string.Empty;
}

// JSONのシリアライザ/デシリアライザを行うクラスです。
public class SimJsonWorldOpenSerializer {
	//--------------
	// JSON文字列に変換
	//--------------
	public static string Serialize( SimJsonWorldOpen __data ){
		return SerializeJsonData( __data ).ToString(true,true);
	}

	//--------------
	// SysJsonReaderから変換
	//--------------
	public static SimJsonWorldOpen DeserializeJsonReader( DRAROTEC.SysJsonReader __reader ) {
		// res and stat stay 0 and msg stays empty when their keys are absent.
		SimJsonWorldOpen __data = new SimJsonWorldOpen();
		for(;;){
			DRAROTEC.SysJsonToken __token = __reader.GetToken();
			if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin ){
				// 解析対象のJSONがリストだった場合はここを通る
				continue;
			}
			if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd ){
				// オブジェクト終了
				break;
			}
			if( __token.type == DRAROTEC.SysJsonToken.Type.Null ){
				break;
			}
			switch( __token.GetString() ) {
			case "res":
				__data.res = (int)__reader.GetToken().GetLong();
				break;
			case "msg":
				__data.msg = __reader.GetToken().GetString();
				break;
			case "stat":
				__data.stat = (int)__reader.GetToken().GetLong();
				break;

			default:
				// Keys other than res, msg and stat go to CheckOptionParams.
				DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonWorldOpen", __token.GetString(), __reader );
				break;
			}
		}
		return __data;
	}

	//--------------
	// SysJsonオブジェクトに変換
	//--------------
	public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonWorldOpen __data ){
		// The output always has exactly these three keys.
		DRAROTEC.SysJsonData __jsonData = DRAROTEC.SysJsonData.CreateDictionary();
		__jsonData["res"] = __data.res;
		__jsonData["msg"] = __data.msg;
		__jsonData["stat"] = __data.stat;
		return __jsonData;
	}
}

//	WorldOpen.do
//	WorldOpenのシーケンスクラス

public class SimSeqDummyServerWorldOpen : DRAROTEC.SimSeqHttpDummyServerBase {
	private SimSeqHttpRequestWorldOpen request_;

	public SimSeqDummyServerWorldOpen( SimSeqHttpRequestWorldOpen request ) {
		request_ = request;
	}

	protected override void cmdEntry() {
		// The dummy sequence finishes at once with an unpopulated SimJsonWorldOpen, so a dummy run
		// reports res 0, stat 0 and an empty message.
		SimJsonWorldOpen result = new SimJsonWorldOpen();
		Done( result );
	}
}

public class SimSeqHttpRequestWorldOpen : SimSeqHttpRequestBase {
	/// <summary>
	/// Assigning worldId raises its flag. Without an assignment the request carries no worldId
	/// field at all, not even 0.
	/// </summary>
	public int worldId {
		get {
			return __worldId;
		}
		set {
			__worldId = value;
			__worldId__set = true;
		}
	}
	private int __worldId = default(int);
	private bool __worldId__set = false;


	/// <summary>
	/// Null until Deserialize runs or the dummy-server sequence reaches phase 1.
	/// </summary>
	public SimJsonWorldOpen jsonResult {
		get {
			return __jsonResult;
		}
	}
	private SimJsonWorldOpen __jsonResult = default(SimJsonWorldOpen);


	private DRAROTEC.SysCommandRequest request_;

	protected override string url {
		get { return "/socialsv/game/quest/WorldOpen.do"; }
	}

	/// <summary>
	/// The field is sent only when its flag is set, with the value converted to text.
	/// </summary>
	protected override void setupField_( DRAROTEC.SysHttpRequest httpRequest ) {
		if( this.__worldId__set ){
			httpRequest.AddField("worldId", __worldId.ToString() );
		}
	}

	/// <summary>
	/// The parsed response is kept in __jsonResult, which the overrides at the end of the class
	/// read.
	/// </summary>
	protected override object Deserialize( string __jsonText ) {
		this.__jsonResult = SimJsonWorldOpenSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader( __jsonText ) );
		return this.__jsonResult;
	}

	protected override void cmdDummyServer() {
		// Phase 0 starts the dummy server, waits on it, and moves on. The next call in phase 1
		// takes lastRequest.result, and the as cast turns a result of another type into null.
		switch( phase ){
		case 0:
			WaitSequence( setupDummyServer_( new SimSeqDummyServerWorldOpen( this ) ) );
			phase++;
			break;
		case 1:
			this.__jsonResult = lastRequest.result as SimJsonWorldOpen;
			Done( this.__jsonResult );
			break;
		}
	}

	#region SimSeqHttpRequestBase

	protected override int GetResCode() {
		// Without a parsed response, the code and status read as -1 and the message as empty.
		if( this.__jsonResult == null ) { return -1; }
		return this.__jsonResult.res;
	}
	protected override string GetErrorMessage() {
		if( this.__jsonResult == null ) { return string.Empty; }
		return this.__jsonResult.msg;
	}
	protected override int GetResStatus() {
		if( this.__jsonResult == null ) { return -1; }
		return this.__jsonResult.stat;
	}
	#endregion

}
}
