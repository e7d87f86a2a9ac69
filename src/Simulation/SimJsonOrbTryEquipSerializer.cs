/*
 * Converts SimJsonOrbTryEquip to and from JSON. DeserializeJsonReader reads res, msg, stat and
 * remove as plain values and hands the gearData value to SimJsonGearDataSerializer on the same
 * reader. SerializeJsonData writes all five keys into a SysJsonData dictionary, filling gearData
 * from SimJsonGearDataSerializer.Serialize, and Serialize renders the dictionary as text.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonOrbTryEquipSerializer
    {
        public static string Serialize(SimJsonOrbTryEquip __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        static Dictionary<string, int> fieldIndexMap;
        public static SimJsonOrbTryEquip DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonOrbTryEquip SimJsonOrbTryEquip__result = new SimJsonOrbTryEquip();
            // Tokens are read key first, then value. For {"res":0,"remove":1}, remove becomes 1,
            // and gearData stays the instance made by the field initializer.
            while (true) {
                SysJsonToken   token = __reader.GetToken();

                switch (token.type) {
                case SysJsonToken.Type.ObjectBegin:
                    continue;
                case SysJsonToken.Type.ObjectEnd:
                    return SimJsonOrbTryEquip__result;
                case SysJsonToken.Type.Eof:
                    return SimJsonOrbTryEquip__result;
                default:
                    switch (token.GetString()) {
                    case "res":
                        SimJsonOrbTryEquip__result.res = (int)__reader.GetToken().GetLong();
                        break;

                    case "msg":
                        SimJsonOrbTryEquip__result.msg = __reader.GetToken().GetString();
                        break;

                    case "stat":
                        SimJsonOrbTryEquip__result.stat = (int)__reader.GetToken().GetLong();
                        break;

                    case "gearData":
                        // The nested call reads from the same SysJsonReader, so the outer loop
                        // resumes with whatever token follows what that call consumed. The
                        // returned object replaces the initializer's instance.
                        SimJsonOrbTryEquip__result.gearData = SimJsonGearDataSerializer.DeserializeJsonReader(__reader);   //SimJsonOrbTryEquip::gearData
                        break;

                    case "remove":
                        SimJsonOrbTryEquip__result.remove = (int)__reader.GetToken().GetLong();
                        break;

                    default:
                        // Unknown keys go with the reader to SysJsonUtil.CheckOptionParams.
                        SysJsonUtil.CheckOptionParams("SimJsonOrbTryEquip", token.GetString(), __reader);
                        break;
                    } /* end switch */
                    break;
                } /* end switch */
            } /* end while */
        }

        public static SysJsonData SerializeJsonData(SimJsonOrbTryEquip __data)
        {
            SysJsonData SimJsonOrbTryEquip__json = SysJsonData.CreateDictionary();
            SimJsonOrbTryEquip__json["res"] = (SysJsonData)(long) __data.res;
            SimJsonOrbTryEquip__json["msg"] = (SysJsonData)__data.msg;
            SimJsonOrbTryEquip__json["stat"] = (SysJsonData)(long) __data.stat;
            // gearData is filled from SimJsonGearDataSerializer.Serialize's result converted to
            // SysJsonData, rather than from a widened scalar like the other keys.
            SimJsonOrbTryEquip__json["gearData"] = (SysJsonData)SimJsonGearDataSerializer.Serialize(__data.gearData);   //SimJsonOrbTryEquip::gearData
            SimJsonOrbTryEquip__json["remove"] = (SysJsonData)(long) __data.remove;
            return SimJsonOrbTryEquip__json;
        }
    }
}
#pragma warning restore
