/*
 * Maps the guild position change response, three status fields plus myPosition, between a
 * SysJsonReader token stream, a SysJsonData dictionary and text. Serialize renders the dictionary
 * that SerializeJsonData returns.
 */
using DRAROTEC;
namespace Simulation
{
public class SimJsonGuildPositionChangeSerializer
{
    public static string Serialize(SimJsonGuildPositionChange __data)
    {
        return SerializeJsonData(__data).ToString(true, true);
    }
    static System.Collections.Generic.Dictionary<string, int> opt_keywords_;
    /// <summary>
    /// Skips ObjectBegin and ends at ObjectEnd or END. Each remaining token is a key read with the
    /// token after it. For example, {"res":0,"myPosition":2} sets myPosition to 2 and leaves stat
    /// at 0 and msg empty.
    /// </summary>
    public static SimJsonGuildPositionChange DeserializeJsonReader(SysJsonReader __reader)
    {
        SimJsonGuildPositionChange __result = new SimJsonGuildPositionChange();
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
                case "myPosition":
                    // myPosition is narrowed from the token's long to int, like res and stat.
                    __result.myPosition = (int)__reader.GetToken().GetLong();
                    break;
                default:
                    // Unlisted keys are passed with the type name to CheckOptionParams, and their
                    // value token is left unread here.
                    SysJsonUtil.CheckOptionParams("SimJsonGuildPositionChange", __token.GetString(), __reader);
                    break;
            }
        }
        return __result;
    }
    public static SysJsonData SerializeJsonData(SimJsonGuildPositionChange __data)
    {
        SysJsonData __result = SysJsonData.CreateDictionary();
        // Each int field is widened to long before conversion, and all four keys are always
        // written.
        __result["res"] = (SysJsonData)((long)__data.res);
        __result["msg"] = (SysJsonData)__data.msg;
        __result["stat"] = (SysJsonData)((long)__data.stat);
        __result["myPosition"] = (SysJsonData)((long)__data.myPosition);
        return __result;
    }
}
}
