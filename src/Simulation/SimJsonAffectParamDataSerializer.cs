/*
 * Converts SimJsonAffectParamData records to and from JSON with the DRAROTEC SysJson types.
 * SerializeJsonData builds a SysJsonData dictionary with one entry per field, and Serialize turns
 * that tree into a string. DeserializeJsonReader walks a SysJsonReader token by token and fills a
 * fresh record. The key names are the same on both sides, so a record written here can be read
 * back here.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonAffectParamDataSerializer
    {
        /** 文字列からハッシュテーブルへの変換 */
        private static Dictionary<string, int> JSONKEY_HASHTABLE;

        /** 文字列化 */
        public static string Serialize(SimJsonAffectParamData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /** JSON デシリアライズ */
        public static SimJsonAffectParamData DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonAffectParamData ret = new SimJsonAffectParamData();

            // Each pass reads a key token and then its value token. Keys absent from the input
            // keep the field defaults, and a repeated key overwrites the earlier value. Reaching
            // End before ObjectEnd returns whatever was read so far.
            for (;;) {
                SysJsonToken __token = __reader.GetToken();
                if (__token.type == SysJsonToken.Type.ObjectBegin) { continue; }
                if (__token.type == SysJsonToken.Type.ObjectEnd) { break; }
                if (__token.type == SysJsonToken.Type.End) { break; }
                switch (__token.GetString()) {
                case "affectId":
                    ret.affectId = (int)__reader.GetToken().GetLong();
                    break;
                case "affectRate":
                    ret.affectRate = (int)__reader.GetToken().GetLong();
                    break;
                case "affectTime":
                    // The double is narrowed to float, so 0.1 comes back as about 0.100000001.
                    ret.affectTime = (float)__reader.GetToken().GetDouble();
                    break;
                case "affectValue":
                    ret.affectValue = __reader.GetToken().GetLong();
                    break;
                case "affectOption":
                    ret.affectOption = __reader.GetToken().GetLong();
                    break;
                case "weaponType":
                    ret.weaponType = (int)__reader.GetToken().GetLong();
                    break;
                case "damageParam":
                    ret.damageParam = __reader.GetToken().GetLong();
                    break;
                default:
                    SysJsonUtil.CheckOptionParams("SimJsonAffectParamData", __token.GetString(), __reader);
                    break;
                }
            }

            return ret;
        }

        /** SysJsonData への変換 */
        public static SysJsonData SerializeJsonData(SimJsonAffectParamData __data)
        {
            SysJsonData json = SysJsonData.CreateDictionary();

            // The int fields are widened to long and affectTime to double. affectValue,
            // affectOption and damageParam are stored without a cast, matching their uncast
            // GetLong reads.
            json["affectId"] = (SysJsonData)((long)__data.affectId);
            json["affectRate"] = (SysJsonData)((long)__data.affectRate);
            json["affectTime"] = (SysJsonData)((double)__data.affectTime);
            json["affectValue"] = (SysJsonData)__data.affectValue;
            json["affectOption"] = (SysJsonData)__data.affectOption;
            json["weaponType"] = (SysJsonData)((long)__data.weaponType);
            json["damageParam"] = (SysJsonData)__data.damageParam;

            return json;
        }
    }
}
