/*
 * Converts SimJsonOrbSlotInfoBaseData to and from JSON through the keys orbSlotRarity and
 * orbSlotMaxRarity. DeserializeJsonReader fills a new object from a SysJsonReader's token stream.
 * SerializeJsonData writes both values into a SysJsonData dictionary, and Serialize renders that
 * dictionary as text.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonOrbSlotInfoBaseDataSerializer
    {
        public static string Serialize(SimJsonOrbSlotInfoBaseData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        static Dictionary<string, int> fieldIndexMap;
        public static SimJsonOrbSlotInfoBaseData DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonOrbSlotInfoBaseData SimJsonOrbSlotInfoBaseData__result = new SimJsonOrbSlotInfoBaseData();
            // Tokens are read key first, then value: {"orbSlotRarity":2,"orbSlotMaxRarity":5}
            // yields 2 and 5, and the loop returns at ObjectEnd or Eof. Nothing here checks that
            // orbSlotRarity stays at or below orbSlotMaxRarity; both are copied as given.
            while (true) {
                SysJsonToken   token = __reader.GetToken();

                switch (token.type) {
                case SysJsonToken.Type.ObjectBegin:
                    continue;
                case SysJsonToken.Type.ObjectEnd:
                    return SimJsonOrbSlotInfoBaseData__result;
                case SysJsonToken.Type.Eof:
                    return SimJsonOrbSlotInfoBaseData__result;
                default:
                    switch (token.GetString()) {
                    case "orbSlotRarity":
                        // This is a plain long-to-int cast, so out-of-range values wrap instead of
                        // throwing.
                        SimJsonOrbSlotInfoBaseData__result.orbSlotRarity = (int)__reader.GetToken().GetLong();
                        break;

                    case "orbSlotMaxRarity":
                        SimJsonOrbSlotInfoBaseData__result.orbSlotMaxRarity = (int)__reader.GetToken().GetLong();
                        break;

                    default:
                        // Unknown keys are handed with the reader to
                        // SysJsonUtil.CheckOptionParams.
                        SysJsonUtil.CheckOptionParams("SimJsonOrbSlotInfoBaseData", token.GetString(), __reader);
                        break;
                    } /* end switch */
                    break;
                } /* end switch */
            } /* end while */
        }

        public static SysJsonData SerializeJsonData(SimJsonOrbSlotInfoBaseData __data)
        {
            SysJsonData SimJsonOrbSlotInfoBaseData__json = SysJsonData.CreateDictionary();
            SimJsonOrbSlotInfoBaseData__json["orbSlotRarity"] = (SysJsonData)(long) __data.orbSlotRarity;
            SimJsonOrbSlotInfoBaseData__json["orbSlotMaxRarity"] = (SysJsonData)(long) __data.orbSlotMaxRarity;
            return SimJsonOrbSlotInfoBaseData__json;
        }
    }
}
#pragma warning restore
