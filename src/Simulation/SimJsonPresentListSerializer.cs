/*
 * Converts SimJsonPresentList to and from the DRAROTEC JSON types. The reader fills the scalar
 * fields from key and value token pairs. It builds the list array by handing each element to
 * SimJsonPresentDataSerializer on the same reader. The writer stores the scalars as long or string
 * and appends one entry per present under the list key.
 */
using Simulation;
using System;
using System.Collections.Generic;
using System.Text;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonPresentListSerializer
    {
        public static string Serialize(SimJsonPresentList __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        public static SimJsonPresentList DeserializeJsonReader(SysJsonReader __reader)
        {
            var __result = new SimJsonPresentList();
            for(; ; ) {
                var __key = __reader.GetToken();
                if(__key.type == SysJsonToken.Type.ObjectBegin) { continue; }
                if(__key.type == SysJsonToken.Type.ObjectEnd) { break; }
                if(__key.type == SysJsonToken.Type.Unknown) { break; }
                switch(__key.GetString()) {
                case "res":
                    __result.res = (int)__reader.GetToken().GetLong();
                    break;
                case "msg":
                    __result.msg = __reader.GetToken().GetString();
                    break;
                case "stat":
                    __result.stat = (int)__reader.GetToken().GetLong();
                    break;
                case "list":
                    // Any token read here other than the array brackets or Unknown is taken as the
                    // start of one element, and the present serializer then reads that element's
                    // own keys. For a two-object array the loop therefore adds two records and
                    // ends at the closing bracket. A repeated list key replaces the whole array.
                    var list_list = new List<SimJsonPresentData>();
                    for(; ; ) {
                        var __array_token = __reader.GetToken();
                        if(__array_token.type == SysJsonToken.Type.ArrayBegin) { continue; }
                        if(__array_token.type == SysJsonToken.Type.ArrayEnd) { break; }
                        if(__array_token.type == SysJsonToken.Type.Unknown) { break; }
                        list_list.Add(SimJsonPresentDataSerializer.DeserializeJsonReader(__reader));
                    }
                    // ToArray returns a new array even when the list is empty, so this case never
                    // leaves list null.
                    __result.list = list_list.ToArray();
                    break;
                case "itemNum":
                    __result.itemNum = (int)__reader.GetToken().GetLong();
                    break;
                case "page":
                    __result.page = (int)__reader.GetToken().GetLong();
                    break;
                case "pageMax":
                    __result.pageMax = (int)__reader.GetToken().GetLong();
                    break;
                default:
                    SysJsonUtil.CheckOptionParams("SimJsonPresentList", __key.GetString(), __reader);
                    break;
                }
            }
            return __result;
        }

        public static SysJsonData SerializeJsonData(SimJsonPresentList __data)
        {
            SysJsonData ____json = SysJsonData.CreateDictionary();
            ____json["res"] = (long)__data.res;
            ____json["msg"] = __data.msg;
            ____json["stat"] = (long)__data.stat;
            {
                // Presents are appended in array order; an empty list appends nothing under the
                // key.
                foreach(var o in __data.list) {
                    ____json["list"].Add(SimJsonPresentDataSerializer.Serialize(o));
                }
            }
            ____json["itemNum"] = (long)__data.itemNum;
            ____json["page"] = (long)__data.page;
            ____json["pageMax"] = (long)__data.pageMax;
            return ____json;
        }
    }
}
