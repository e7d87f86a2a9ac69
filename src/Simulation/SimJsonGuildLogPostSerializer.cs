/*
 * Maps the three-field guild log post response between a SysJsonReader token stream, a SysJsonData
 * dictionary and text. Serialize renders the dictionary that SerializeJsonData builds.
 */
using DRAROTEC;
namespace Simulation
{
public class SimJsonGuildLogPostSerializer
{
    public static string Serialize(SimJsonGuildLogPost __data)
    {
        return SerializeJsonData(__data).ToString(true, true);
    }
    static System.Collections.Generic.Dictionary<string, int> opt_keywords_;
    /// <summary>
    /// Skips ObjectBegin and stops at ObjectEnd or END. Every other token is read as a key followed
    /// by its value token. For example, {"res":1,"stat":2} yields res 1, stat 2 and the default
    /// empty msg.
    /// </summary>
    public static SimJsonGuildLogPost DeserializeJsonReader(SysJsonReader __reader)
    {
        SimJsonGuildLogPost __result = new SimJsonGuildLogPost();
        for (;;) {
            SysJsonToken __token = __reader.GetToken();
            if (__token.type == SysJsonToken.Type.ObjectBegin) {
                continue;
            }
            if (__token.type == SysJsonToken.Type.ObjectEnd) {
                break;
            }
            if (__token.type == SysJsonToken.Type.END) {
                break;
            }
            switch (__token.GetString()) {
                case "res":
                    __result.res = (int)__reader.GetToken().GetLong();
                    break;
                case "msg":
                    __result.msg = __reader.GetToken().GetString();
                    break;
                case "stat":
                    __result.stat = (int)__reader.GetToken().GetLong();
                    break;
                default:
                    // Unknown keys are passed with the type name to CheckOptionParams, and their
                    // value is not consumed here.
                    SysJsonUtil.CheckOptionParams("SimJsonGuildLogPost", __token.GetString(), __reader);
                    break;
            }
        }
        return __result;
    }
    public static SysJsonData SerializeJsonData(SimJsonGuildLogPost __data)
    {
        SysJsonData __result = SysJsonData.CreateDictionary();
        // The int fields are widened to long before they become SysJsonData values.
        __result["res"] = (SysJsonData)((long)__data.res);
        __result["msg"] = (SysJsonData)__data.msg;
        __result["stat"] = (SysJsonData)((long)__data.stat);
        return __result;
    }
}
}
