/*
 * Converts SimJsonPremiumPackInfo to and from the DRAROTEC JSON types, using the same
 * key-then-value token loop as the other serializers. The three time fields are read and written
 * as long with no conversion, while the int fields go through a cast in each direction.
 */
using Simulation;
using System;
using System.Text;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonPremiumPackInfoSerializer
    {
        public static string Serialize(SimJsonPremiumPackInfo __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /// <summary>
        /// Returns a record whose fields stay 0 for every key the input lacks; reading stops at the
        /// object's end token or at an Unknown token.
        /// </summary>
        public static SimJsonPremiumPackInfo DeserializeJsonReader(SysJsonReader __reader)
        {
            var __result = new SimJsonPremiumPackInfo();
            for(; ; ) {
                var __key = __reader.GetToken();
                if(__key.type == SysJsonToken.Type.ObjectBegin) { continue; }
                if(__key.type == SysJsonToken.Type.ObjectEnd) { break; }
                if(__key.type == SysJsonToken.Type.Unknown) { break; }
                switch(__key.GetString()) {
                case "id":
                    __result.id = (int)__reader.GetToken().GetLong();
                    break;
                case "endTime":
                    // There is no cast here, so endTime, buyAgainTime and seqEndTime keep the full
                    // 64-bit value; the int fields keep only the low 32 bits of an out-of-range
                    // number.
                    __result.endTime = __reader.GetToken().GetLong();
                    break;
                case "buyAgainTime":
                    __result.buyAgainTime = __reader.GetToken().GetLong();
                    break;
                case "seqEndTime":
                    __result.seqEndTime = __reader.GetToken().GetLong();
                    break;
                case "cp":
                    __result.cp = (int)__reader.GetToken().GetLong();
                    break;
                case "cp_buy":
                    __result.cp_buy = (int)__reader.GetToken().GetLong();
                    break;
                case "limit_count":
                    __result.limit_count = (int)__reader.GetToken().GetLong();
                    break;
                case "buy_count":
                    __result.buy_count = (int)__reader.GetToken().GetLong();
                    break;
                case "groupId":
                    __result.groupId = (int)__reader.GetToken().GetLong();
                    break;
                default:
                    // Unmatched keys are passed on with this type's name, and the loop resumes at
                    // whatever position that call leaves the reader in.
                    SysJsonUtil.CheckOptionParams("SimJsonPremiumPackInfo", __key.GetString(), __reader);
                    break;
                }
            }
            return __result;
        }

        public static SysJsonData SerializeJsonData(SimJsonPremiumPackInfo __data)
        {
            // Every field is written, zeros included, so the output always holds all nine keys the
            // reader knows.
            SysJsonData ____json = SysJsonData.CreateDictionary();
            ____json["id"] = (long)__data.id;
            ____json["endTime"] = __data.endTime;
            ____json["buyAgainTime"] = __data.buyAgainTime;
            ____json["seqEndTime"] = __data.seqEndTime;
            ____json["cp"] = (long)__data.cp;
            ____json["cp_buy"] = (long)__data.cp_buy;
            ____json["limit_count"] = (long)__data.limit_count;
            ____json["buy_count"] = (long)__data.buy_count;
            ____json["groupId"] = (long)__data.groupId;
            return ____json;
        }
    }
}
