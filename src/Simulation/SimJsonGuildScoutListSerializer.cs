/*
 * Converts SimJsonGuildScoutList to and from the DRAROTEC JSON types. DeserializeJsonReader walks
 * the token stream from a SysJsonReader, treats each token as a key and pulls the following token
 * or tokens as its value, filling a fresh object. SerializeJsonData builds a dictionary node with
 * the same keys, and Serialize renders that node as text. Each element of both guild arrays goes
 * through SimJsonGuildDataSerializer in both directions.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonGuildScoutListSerializer
    {
        /// <summary>
        /// Renders the node built by SerializeJsonData, so the text always carries the same keys as
        /// that node.
        /// </summary>
        public static string Serialize(SimJsonGuildScoutList __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /// <summary>
        /// Starts from a default object, so a key missing from the input keeps its default: zero,
        /// an empty msg, or an empty array. A key that appears twice keeps its later value.
        /// </summary>
        public static SimJsonGuildScoutList DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonGuildScoutList __result = new SimJsonGuildScoutList();

            while (true)
            {
                SysJsonToken t = __reader.GetToken();
                // The opening brace is skipped rather than required, so the loop also works if the
                // reader is already past it.
                if (t.type == SysJsonToken.Type.ObjectBegin) continue;
                if (t.type == SysJsonToken.Type.ObjectEnd) break;
                if (t.type == SysJsonToken.Type.End) break;

                // Any other token is taken as a key, and the matching case reads that key's value
                // with the next GetToken call.
                switch (t.GetString())
                {
                    case "res":
                        // Read as a long and narrowed to int by the cast.
                        __result.res = (int)__reader.GetToken().GetLong();
                        break;

                    case "msg":
                        __result.msg = __reader.GetToken().GetString();
                        break;

                    case "stat":
                        __result.stat = (int)__reader.GetToken().GetLong();
                        break;

                    case "scoutGuildData":
                        {
                            List<SimJsonGuildData> __list = new List<SimJsonGuildData>();
                            // Reads elements until ArrayEnd or End, so an input of [] gives an
                            // empty array rather than null.
                            while (true)
                            {
                                SysJsonToken elementToken = __reader.GetToken();
                                if (elementToken.type == SysJsonToken.Type.ArrayBegin) continue;
                                if (elementToken.type == SysJsonToken.Type.ArrayEnd) break;
                                if (elementToken.type == SysJsonToken.Type.End) break;
                                // The token read above is consumed here, so the element reader
                                // starts right after it.
                                __list.Add(SimJsonGuildDataSerializer.DeserializeJsonReader(__reader));
                            }
                            __result.scoutGuildData = __list.ToArray();
                            break;
                        }

                    case "joinRequestGuildData":
                        {
                            List<SimJsonGuildData> __list = new List<SimJsonGuildData>();
                            while (true)
                            {
                                SysJsonToken elementToken = __reader.GetToken();
                                if (elementToken.type == SysJsonToken.Type.ArrayBegin) continue;
                                if (elementToken.type == SysJsonToken.Type.ArrayEnd) break;
                                if (elementToken.type == SysJsonToken.Type.End) break;
                                __list.Add(SimJsonGuildDataSerializer.DeserializeJsonReader(__reader));
                            }
                            __result.joinRequestGuildData = __list.ToArray();
                            break;
                        }

                    default:
                        // Unknown keys go to SysJsonUtil.CheckOptionParams together with this
                        // type's name and the reader.
                        SysJsonUtil.CheckOptionParams("SimJsonGuildScoutList", t.GetString(), __reader);
                        break;
                }
            }

            return __result;
        }

        public static SysJsonData SerializeJsonData(SimJsonGuildScoutList __data)
        {
            SysJsonData __dst = SysJsonData.CreateDictionary();

            __dst["res"] = __data.res;
            __dst["msg"] = __data.msg;
            __dst["stat"] = __data.stat;
            // Elements are added in array order. A null array here would make foreach throw, so
            // both arrays must stay non-null.
            foreach (SimJsonGuildData __value in __data.scoutGuildData)
            {
                __dst["scoutGuildData"].Add(SimJsonGuildDataSerializer.Serialize(__value));
            }
            foreach (SimJsonGuildData __value in __data.joinRequestGuildData)
            {
                __dst["joinRequestGuildData"].Add(SimJsonGuildDataSerializer.Serialize(__value));
            }

            return __dst;
        }
    }
}
