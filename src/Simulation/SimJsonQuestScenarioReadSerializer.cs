/*
 * Converts the scenario-read response, which holds a result code, message and status, between
 * SimJsonQuestScenarioRead and JSON, using a token loop on the reader and a dictionary node for
 * output.
 */
using DRAROTEC;

namespace Simulation {
public class SimJsonQuestScenarioReadSerializer {

    public SimJsonQuestScenarioReadSerializer() { }
    
    public static string Serialize(SimJsonQuestScenarioRead __data) {
        return SerializeJsonData(__data).ToString(true, true);
    }
    
    /// <summary>
    /// Fields whose key is missing keep their initial values: 0 for res and stat and string.Empty
    /// for msg.
    /// </summary>
    public static SimJsonQuestScenarioRead DeserializeJsonReader(SysJsonReader __reader) {
        SimJsonQuestScenarioRead __data = new SimJsonQuestScenarioRead();
        for (;;) {
            SysJsonToken token = __reader.GetToken();
            if (token.type == SysJsonToken.Type.ObjectBegin) {
                continue;
            }
            if (token.type == SysJsonToken.Type.ObjectEnd) {
                break;
            }
            if (token.type == SysJsonToken.Type.End) {
                break;
            }
            string id = token.GetString();
            switch (id) {
            
            case "res" :
                // The result code is read as long and narrowed to int by an explicit cast.
                __data.res = (int)__reader.GetToken().GetLong();
                break;
            
            case "msg" :
                __data.msg = __reader.GetToken().GetString();
                break;
            
            case "stat" :
                __data.stat = (int)__reader.GetToken().GetLong();
                break;
            
            default :
                // Any other key goes to SysJsonUtil.CheckOptionParams with this type's name and
                // the reader.
                SysJsonUtil.CheckOptionParams("SimJsonQuestScenarioRead", token.GetString(), __reader);
                break;
            }
        }
        return __data;
    }
    
    public static SysJsonData SerializeJsonData(SimJsonQuestScenarioRead __data) {
        // All three fields are written on every call, even when they are zero or empty.
        SysJsonData __json = SysJsonData.CreateDictionary();
        __json["res"] = (SysJsonData)__data.res;
        __json["msg"] = (SysJsonData)__data.msg;
        __json["stat"] = (SysJsonData)__data.stat;
        return __json;
    }
}
}
