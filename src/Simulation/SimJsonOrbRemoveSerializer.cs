/*
 * Converts SimJsonOrbRemove to and from JSON. DeserializeJsonReader fills a new object from the
 * key/value tokens of a SysJsonReader. SerializeJsonData writes the same keys (res, msg and stat)
 * into a SysJsonData dictionary, and Serialize renders that dictionary as text.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonOrbRemoveSerializer
    {
        public static string Serialize(SimJsonOrbRemove __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        static Dictionary<string, int> fieldIndexMap;
        public static SimJsonOrbRemove DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonOrbRemove SimJsonOrbRemove__result = new SimJsonOrbRemove();
            // Each pass reads one token. ObjectBegin is skipped, and ObjectEnd or Eof returns the
            // object as filled so far. Any other token is treated as a key whose value is the very
            // next token. Keys that never appear keep their defaults, and a repeated key
            // overwrites the earlier value.
            while (true) {
                SysJsonToken   token = __reader.GetToken();

                switch (token.type) {
                case SysJsonToken.Type.ObjectBegin:
                    continue;
                case SysJsonToken.Type.ObjectEnd:
                    return SimJsonOrbRemove__result;
                case SysJsonToken.Type.Eof:
                    return SimJsonOrbRemove__result;
                default:
                    switch (token.GetString()) {
                    case "res":
                        // The long is narrowed with a plain cast, which wraps in the default
                        // unchecked context: 4294967299 becomes 3.
                        SimJsonOrbRemove__result.res = (int)__reader.GetToken().GetLong();
                        break;

                    case "msg":
                        SimJsonOrbRemove__result.msg = __reader.GetToken().GetString();
                        break;

                    case "stat":
                        SimJsonOrbRemove__result.stat = (int)__reader.GetToken().GetLong();
                        break;

                    default:
                        // Unknown keys go to SysJsonUtil.CheckOptionParams with the type name and
                        // the reader. What happens to their value is up to that call.
                        SysJsonUtil.CheckOptionParams("SimJsonOrbRemove", token.GetString(), __reader);
                        break;
                    } /* end switch */
                    break;
                } /* end switch */
            } /* end while */
        }

        public static SysJsonData SerializeJsonData(SimJsonOrbRemove __data)
        {
            SysJsonData SimJsonOrbRemove__json = SysJsonData.CreateDictionary();
            SimJsonOrbRemove__json["res"] = (SysJsonData)(long) __data.res;
            SimJsonOrbRemove__json["msg"] = (SysJsonData)__data.msg;
            SimJsonOrbRemove__json["stat"] = (SysJsonData)(long) __data.stat;
            return SimJsonOrbRemove__json;
        }
    }
}
#pragma warning restore
