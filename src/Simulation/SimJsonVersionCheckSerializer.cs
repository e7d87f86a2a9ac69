/*
 * Converts the version-check response between JSON and SimJsonVersionCheck, and defines the HTTP
 * request sequence that posts romVersion and platform to VersionCheck.do. The request class sends
 * only the fields whose setters were called, parses the reply with DeserializeJsonReader into
 * jsonResult, and gives res, msg and stat from that result to its base class. In dummy-server mode
 * it first runs SimSeqDummyServerVersionCheck, which finishes with an unpopulated result, and in a
 * second phase takes that result from lastRequest.
 */
using System;
using System.Text;
namespace Simulation{
// JSONのシリアライザ/デシリアライザを行うクラスです。
public class SimJsonVersionCheckSerializer {

	//--------------
	// JSON文字列に変換
	//--------------
	public static string Serialize( SimJsonVersionCheck __data ){
		// The result is built as a dictionary by SerializeJsonData and then turned into text.
		return SerializeJsonData( __data ).ToString(true,true);
	}

	//--------------
	// SysJsonReaderから変換
	//--------------
	public static SimJsonVersionCheck DeserializeJsonReader( DRAROTEC.SysJsonReader __reader ) {
		// Fields missing from the JSON keep the values the SimJsonVersionCheck constructor gives
		// them.
		SimJsonVersionCheck __data = new SimJsonVersionCheck();
		// Each pass reads one key token, and the matching case then reads that key's value token.
		// The loop ends on ObjectEnd, or on a Null token when the whole value is null.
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
				// Numbers come back as long and are cast to int here and in every other int field,
				// so a value outside the int range does not survive unchanged.
				__data.res = (int)__reader.GetToken().GetLong();
				break;
			case "msg":
				__data.msg = __reader.GetToken().GetString();
				break;
			case "stat":
				__data.stat = (int)__reader.GetToken().GetLong();
				break;
			case "result":
				__data.result = (int)__reader.GetToken().GetLong();
				break;
			case "assetVersion":
				__data.assetVersion = __reader.GetToken().GetString();
				break;
			case "dlServer":
				__data.dlServer = __reader.GetToken().GetString();
				break;
			case "simServer":
				__data.simServer = __reader.GetToken().GetString();
				break;
			case "shopURL":
				__data.shopURL = __reader.GetToken().GetString();
				break;
			case "message":
				__data.message = __reader.GetToken().GetString();
				break;
			case "hideInvite":
				__data.hideInvite = __reader.GetToken().GetBool();
				break;
			case "hash":
				__data.hash = __reader.GetToken().GetString();
				break;
			case "checkCode":
				__data.checkCode = (int)__reader.GetToken().GetLong();
				break;
			case "name":
				__data.name = __reader.GetToken().GetString();
				break;
			case "keepAlive":
				__data.keepAlive = __reader.GetToken().GetBool();
				break;
			case "policyVersion":
				__data.policyVersion = (int)__reader.GetToken().GetLong();
				break;
			case "policyURL":
				__data.policyURL = __reader.GetToken().GetString();
				break;

			default:
				// Any key not listed here goes to CheckOptionParams along with the type name and
				// the reader. Its value has to be dealt with there, because the next pass of this
				// loop reads the next token as a key.
				DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonVersionCheck", __token.GetString(), __reader );
				break;
			}
		}
		return __data;
	}

	//--------------
	// SysJsonオブジェクトに変換
	//--------------
	public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonVersionCheck __data ){
		// Every field is written, default values included, so the output always holds all sixteen
		// keys.
		DRAROTEC.SysJsonData __jsonData = DRAROTEC.SysJsonData.CreateDictionary();
		__jsonData["res"] = __data.res;
		__jsonData["msg"] = __data.msg;
		__jsonData["stat"] = __data.stat;
		__jsonData["result"] = __data.result;
		__jsonData["assetVersion"] = __data.assetVersion;
		__jsonData["dlServer"] = __data.dlServer;
		__jsonData["simServer"] = __data.simServer;
		__jsonData["shopURL"] = __data.shopURL;
		__jsonData["message"] = __data.message;
		__jsonData["hideInvite"] = __data.hideInvite;
		__jsonData["hash"] = __data.hash;
		__jsonData["checkCode"] = __data.checkCode;
		__jsonData["name"] = __data.name;
		__jsonData["keepAlive"] = __data.keepAlive;
		__jsonData["policyVersion"] = __data.policyVersion;
		__jsonData["policyURL"] = __data.policyURL;
		return __jsonData;
	}
}

//	VersionCheck.do
//	VersionCheckのシーケンスクラス

public class SimSeqDummyServerVersionCheck : DRAROTEC.SimSeqHttpDummyServerBase {
	private SimSeqHttpRequestVersionCheck request_;

	public SimSeqDummyServerVersionCheck( SimSeqHttpRequestVersionCheck request ) {
		request_ = request;
	}

	protected override void cmdEntry() {
		// The dummy server does no work and finishes with a fresh, unpopulated
		// SimJsonVersionCheck, which the request later reads as its response.
		SimJsonVersionCheck result = new SimJsonVersionCheck();
		Done( result );
	}
}

public class SimSeqHttpRequestVersionCheck : SimSeqHttpRequestBase {
	/// <summary>
	/// Assigning the property also raises its flag. Only flagged fields are sent, so a field that
	/// was never assigned is left out of the request.
	/// </summary>
	public string romVersion {
		get {
			return __romVersion;
		}
		set {
			__romVersion = value;
			__romVersion__set = true;
		}
	}
	private string __romVersion = default(string);
	private bool __romVersion__set = false;
	/// <summary>
	/// Because the flag decides and the value does not, assigning 0 still sends platform as "0".
	/// </summary>
	public int platform {
		get {
			return __platform;
		}
		set {
			__platform = value;
			__platform__set = true;
		}
	}
	private int __platform = default(int);
	private bool __platform__set = false;


	/// <summary>
	/// Null until Deserialize runs or the dummy-server sequence reaches phase 1.
	/// </summary>
	public SimJsonVersionCheck jsonResult {
		get {
			return __jsonResult;
		}
	}
	private SimJsonVersionCheck __jsonResult = default(SimJsonVersionCheck);


	private DRAROTEC.SysCommandRequest request_;

	protected override string url {
		get { return "/socialsv/game/VersionCheck.do"; }
	}

	/// <summary>
	/// Each flagged field is added as a form field, with its value converted to text.
	/// </summary>
	protected override void setupField_( DRAROTEC.SysHttpRequest httpRequest ) {
		if( this.__romVersion__set ){
			httpRequest.AddField("romVersion", __romVersion.ToString() );
		}
		if( this.__platform__set ){
			httpRequest.AddField("platform", __platform.ToString() );
		}
	}

	/// <summary>
	/// The parsed result is stored before it is returned, so the GetResCode, GetErrorMessage and
	/// GetResStatus overrides can read it.
	/// </summary>
	protected override object Deserialize( string __jsonText ) {
		this.__jsonResult = SimJsonVersionCheckSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader( __jsonText ) );
		return this.__jsonResult;
	}

	protected override void cmdDummyServer() {
		// Phase 0 starts the dummy server, waits on it, and moves on. A later call in phase 1
		// reads the dummy's result from lastRequest and finishes with it. The as cast gives null
		// if that result is of another type.
		switch( phase ){
		case 0:
			WaitSequence( setupDummyServer_( new SimSeqDummyServerVersionCheck( this ) ) );
			phase++;
			break;
		case 1:
			this.__jsonResult = lastRequest.result as SimJsonVersionCheck;
			Done( this.__jsonResult );
			break;
		}
	}

	#region SimSeqHttpRequestBase

	protected override int GetResCode() {
		// With no parsed response, the code and status read as -1 and the message as empty.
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
