/*
 * Maps the guild scout cancel response between a SysJsonReader token stream, a SysJsonData
 * dictionary and text. Serialize renders the dictionary that SerializeJsonData fills.
 */
using DRAROTEC;
namespace Simulation
{
public class SimJsonGuildScoutCancelSerializer
{
    public static string Serialize(SimJsonGuildScoutCancel __data)
    {
        return SerializeJsonData(__data).ToString(true, true);
    }
    static System.Collections.Generic.Dictionary<string, int> opt_keywords_;
    /// <summary>
    /// Reads key and value pairs until ObjectEnd or END, skipping ObjectBegin. For example,
    /// {"msg":"x","res":3} sets msg to "x" and res to 3, while stat stays 0.
    /// </summary>
    public static SimJsonGuildScoutCancel DeserializeJsonReader(SysJsonReader __reader)
    {
        SimJsonGuildScoutCancel __result = new SimJsonGuildScoutCancel();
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
                    // Unexpected keys are passed with the type name to CheckOptionParams, and
                    // their value is not consumed here.
                    SysJsonUtil.CheckOptionParams("SimJsonGuildScoutCancel", __token.GetString(), __reader);
                    break;
            }
        }
        return __result;
    }
    public static SysJsonData SerializeJsonData(SimJsonGuildScoutCancel __data)
    {
        SysJsonData __result = SysJsonData.CreateDictionary();
        // The int fields are widened to long, and the dictionary always gets all three keys.
        __result["res"] = (SysJsonData)((long)__data.res);
        __result["msg"] = (SysJsonData)__data.msg;
        __result["stat"] = (SysJsonData)((long)__data.stat);
        return __result;
    }
}
}
