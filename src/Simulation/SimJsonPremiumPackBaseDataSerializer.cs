/*
 * Converts SimJsonPremiumPackBaseData to and from the DRAROTEC JSON types. Reading walks key and
 * value token pairs until the object ends, with an inner loop that collects the service_category
 * array into a list. Writing fills a dictionary node, widening ints to long and appending each
 * array element in order. Keys the reader does not match go to CheckOptionParams.
 */
using Simulation;
using System;
using System.Collections.Generic;
using System.Text;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonPremiumPackBaseDataSerializer
    {
        public static string Serialize(SimJsonPremiumPackBaseData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /// <summary>
        /// Starts from a fresh record, so any key missing from the input keeps the field's default:
        /// 0, an empty string, an empty array or false.
        /// </summary>
        public static SimJsonPremiumPackBaseData DeserializeJsonReader(SysJsonReader __reader)
        {
            var __result = new SimJsonPremiumPackBaseData();
            for(; ; ) {
                var __key = __reader.GetToken();
                if(__key.type == SysJsonToken.Type.ObjectBegin) { continue; }
                if(__key.type == SysJsonToken.Type.ObjectEnd) { break; }
                if(__key.type == SysJsonToken.Type.Unknown) { break; }
                switch(__key.GetString()) {
                case "id":
                    __result.id = (int)__reader.GetToken().GetLong();
                    break;
                case "group_id":
                    __result.group_id = (int)__reader.GetToken().GetLong();
                    break;
                case "name":
                    __result.name = __reader.GetToken().GetString();
                    break;
                case "description":
                    __result.description = __reader.GetToken().GetString();
                    break;
                case "effective_days":
                    __result.effective_days = (int)__reader.GetToken().GetLong();
                    break;
                case "bonus_days_before":
                    __result.bonus_days_before = (int)__reader.GetToken().GetLong();
                    break;
                case "bonus_days_after":
                    __result.bonus_days_after = (int)__reader.GetToken().GetLong();
                    break;
                case "service_category":
                    // The inner loop skips the array's opening token and reads each following
                    // token as a number until the closing one. An empty array gives a zero-length
                    // int[], and a repeated key replaces the whole array rather than adding to it.
                    var service_category_list = new List<int>();
                    for(; ; ) {
                        var __array_token = __reader.GetToken();
                        if(__array_token.type == SysJsonToken.Type.ArrayBegin) { continue; }
                        if(__array_token.type == SysJsonToken.Type.ArrayEnd) { break; }
                        if(__array_token.type == SysJsonToken.Type.Unknown) { break; }
                        // Each element is cast from long to int, so out-of-range values lose their
                        // high bits just as the scalar fields do.
                        service_category_list.Add((int)__array_token.GetLong());
                    }
                    __result.service_category = service_category_list.ToArray();
                    break;
                case "isBonus":
                    __result.isBonus = __reader.GetToken().GetBool();
                    break;
                default:
                    SysJsonUtil.CheckOptionParams("SimJsonPremiumPackBaseData", __key.GetString(), __reader);
                    break;
                }
            }
            return __result;
        }

        public static SysJsonData SerializeJsonData(SimJsonPremiumPackBaseData __data)
        {
            SysJsonData ____json = SysJsonData.CreateDictionary();
            ____json["id"] = (long)__data.id;
            ____json["group_id"] = (long)__data.group_id;
            ____json["name"] = __data.name;
            ____json["description"] = __data.description;
            ____json["effective_days"] = (long)__data.effective_days;
            ____json["bonus_days_before"] = (long)__data.bonus_days_before;
            ____json["bonus_days_after"] = (long)__data.bonus_days_after;
            {
                // Each element is widened to long and appended under the one key in array order.
                // For an empty array the loop body never runs and nothing is appended. A null
                // array would make foreach throw, but the field starts as an empty array and the
                // reader always assigns one.
                foreach(var o in __data.service_category) {
                    ____json["service_category"].Add((long)o);
                }
            }
            ____json["isBonus"] = __data.isBonus;
            return ____json;
        }
    }
}
