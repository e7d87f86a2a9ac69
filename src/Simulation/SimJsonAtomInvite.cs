/*
 * Defines the reply shape of the /socialsv/atom/AtomInvite.do request and converts it to and from
 * JSON. SimSeqHttpRequestAtomInvite posts only the fields that were assigned. It parses the reply
 * through SimJsonAtomInviteSerializer into a SimJsonAtomInvite and reports that reply's res, msg
 * and stat as result code, error message and status. On the dummy server path,
 * SimSeqDummyServerAtomInvite answers with a default-valued SimJsonAtomInvite, which the request
 * picks up in its second phase.
 */
using System.Text;
using DRAROTEC;


namespace Simulation {
/// <summary>
/// Every field starts at 0 or an empty string, so a key missing from the JSON keeps that default.
/// </summary>
public class SimJsonAtomInvite  {
	public SimJsonAtomInvite(){}
	public int res = 0;
	public string msg = string.Empty;
	public int stat = 0;
	public string invite_url = string.Empty;
	public string invite_code = string.Empty;



}






public class SimJsonAtomInviteSerializer
{/// <summary>
/// Serialize of SimJsonAtomInvite
/// </summary>
public static string Serialize(SimJsonAtomInvite __data){




return SerializeJsonData(__data).ToString(true, true);}/// <summary>
/// DeserializeJsonReader of SimJsonAtomInvite
/// </summary>
public static SimJsonAtomInvite DeserializeJsonReader(DRAROTEC.SysJsonReader __reader){




                               var __jsonData = new SimJsonAtomInvite();
                               // Reads key tokens in a loop: ObjectBegin is skipped, ObjectEnd or
                               // LastToken ends the loop, and each recognised key consumes the
                               // next token as its value.
                               while (true) {
                                       var token = __reader.GetToken();
                                       if(token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin){ continue; }
                                       if(token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd){ break;}
                                       if(token.type == DRAROTEC.SysJsonToken.Type.LastToken){break;}
                                       switch(token.GetString()){
                                       case "res":
                          // Numeric values are read as long and then cast to int.
                          __jsonData.res = (int)__reader.GetToken().GetLong();break;
                                       case "msg":
                          __jsonData.msg = __reader.GetToken().GetString();break;
                                       case "stat":
                          __jsonData.stat = (int)__reader.GetToken().GetLong();break;
                                       case "invite_url":
                          __jsonData.invite_url = __reader.GetToken().GetString();break;
                                       case "invite_code":
                          __jsonData.invite_code = __reader.GetToken().GetString();break;
                                       // Unknown keys are passed to CheckOptionParams together
                                       // with the reader, which handles them from there.
                                       default:DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonAtomInvite", token.GetString(), __reader);break;
                                       }
                                 }

                                 return __jsonData;}/// <summary>
/// SerializeJsonData of SimJsonAtomInvite
/// </summary>
public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonAtomInvite __data){
                                 // Writes all five fields whatever their values, unlike the
                                 // request, which posts only the fields that were assigned.
                                 var jsonData = DRAROTEC.SysJsonData.CreateDictionary();
                                 jsonData["res"] = (DRAROTEC.SysJsonData)__data.res;
                                 jsonData["msg"] = (DRAROTEC.SysJsonData)__data.msg;
                                 jsonData["stat"] = (DRAROTEC.SysJsonData)__data.stat;
                                 jsonData["invite_url"] = (DRAROTEC.SysJsonData)__data.invite_url;
                                 jsonData["invite_code"] = (DRAROTEC.SysJsonData)__data.invite_code;
                                 return jsonData;
}
}






public class SimSeqDummyServerAtomInvite : DRAROTEC.SimSeqHttpDummyServerBase
{
private SimSeqHttpRequestAtomInvite request_;
public SimSeqDummyServerAtomInvite(SimSeqHttpRequestAtomInvite request) { request_ = request; }
protected override void cmdEntry(){

// No field is filled in, so the dummy reply has res 0, stat 0 and empty strings.
SimJsonAtomInvite jsonResult = new SimJsonAtomInvite();

               Done(jsonResult);

}
}







public class SimSeqHttpRequestAtomInvite  : SimSeqHttpRequestBase {
public SimSeqHttpRequestAtomInvite() : base()  {

}


protected override string url{ get { return "/socialsv/atom/AtomInvite.do"; }}


/// <summary>
/// A field is added only if its setter has run. A field assigned null would make its ToString call
/// throw.
/// </summary>
protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest){
if(__campaign_id__set){httpRequest.AddField("campaign_id", __campaign_id.ToString());}
if(__platform__set){httpRequest.AddField("platform", __platform.ToString());}
}
protected override object Deserialize(string __jsonText){
	__jsonResult = SimJsonAtomInviteSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader( __jsonText));

	return (object)__jsonResult;}
protected override void cmdDummyServer(){
         // Phase 0 starts the dummy server sequence and moves on to phase 1. Phase 1 casts
         // lastRequest.result to SimJsonAtomInvite; a result of any other type gives null.
         switch (phase)
         {
         case 0:
           WaitSequence(setupDummyServer_(new SimSeqDummyServerAtomInvite(this)));
           ++phase;
           break;
         case 1:
           __jsonResult = lastRequest.result as SimJsonAtomInvite;
           Done(__jsonResult);
           break;
         }
     }
/// <summary>
/// Each setter also records that the field was assigned, so even an empty string is posted.
/// </summary>
public string campaign_id{get{return __campaign_id;}set{__campaign_id = value; __campaign_id__set = true;}}
public int platform{get{return __platform;}set{__platform = value; __platform__set = true;}}
public SimJsonAtomInvite jsonResult { get { return __jsonResult; } }
/// <summary>
/// All three getters fall back to -1 or an empty string while no reply has been parsed.
/// </summary>
protected override int GetResCode() { return (__jsonResult == null) ? -1 : __jsonResult.res; }
protected override string GetErrorMessage() { return (__jsonResult == null) ? string.Empty : __jsonResult.msg; }
protected override int GetResStatus() { return (__jsonResult == null) ? -1 : __jsonResult.stat; }


string __campaign_id = default(string);
bool __campaign_id__set = false;
int __platform = default(int);
bool __platform__set = false;

SimJsonAtomInvite __jsonResult = null;
DRAROTEC.SysCommandRequest request_;
}
}
