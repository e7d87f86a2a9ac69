/*
 * Defines the reply of the /socialsv/atom/AtomReward.do request and converts it to and from JSON.
 * AtomManager fills SimSeqHttpRequestAtomReward with a URL scheme, platform and noah_id, then
 * reads prizepack_id and info_msg from jsonResult on success, or resCode on failure. The request
 * parses the reply through SimJsonAtomRewardSerializer. On the dummy server path,
 * SimSeqDummyServerAtomReward returns a default-valued SimJsonAtomReward instead.
 */
using System.Text;
using DRAROTEC;


namespace Simulation {
/// <summary>
/// Fields default to 0 or an empty string, so an info_msg absent from the reply leaves it empty,
/// and AtomManager then opens no dialog.
/// </summary>
public class SimJsonAtomReward  {
	public SimJsonAtomReward(){}
	public int res = 0;
	public string msg = string.Empty;
	public int stat = 0;
	public int prizepack_id = 0;
	public string info_msg = string.Empty;



}






public class SimJsonAtomRewardSerializer
{/// <summary>
/// Serialize of SimJsonAtomReward
/// </summary>
public static string Serialize(SimJsonAtomReward __data){




return SerializeJsonData(__data).ToString(true, true);}/// <summary>
/// DeserializeJsonReader of SimJsonAtomReward
/// </summary>
public static SimJsonAtomReward DeserializeJsonReader(DRAROTEC.SysJsonReader __reader){




                               var __jsonData = new SimJsonAtomReward();
                               // Walks the tokens until ObjectEnd or LastToken, skipping
                               // ObjectBegin. For every known key, the token right after it
                               // supplies that key's value.
                               while (true) {
                                       var token = __reader.GetToken();
                                       if(token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin){ continue; }
                                       if(token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd){ break;}
                                       if(token.type == DRAROTEC.SysJsonToken.Type.LastToken){break;}
                                       switch(token.GetString()){
                                       case "res":
                          __jsonData.res = (int)__reader.GetToken().GetLong();break;
                                       case "msg":
                          __jsonData.msg = __reader.GetToken().GetString();break;
                                       case "stat":
                          __jsonData.stat = (int)__reader.GetToken().GetLong();break;
                                       case "prizepack_id":
                          // prizepack_id is read as long and cast to int, like res and stat.
                          __jsonData.prizepack_id = (int)__reader.GetToken().GetLong();break;
                                       case "info_msg":
                          __jsonData.info_msg = __reader.GetToken().GetString();break;
                                       // Unrecognised keys go to CheckOptionParams with the
                                       // reader, which then deals with them.
                                       default:DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonAtomReward", token.GetString(), __reader);break;
                                       }
                                 }

                                 return __jsonData;}/// <summary>
/// SerializeJsonData of SimJsonAtomReward
/// </summary>
public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonAtomReward __data){
                                 // Emits all five fields, including defaults, into a new
                                 // dictionary.
                                 var jsonData = DRAROTEC.SysJsonData.CreateDictionary();
                                 jsonData["res"] = (DRAROTEC.SysJsonData)__data.res;
                                 jsonData["msg"] = (DRAROTEC.SysJsonData)__data.msg;
                                 jsonData["stat"] = (DRAROTEC.SysJsonData)__data.stat;
                                 jsonData["prizepack_id"] = (DRAROTEC.SysJsonData)__data.prizepack_id;
                                 jsonData["info_msg"] = (DRAROTEC.SysJsonData)__data.info_msg;
                                 return jsonData;
}
}






public class SimSeqDummyServerAtomReward : DRAROTEC.SimSeqHttpDummyServerBase
{
private SimSeqHttpRequestAtomReward request_;
public SimSeqDummyServerAtomReward(SimSeqHttpRequestAtomReward request) { request_ = request; }
protected override void cmdEntry(){

// Left at its defaults, so the dummy reply has res 0, stat 0 and empty msg and info_msg.
SimJsonAtomReward jsonResult = new SimJsonAtomReward();

               Done(jsonResult);

}
}







public class SimSeqHttpRequestAtomReward  : SimSeqHttpRequestBase {
public SimSeqHttpRequestAtomReward() : base()  {

}


protected override string url{ get { return "/socialsv/atom/AtomReward.do"; }}


/// <summary>
/// Only fields whose setters ran are posted. AtomManager assigns noah_id as String.Empty, so it is
/// still posted, with an empty value.
/// </summary>
protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest){
if(__url_scheme__set){httpRequest.AddField("url_scheme", __url_scheme.ToString());}
if(__platform__set){httpRequest.AddField("platform", __platform.ToString());}
if(__noah_id__set){httpRequest.AddField("noah_id", __noah_id.ToString());}
}
protected override object Deserialize(string __jsonText){
	__jsonResult = SimJsonAtomRewardSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader( __jsonText));

	return (object)__jsonResult;}
protected override void cmdDummyServer(){
         // Phase 0 starts the dummy server and advances. Phase 1 takes lastRequest.result as a
         // SimJsonAtomReward, which is null if the result has another type.
         switch (phase)
         {
         case 0:
           WaitSequence(setupDummyServer_(new SimSeqDummyServerAtomReward(this)));
           ++phase;
           break;
         case 1:
           __jsonResult = lastRequest.result as SimJsonAtomReward;
           Done(__jsonResult);
           break;
         }
     }
/// <summary>
/// Assigning url_scheme also sets its flag; a null value would make ToString throw when the field
/// is posted.
/// </summary>
public string url_scheme{get{return __url_scheme;}set{__url_scheme = value; __url_scheme__set = true;}}
public int platform{get{return __platform;}set{__platform = value; __platform__set = true;}}
public string noah_id{get{return __noah_id;}set{__noah_id = value; __noah_id__set = true;}}
public SimJsonAtomReward jsonResult { get { return __jsonResult; } }
/// <summary>
/// Returns -1 while no reply has been parsed; otherwise it returns the reply's res, which
/// AtomManager compares with 107000 and 107010.
/// </summary>
protected override int GetResCode() { return (__jsonResult == null) ? -1 : __jsonResult.res; }
protected override string GetErrorMessage() { return (__jsonResult == null) ? string.Empty : __jsonResult.msg; }
protected override int GetResStatus() { return (__jsonResult == null) ? -1 : __jsonResult.stat; }


string __url_scheme = default(string);
bool __url_scheme__set = false;
int __platform = default(int);
bool __platform__set = false;
string __noah_id = default(string);
bool __noah_id__set = false;

SimJsonAtomReward __jsonResult = null;
DRAROTEC.SysCommandRequest request_;
}
}
