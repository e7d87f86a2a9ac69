/*
 * Converts SimJsonOrbSlotGrow to and from JSON. DeserializeJsonReader pulls key/value tokens from
 * a SysJsonReader into a new object. It reads isSuccess as a boolean and the other numbers as
 * longs narrowed to int. SerializeJsonData writes all six fields under the same keys into a
 * SysJsonData dictionary, and Serialize renders it as text.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonOrbSlotGrowSerializer
    {
        public static string Serialize(SimJsonOrbSlotGrow __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        static Dictionary<string, int> fieldIndexMap;
        public static SimJsonOrbSlotGrow DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonOrbSlotGrow SimJsonOrbSlotGrow__result = new SimJsonOrbSlotGrow();
            // Each pass takes one token; on a key, it takes the next token straight away as that
            // key's value, so keys and values must alternate. Absent keys keep their defaults: for
            // {"res":0,"isSuccess":true}, retryRate and rainbowNum stay 0 and msg stays empty.
            while (true) {
                SysJsonToken   token = __reader.GetToken();

                switch (token.type) {
                case SysJsonToken.Type.ObjectBegin:
                    continue;
                case SysJsonToken.Type.ObjectEnd:
                    return SimJsonOrbSlotGrow__result;
                // Eof ends reading just as ObjectEnd does, returning whatever fields were set
                // before it.
                case SysJsonToken.Type.Eof:
                    return SimJsonOrbSlotGrow__result;
                default:
                    switch (token.GetString()) {
                    case "res":
                        SimJsonOrbSlotGrow__result.res = (int)__reader.GetToken().GetLong();
                        break;

                    case "msg":
                        SimJsonOrbSlotGrow__result.msg = __reader.GetToken().GetString();
                        break;

                    case "stat":
                        SimJsonOrbSlotGrow__result.stat = (int)__reader.GetToken().GetLong();
                        break;

                    case "retryRate":
                        // retryRate is narrowed from long with a plain cast, so values beyond int
                        // range wrap.
                        SimJsonOrbSlotGrow__result.retryRate = (int)__reader.GetToken().GetLong();
                        break;

                    case "isSuccess":
                        // isSuccess is the one field here read through GetBool rather than
                        // GetLong.
                        SimJsonOrbSlotGrow__result.isSuccess = __reader.GetToken().GetBool();
                        break;

                    case "rainbowNum":
                        SimJsonOrbSlotGrow__result.rainbowNum = (int)__reader.GetToken().GetLong();
                        break;

                    default:
                        // Unknown keys go to SysJsonUtil.CheckOptionParams along with the reader,
                        // and their value is left to that call.
                        SysJsonUtil.CheckOptionParams("SimJsonOrbSlotGrow", token.GetString(), __reader);
                        break;
                    } /* end switch */
                    break;
                } /* end switch */
            } /* end while */
        }

        public static SysJsonData SerializeJsonData(SimJsonOrbSlotGrow __data)
        {
            SysJsonData SimJsonOrbSlotGrow__json = SysJsonData.CreateDictionary();
            SimJsonOrbSlotGrow__json["res"] = (SysJsonData)(long) __data.res;
            SimJsonOrbSlotGrow__json["msg"] = (SysJsonData)__data.msg;
            SimJsonOrbSlotGrow__json["stat"] = (SysJsonData)(long) __data.stat;
            SimJsonOrbSlotGrow__json["retryRate"] = (SysJsonData)(long) __data.retryRate;
            // isSuccess converts straight from bool, while the int fields go through long first.
            SimJsonOrbSlotGrow__json["isSuccess"] = (SysJsonData)__data.isSuccess;
            SimJsonOrbSlotGrow__json["rainbowNum"] = (SysJsonData)(long) __data.rainbowNum;
            return SimJsonOrbSlotGrow__json;
        }
    }
}
#pragma warning restore
