/*
 * Models the guild information response and converts it to and from JSON. DeserializeJsonReader
 * reads tokens in a loop and stores each known key in its field. It passes the nested guild,
 * shrine and gvgClose objects to their own serializers on the same reader. SerializeJsonData
 * writes the same seven keys into a dictionary, and Serialize renders that dictionary as text.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation {
    // ギルド情報
    public class SimJsonGuildInfo {
        public int res;
        public string msg = string.Empty;
        public int stat;
        /// <summary>
        /// Nested parts start as empty instances, so a response that lacks these keys still leaves
        /// non-null objects for callers and for SerializeJsonData.
        /// </summary>
        public Simulation.SimJsonGuildData guild = new Simulation.SimJsonGuildData();
        public Simulation.SimJsonGuildShrineData shrine = new Simulation.SimJsonGuildShrineData();
        // GvG状態
        public int gvgStatus;
        public Simulation.SimJsonGvGCloseData gvgClose = new Simulation.SimJsonGvGCloseData();
    }

    public class SimJsonGuildInfoSerializer {
        public static string Serialize(SimJsonGuildInfo __data)
        {
                    return SerializeJsonData(__data).ToString(true, true);
        }

        public static SimJsonGuildInfo DeserializeJsonReader(SysJsonReader __reader)
        {
            var __result = new SimJsonGuildInfo();
            for(;;) {
                SysJsonToken __token = __reader.GetToken();
                // Skipping the opening brace lets the same loop work both at the start of the text
                // and just after a key that names this object.
                if (__token.type == SysJsonToken.Type.ObjectBegin) {
                    continue;
                }
                // This object's closing brace ends the loop, which hands control back to an outer
                // serializer that called this one for a nested value.
                if (__token.type == SysJsonToken.Type.ObjectEnd) {
                    break;
                }
                // End of input also stops the loop, so truncated text returns an object whose
                // unread fields keep their defaults.
                if (__token.type == SysJsonToken.Type.End) {
                    break;
                }
                var __key = __token.GetString();
                switch (__key) {
                    case "res":
                        // The number is read as a long and narrowed with an unchecked cast, so a
                        // value outside int range wraps: 4294967297 becomes 1.
                        __result.res = (int)__reader.GetToken().GetLong();
                        break;
                    case "msg":
                        __result.msg = __reader.GetToken().GetString();
                        break;
                    case "stat":
                        __result.stat = (int)__reader.GetToken().GetLong();
                        break;
                    case "guild":
                        __result.guild = Simulation.SimJsonGuildDataSerializer.DeserializeJsonReader(__reader);
                        break;
                    case "shrine":
                        __result.shrine = Simulation.SimJsonGuildShrineDataSerializer.DeserializeJsonReader(__reader);
                        break;
                    case "gvgStatus":
                        __result.gvgStatus = (int)__reader.GetToken().GetLong();
                        break;
                    case "gvgClose":
                        __result.gvgClose = Simulation.SimJsonGvGCloseDataSerializer.DeserializeJsonReader(__reader);
                        break;
                    default:
                        // Keys not listed above go to CheckOptionParams together with this type's
                        // name and the shared reader.
                        SysJsonUtil.CheckOptionParams("SimJsonGuildInfo", __token.GetString(), __reader);
                        break;
                }
            }

            return __result;

        }

        public static SysJsonData SerializeJsonData(SimJsonGuildInfo __data)
        {
            var __result = SysJsonData.CreateDictionary();
            // Ints are widened to long, to match the GetLong reads above, so any int value
            // survives a round trip.
            __result["res"] = (SysJsonData)(long)__data.res;
            __result["msg"] = (SysJsonData)__data.msg;
            __result["stat"] = (SysJsonData)(long)__data.stat;
            __result["guild"] = Simulation.SimJsonGuildDataSerializer.SerializeJsonData(__data.guild);
            __result["shrine"] = Simulation.SimJsonGuildShrineDataSerializer.SerializeJsonData(__data.shrine);
            __result["gvgStatus"] = (SysJsonData)(long)__data.gvgStatus;
            __result["gvgClose"] = Simulation.SimJsonGvGCloseDataSerializer.SerializeJsonData(__data.gvgClose);
            return __result;
        }
    }
}
