/*
 * Holds the result of sending a guild join request: result code, message, status and a join flag.
 * It converts this result to and from JSON. Deserialization loops over key tokens until the object
 * closes or input ends, and passes unrecognised keys to SysJsonUtil.CheckOptionParams.
 * Serialization writes the same four keys.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation {
    // ギルド加入申請
    public class SimJsonGuildJoinRequest {
        public int res;
        public string msg = string.Empty;
        public int stat;
        /// <summary>
        /// The join flag stays false unless the response carries a join key.
        /// </summary>
        public bool join;
    }

    public class SimJsonGuildJoinRequestSerializer {
        public static string Serialize(SimJsonGuildJoinRequest __data)
        {
                    return SerializeJsonData(__data).ToString(true, true);
        }

        public static SimJsonGuildJoinRequest DeserializeJsonReader(SysJsonReader __reader)
        {
            var __result = new SimJsonGuildJoinRequest();
            for(;;) {
                SysJsonToken __token = __reader.GetToken();
                // The opening brace is skipped so that parsing can start at the brace or just
                // inside it.
                if (__token.type == SysJsonToken.Type.ObjectBegin) {
                    continue;
                }
                if (__token.type == SysJsonToken.Type.ObjectEnd) {
                    break;
                }
                // Truncated input stops the loop, and fields that were not read keep their
                // defaults.
                if (__token.type == SysJsonToken.Type.End) {
                    break;
                }
                var __key = __token.GetString();
                switch (__key) {
                    case "res":
                        // The value is read as a long and narrowed without a check, so values
                        // beyond int range wrap.
                        __result.res = (int)__reader.GetToken().GetLong();
                        break;
                    case "msg":
                        __result.msg = __reader.GetToken().GetString();
                        break;
                    case "stat":
                        __result.stat = (int)__reader.GetToken().GetLong();
                        break;
                    case "join":
                        // The join value is read as a boolean token, unlike the numeric fields.
                        __result.join = __reader.GetToken().GetBool();
                        break;
                    default:
                        // Keys other than the four above go to CheckOptionParams together with the
                        // type name and the reader.
                        SysJsonUtil.CheckOptionParams("SimJsonGuildJoinRequest", __token.GetString(), __reader);
                        break;
                }
            }

            return __result;

        }

        public static SysJsonData SerializeJsonData(SimJsonGuildJoinRequest __data)
        {
            var __result = SysJsonData.CreateDictionary();
            __result["res"] = (SysJsonData)(long)__data.res;
            __result["msg"] = (SysJsonData)__data.msg;
            __result["stat"] = (SysJsonData)(long)__data.stat;
            // The join flag is written directly as a boolean, while the integer fields are widened
            // to long.
            __result["join"] = (SysJsonData)__data.join;
            return __result;
        }
    }
}
