/*
 * Converts SimJsonPremiumPackParamBaseData to and from the DRAROTEC JSON types. The reader fills
 * category and param from their keys and passes any other key to CheckOptionParams. The writer
 * stores both values as long in a new dictionary node.
 */
using Simulation;
using System;
using System.Text;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonPremiumPackParamBaseDataSerializer
    {
        public static string Serialize(SimJsonPremiumPackParamBaseData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /// <summary>
        /// Reads key and value tokens in pairs until the object ends or an Unknown token appears. A
        /// missing key leaves its field at 0, and the cast truncates any number outside the int
        /// range.
        /// </summary>
        public static SimJsonPremiumPackParamBaseData DeserializeJsonReader(SysJsonReader __reader)
        {
            var __result = new SimJsonPremiumPackParamBaseData();
            for(; ; ) {
                var __key = __reader.GetToken();
                if(__key.type == SysJsonToken.Type.ObjectBegin) { continue; }
                if(__key.type == SysJsonToken.Type.ObjectEnd) { break; }
                if(__key.type == SysJsonToken.Type.Unknown) { break; }
                switch(__key.GetString()) {
                case "category":
                    __result.category = (int)__reader.GetToken().GetLong();
                    break;
                case "param":
                    __result.param = (int)__reader.GetToken().GetLong();
                    break;
                default:
                    SysJsonUtil.CheckOptionParams("SimJsonPremiumPackParamBaseData", __key.GetString(), __reader);
                    break;
                }
            }
            return __result;
        }

        public static SysJsonData SerializeJsonData(SimJsonPremiumPackParamBaseData __data)
        {
            SysJsonData ____json = SysJsonData.CreateDictionary();
            ____json["category"] = (long)__data.category;
            ____json["param"] = (long)__data.param;
            return ____json;
        }
    }
}
