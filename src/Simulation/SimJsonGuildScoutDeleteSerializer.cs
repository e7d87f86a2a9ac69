/*
 * Maps the guild scout delete response between a SysJsonReader token stream, a SysJsonData
 * dictionary and text. Serialize renders what SerializeJsonData builds.
 */
using DRAROTEC;
namespace Simulation
{
public class SimJsonGuildScoutDeleteSerializer
{
    public static string Serialize(SimJsonGuildScoutDelete __data)
    {
        return SerializeJsonData(__data).ToString(true, true);
    }
    static System.Collections.Generic.Dictionary<string, int> opt_keywords_;
    /// <summary>
    /// Ignores ObjectBegin and ends at ObjectEnd or END. Every other token is a field name whose
    /// value is the next token. For example, {"res":-1,"stat":5} gives res -1, stat 5 and an empty
    /// msg.
    /// </summary>
    public static SimJsonGuildScoutDelete DeserializeJsonReader(SysJsonReader __reader)
    {
        SimJsonGuildScoutDelete __result = new SimJsonGuildScoutDelete();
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
                    // Keys outside res, msg and stat go to CheckOptionParams with the type name.
                    SysJsonUtil.CheckOptionParams("SimJsonGuildScoutDelete", __token.GetString(), __reader);
                    break;
            }
        }
        return __result;
    }
    public static SysJsonData SerializeJsonData(SimJsonGuildScoutDelete __data)
    {
        SysJsonData __result = SysJsonData.CreateDictionary();
        // res and stat are widened from int to long before conversion, and msg is stored as a
        // string value.
        __result["res"] = (SysJsonData)((long)__data.res);
        __result["msg"] = (SysJsonData)__data.msg;
        __result["stat"] = (SysJsonData)((long)__data.stat);
        return __result;
    }
}
}
