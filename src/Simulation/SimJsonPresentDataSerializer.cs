/*
 * Converts SimJsonPresentData to and from the DRAROTEC JSON types. Reading hands the value of the
 * data key to the prize serializer, which reads from the same reader. Writing stores id as a long
 * with no cast, and stores the prize record as returned by SimJsonPrizeDataSerializer.Serialize.
 */
using Simulation;
using System;
using System.Text;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonPresentDataSerializer
    {
        public static string Serialize(SimJsonPresentData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        public static SimJsonPresentData DeserializeJsonReader(SysJsonReader __reader)
        {
            var __result = new SimJsonPresentData();
            for(; ; ) {
                var __key = __reader.GetToken();
                if(__key.type == SysJsonToken.Type.ObjectBegin) { continue; }
                if(__key.type == SysJsonToken.Type.ObjectEnd) { break; }
                if(__key.type == SysJsonToken.Type.Unknown) { break; }
                switch(__key.GetString()) {
                case "id":
                    // Because id is a long field, it is read without the int cast that the other
                    // numeric fields get.
                    __result.id = __reader.GetToken().GetLong();
                    break;
                case "text":
                    __result.text = __reader.GetToken().GetString();
                    break;
                case "obtainDate":
                    __result.obtainDate = __reader.GetToken().GetString();
                    break;
                case "data":
                    // The prize serializer is given this same reader, so this loop resumes from
                    // whatever position it leaves.
                    __result.data = SimJsonPrizeDataSerializer.DeserializeJsonReader(__reader);
                    break;
                default:
                    SysJsonUtil.CheckOptionParams("SimJsonPresentData", __key.GetString(), __reader);
                    break;
                }
            }
            return __result;
        }

        public static SysJsonData SerializeJsonData(SimJsonPresentData __data)
        {
            SysJsonData ____json = SysJsonData.CreateDictionary();
            ____json["id"] = __data.id;
            ____json["text"] = __data.text;
            ____json["obtainDate"] = __data.obtainDate;
            ____json["data"] = SimJsonPrizeDataSerializer.Serialize(__data.data);
            return ____json;
        }
    }
}
