/*
 * Maps the guild member banish response between a SysJsonReader token stream, a SysJsonData
 * dictionary and text. Serialize renders whatever SerializeJsonData builds from the three fields.
 */
using DRAROTEC;
namespace Simulation
{
public class SimJsonGuildMemberBanishSerializer
{
    public static string Serialize(SimJsonGuildMemberBanish __data)
    {
        return SerializeJsonData(__data).ToString(true, true);
    }
    static System.Collections.Generic.Dictionary<string, int> opt_keywords_;
    /// <summary>
    /// Loops over tokens, skipping ObjectBegin and ending at ObjectEnd or END. Each other token
    /// names a field, and the following token supplies its value. A repeated key overwrites the
    /// earlier value, so {"stat":1,"stat":4} leaves stat at 4.
    /// </summary>
    public static SimJsonGuildMemberBanish DeserializeJsonReader(SysJsonReader __reader)
    {
        SimJsonGuildMemberBanish __result = new SimJsonGuildMemberBanish();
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
                    // Keys other than res, msg and stat are handed to CheckOptionParams with the
                    // type name.
                    SysJsonUtil.CheckOptionParams("SimJsonGuildMemberBanish", __token.GetString(), __reader);
                    break;
            }
        }
        return __result;
    }
    public static SysJsonData SerializeJsonData(SimJsonGuildMemberBanish __data)
    {
        SysJsonData __result = SysJsonData.CreateDictionary();
        // res and stat are widened from int to long, and msg is converted as a string.
        __result["res"] = (SysJsonData)((long)__data.res);
        __result["msg"] = (SysJsonData)__data.msg;
        __result["stat"] = (SysJsonData)((long)__data.stat);
        return __result;
    }
}
}
