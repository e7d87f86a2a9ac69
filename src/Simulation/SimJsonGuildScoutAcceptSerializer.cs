/*
 * Maps the guild scout accept response between a SysJsonReader token stream, a SysJsonData
 * dictionary and text. Serialize renders the dictionary produced by SerializeJsonData.
 */
using DRAROTEC;
namespace Simulation
{
public class SimJsonGuildScoutAcceptSerializer
{
    public static string Serialize(SimJsonGuildScoutAccept __data)
    {
        return SerializeJsonData(__data).ToString(true, true);
    }
    static System.Collections.Generic.Dictionary<string, int> opt_keywords_;
    /// <summary>
    /// Skips ObjectBegin and stops at ObjectEnd or END. Each other token is a key, and the next
    /// token is its value. An empty object {} returns res 0, stat 0 and an empty msg.
    /// </summary>
    public static SimJsonGuildScoutAccept DeserializeJsonReader(SysJsonReader __reader)
    {
        SimJsonGuildScoutAccept __result = new SimJsonGuildScoutAccept();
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
                    // Any unknown key goes to CheckOptionParams with the type name, and its value
                    // is not read here.
                    SysJsonUtil.CheckOptionParams("SimJsonGuildScoutAccept", __token.GetString(), __reader);
                    break;
            }
        }
        return __result;
    }
    public static SysJsonData SerializeJsonData(SimJsonGuildScoutAccept __data)
    {
        SysJsonData __result = SysJsonData.CreateDictionary();
        // res and stat become long-valued SysJsonData entries, and msg becomes a string entry.
        __result["res"] = (SysJsonData)((long)__data.res);
        __result["msg"] = (SysJsonData)__data.msg;
        __result["stat"] = (SysJsonData)((long)__data.stat);
        return __result;
    }
}
}
