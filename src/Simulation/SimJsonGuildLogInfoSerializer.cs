/*
 * Converts a guild log info response between a SysJsonReader token stream, a SysJsonData
 * dictionary and text. DeserializeJsonReader walks the tokens key by key. It fills the scalar
 * fields directly and builds the log and stampId arrays in nested loops, handing each log entry to
 * SimJsonGuildLogDataSerializer. SerializeJsonData goes the other way and uses the same helper for
 * each log entry, and Serialize only renders the dictionary it returns.
 */
using DRAROTEC;
namespace Simulation
{
public class SimJsonGuildLogInfoSerializer
{
    /// <summary>
    /// Builds the SysJsonData tree first and then renders it, so the text carries exactly the keys
    /// that SerializeJsonData writes.
    /// </summary>
    public static string Serialize(SimJsonGuildLogInfo __data)
    {
        return SerializeJsonData(__data).ToString(true, true);
    }
    static System.Collections.Generic.Dictionary<string, int> opt_keywords_;
    /// <summary>
    /// Reads one object. An ObjectBegin token is skipped, ObjectEnd or END stops the loop, and any
    /// other token is taken as a key whose value is the next token. A key seen twice keeps its last
    /// value. A key never seen leaves the field as the constructor set it. Example:
    /// {"res":0,"stampId":[3,5]} sets res to 0 and stampId to {3, 5}.
    /// </summary>
    public static SimJsonGuildLogInfo DeserializeJsonReader(SysJsonReader __reader)
    {
        SimJsonGuildLogInfo __result = new SimJsonGuildLogInfo();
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
                    // Numbers arrive as long and are narrowed to int here, and the same happens
                    // for stat and interval.
                    __result.res = (int)__reader.GetToken().GetLong();
                    break;
                case "msg":
                    __result.msg = __reader.GetToken().GetString();
                    break;
                case "stat":
                    __result.stat = (int)__reader.GetToken().GetLong();
                    break;
                case "log":
                {
                    var sp = new System.Collections.Generic.List<SimJsonGuildLogData>();
                    for (;;) {
                        // Each token that is not a bracket starts one element. That token is
                        // consumed here, and the element serializer reads on from the next token.
                        SysJsonToken __token2 = __reader.GetToken();
                        if (__token2.type == SysJsonToken.Type.ArrayBegin) {
                            continue;
                        }
                        if (__token2.type == SysJsonToken.Type.ArrayEnd) {
                            break;
                        }
                        if (__token2.type == SysJsonToken.Type.END) {
                            break;
                        }
                        sp.Add(SimJsonGuildLogDataSerializer.DeserializeJsonReader(__reader));
                    }
                    __result.log = sp.ToArray();
                    break;
                }
                case "lastLogId":
                    // lastLogId keeps the full long, unlike the other numeric fields.
                    __result.lastLogId = __reader.GetToken().GetLong();
                    break;
                case "interval":
                    __result.interval = (int)__reader.GetToken().GetLong();
                    break;
                case "stampId":
                {
                    var sp = new System.Collections.Generic.List<int>();
                    for (;;) {
                        SysJsonToken __token2 = __reader.GetToken();
                        if (__token2.type == SysJsonToken.Type.ArrayBegin) {
                            continue;
                        }
                        if (__token2.type == SysJsonToken.Type.ArrayEnd) {
                            break;
                        }
                        if (__token2.type == SysJsonToken.Type.END) {
                            break;
                        }
                        // Here the token itself is the element value, so no further read is made.
                        sp.Add((int)__token2.GetLong());
                    }
                    __result.stampId = sp.ToArray();
                    break;
                }
                default:
                    // Any other key goes to CheckOptionParams with the type name. Its value token
                    // is not read in this method.
                    SysJsonUtil.CheckOptionParams("SimJsonGuildLogInfo", __token.GetString(), __reader);
                    break;
            }
        }
        return __result;
    }
    public static SysJsonData SerializeJsonData(SimJsonGuildLogInfo __data)
    {
        SysJsonData __result = SysJsonData.CreateDictionary();
        __result["res"] = (SysJsonData)((long)__data.res);
        __result["msg"] = (SysJsonData)__data.msg;
        __result["stat"] = (SysJsonData)((long)__data.stat);
        // log and stampId must be non-null for these loops. An empty array adds nothing, so its
        // key is never indexed.
        foreach (var __element in __data.log) {
            __result["log"].Add(SimJsonGuildLogDataSerializer.SerializeJsonData(__element));
        }
        __result["lastLogId"] = (SysJsonData)__data.lastLogId;
        __result["interval"] = (SysJsonData)((long)__data.interval);
        foreach (var __element in __data.stampId) {
            __result["stampId"].Add((SysJsonData)((long)__element));
        }
        return __result;
    }
}
}
