/*
 * Converts SimJsonShopView to and from JSON using only the res, msg and stat keys. The reader
 * fills a new object key by key, the writer builds a dictionary, and Serialize renders it as text.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    //
    // SimJsonShopViewSerializer
    //

    public class SimJsonShopViewSerializer
    {
        //メンバ変数テーブル
        private static Dictionary<string, int> table__;

        // シリアライズ
        public static string Serialize(SimJsonShopView __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        // デシリアライズ
        public static SimJsonShopView DeserializeJsonReader(SysJsonReader __reader)
        {
            var data_ = new SimJsonShopView();

            while (true)
            {
                var token_ = __reader.GetToken();
                // ObjectBegin is skipped. ObjectEnd or MetaNull ends the read, so a null payload
                // yields a default view with res 0 and an empty msg.
                if (token_.type == SysJsonToken.Type.ObjectBegin) continue;
                if (token_.type == SysJsonToken.Type.ObjectEnd) break;
                if (token_.type == SysJsonToken.Type.MetaNull) break;

                switch (token_.GetString())
                {
                    case "res":
                        // The long is narrowed to int; outside int range it wraps in an unchecked
                        // context.
                        data_.res = (int)__reader.GetToken().GetLong();
                        break;
                    case "msg":
                        data_.msg = __reader.GetToken().GetString();
                        break;
                    case "stat":
                        data_.stat = (int)__reader.GetToken().GetLong();
                        break;

                    default:
                        // Any other key is passed to CheckOptionParams along with the type name
                        // and the reader.
                        SysJsonUtil.CheckOptionParams("SimJsonShopView", token_.GetString(), __reader);
                        break;
                }
            }

            return data_;
        }

        // JsonDataにシリアライズ
        public static SysJsonData SerializeJsonData(SimJsonShopView __data)
        {
            var jsonData_ = SysJsonData.CreateDictionary();

            jsonData_["res"] = (long)__data.res; //int
            jsonData_["msg"] = __data.msg; //str
            jsonData_["stat"] = (long)__data.stat; //int

            return jsonData_;
        }
    }
}
