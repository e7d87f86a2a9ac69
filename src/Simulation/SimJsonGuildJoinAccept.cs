/*
 * Holds the result of accepting a guild join request (result code, message, status) and converts
 * it to and from JSON. Deserialization reads key tokens until the object closes or input ends, and
 * hands unknown keys to SysJsonUtil.CheckOptionParams. Serialization writes the same three keys.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation {
    // ギルド加入申請受諾
    public class SimJsonGuildJoinAccept {
        public int res;
        public string msg = string.Empty;
        public int stat;
    }

    public class SimJsonGuildJoinAcceptSerializer {
        public static string Serialize(SimJsonGuildJoinAccept __data)
        {
                    return SerializeJsonData(__data).ToString(true, true);
        }

        public static SimJsonGuildJoinAccept DeserializeJsonReader(SysJsonReader __reader)
        {
            var __result = new SimJsonGuildJoinAccept();
            for(;;) {
                SysJsonToken __token = __reader.GetToken();
                // The opening brace is skipped, so parsing can begin either at the brace or just
                // inside it.
                if (__token.type == SysJsonToken.Type.ObjectBegin) {
                    continue;
                }
                if (__token.type == SysJsonToken.Type.ObjectEnd) {
                    break;
                }
                // If input ends before the closing brace, the fields read so far are kept and the
                // rest stay at their defaults.
                if (__token.type == SysJsonToken.Type.End) {
                    break;
                }
                var __key = __token.GetString();
                switch (__key) {
                    case "res":
                        // The value is read as a long and cast to int without a range check, so
                        // out-of-range values wrap.
                        __result.res = (int)__reader.GetToken().GetLong();
                        break;
                    case "msg":
                        __result.msg = __reader.GetToken().GetString();
                        break;
                    case "stat":
                        __result.stat = (int)__reader.GetToken().GetLong();
                        break;
                    default:
                        // Unknown keys are passed on with this type's name and the reader, so the
                        // same reader continues after them.
                        SysJsonUtil.CheckOptionParams("SimJsonGuildJoinAccept", __token.GetString(), __reader);
                        break;
                }
            }

            return __result;

        }

        public static SysJsonData SerializeJsonData(SimJsonGuildJoinAccept __data)
        {
            var __result = SysJsonData.CreateDictionary();
            // res and stat are widened to long, matching how DeserializeJsonReader reads them
            // back.
            __result["res"] = (SysJsonData)(long)__data.res;
            __result["msg"] = (SysJsonData)__data.msg;
            __result["stat"] = (SysJsonData)(long)__data.stat;
            return __result;
        }
    }
}
