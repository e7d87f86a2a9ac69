/*
 * Converts SimJsonGuildSearch to and from the DRAROTEC JSON types. DeserializeJsonReader reads key
 * tokens from a SysJsonReader until the object or input ends, filling scalars directly and
 * guildData through SimJsonGuildDataSerializer. SerializeJsonData writes the matching dictionary
 * node, and Serialize renders it as text.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonGuildSearchSerializer
    {
        public static string Serialize(SimJsonGuildSearch __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /// <summary>
        /// Missing keys keep the defaults set by the constructor: 0, an empty msg and an empty
        /// array. A repeated key keeps its later value.
        /// </summary>
        public static SimJsonGuildSearch DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonGuildSearch __result = new SimJsonGuildSearch();

            while (true)
            {
                SysJsonToken t = __reader.GetToken();
                // The opening brace is skipped, so the loop also copes with a reader that is
                // already past it.
                if (t.type == SysJsonToken.Type.ObjectBegin) continue;
                if (t.type == SysJsonToken.Type.ObjectEnd) break;
                if (t.type == SysJsonToken.Type.End) break;

                switch (t.GetString())
                {
                    case "res":
                        // The long value is narrowed to int by the cast.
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
                            // Reads elements until ArrayEnd or End. An input of [] yields an empty
                            // array.
                            while (true)
                            {
                                SysJsonToken elementToken = __reader.GetToken();
                                if (elementToken.type == SysJsonToken.Type.ArrayBegin) continue;
                                if (elementToken.type == SysJsonToken.Type.ArrayEnd) break;
                                if (elementToken.type == SysJsonToken.Type.End) break;
                                // Consumes the token read above, then lets the element reader
                                // parse the rest of that element.
                                __list.Add(SimJsonGuildDataSerializer.DeserializeJsonReader(__reader));
                            }
                            __result.guildData = __list.ToArray();
                            break;
                        }

                    default:
                        // Unknown keys are passed to SysJsonUtil.CheckOptionParams with this
                        // type's name and the reader.
                        SysJsonUtil.CheckOptionParams("SimJsonGuildSearch", t.GetString(), __reader);
                        break;
                }
            }

            return __result;
        }

        public static SysJsonData SerializeJsonData(SimJsonGuildSearch __data)
        {
            SysJsonData __dst = SysJsonData.CreateDictionary();

            __dst["res"] = __data.res;
            __dst["msg"] = __data.msg;
            __dst["stat"] = __data.stat;
            // Elements are added in array order. guildData must not be null, or foreach throws.
            foreach (SimJsonGuildData __value in __data.guildData)
            {
                __dst["guildData"].Add(SimJsonGuildDataSerializer.Serialize(__value));
            }

            return __dst;
        }
    }
}
