/*
 * Converts SimJsonGuildSearchName to and from the DRAROTEC JSON types. DeserializeJsonReader
 * matches key tokens from a SysJsonReader, reading scalars with one more GetToken call and
 * guildData elements through SimJsonGuildDataSerializer. SerializeJsonData writes the same keys
 * into a dictionary node, and Serialize renders that node as text.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonGuildSearchNameSerializer
    {
        public static string Serialize(SimJsonGuildSearchName __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /// <summary>
        /// Keys absent from the input keep the object's defaults: 0, an empty msg and an empty
        /// array. A duplicate key keeps its last value.
        /// </summary>
        public static SimJsonGuildSearchName DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonGuildSearchName __result = new SimJsonGuildSearchName();

            while (true)
            {
                SysJsonToken t = __reader.GetToken();
                // Skipping rather than requiring the opening brace lets parsing start either
                // before it or just after it.
                if (t.type == SysJsonToken.Type.ObjectBegin) continue;
                if (t.type == SysJsonToken.Type.ObjectEnd) break;
                if (t.type == SysJsonToken.Type.End) break;

                switch (t.GetString())
                {
                    case "res":
                        // Narrowed from long to int by the cast.
                        __result.res = (int)__reader.GetToken().GetLong();
                        break;

                    case "msg":
                        __result.msg = __reader.GetToken().GetString();
                        break;

                    case "stat":
                        __result.stat = (int)__reader.GetToken().GetLong();
                        break;

                    case "guildData":
                        {
                            List<SimJsonGuildData> __list = new List<SimJsonGuildData>();
                            // Ends at ArrayEnd or End. An empty JSON array gives a zero-length
                            // guildData, never null.
                            while (true)
                            {
                                SysJsonToken elementToken = __reader.GetToken();
                                if (elementToken.type == SysJsonToken.Type.ArrayBegin) continue;
                                if (elementToken.type == SysJsonToken.Type.ArrayEnd) break;
                                if (elementToken.type == SysJsonToken.Type.End) break;
                                // The token read above is consumed first, and the element reader
                                // continues from the next one.
                                __list.Add(SimJsonGuildDataSerializer.DeserializeJsonReader(__reader));
                            }
                            __result.guildData = __list.ToArray();
                            break;
                        }

                    default:
                        // Keys outside the known set go to SysJsonUtil.CheckOptionParams with this
                        // type's name.
                        SysJsonUtil.CheckOptionParams("SimJsonGuildSearchName", t.GetString(), __reader);
                        break;
                }
            }

            return __result;
        }

        public static SysJsonData SerializeJsonData(SimJsonGuildSearchName __data)
        {
            SysJsonData __dst = SysJsonData.CreateDictionary();

            __dst["res"] = __data.res;
            __dst["msg"] = __data.msg;
            __dst["stat"] = __data.stat;
            // Guilds are added in order. guildData has to be non-null, or foreach throws.
            foreach (SimJsonGuildData __value in __data.guildData)
            {
                __dst["guildData"].Add(SimJsonGuildDataSerializer.Serialize(__value));
            }

            return __dst;
        }
    }
}
