/*
 * Converts SimJsonShopItem to and from JSON. The reader-based deserializer fills a new object key
 * by key, and the writer builds a dictionary that Serialize turns into text. Both sides use the
 * same three keys, type, id and val, and carry the integers as long.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    //
    // SimJsonShopItemSerializer
    //

    public class SimJsonShopItemSerializer
    {
        //メンバ変数テーブル
        private static Dictionary<string, int> table__;

        // シリアライズ
        public static string Serialize(SimJsonShopItem __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        // デシリアライズ
        public static SimJsonShopItem DeserializeJsonReader(SysJsonReader __reader)
        {
            var data_ = new SimJsonShopItem();

            while (true)
            {
                var token_ = __reader.GetToken();
                // A leading ObjectBegin is skipped, so the read works whether or not the opening
                // brace was already consumed. ObjectEnd or MetaNull ends the read, so a JSON null
                // yields a default item.
                if (token_.type == SysJsonToken.Type.ObjectBegin) continue;
                if (token_.type == SysJsonToken.Type.ObjectEnd) break;
                if (token_.type == SysJsonToken.Type.MetaNull) break;

                switch (token_.GetString())
                {
                    case "type":
                        data_.type = __reader.GetToken().GetString();
                        break;
                    case "id":
                        // The long is narrowed with a cast; in an unchecked context a value past
                        // int range wraps, e.g. 4294967297 becomes 1.
                        data_.id = (int)__reader.GetToken().GetLong();
                        break;
                    case "val":
                        data_.val = (int)__reader.GetToken().GetLong();
                        break;

                    default:
                        SysJsonUtil.CheckOptionParams("SimJsonShopItem", token_.GetString(), __reader);
                        break;
                }
            }

            return data_;
        }

        // JsonDataにシリアライズ
        public static SysJsonData SerializeJsonData(SimJsonShopItem __data)
        {
            var jsonData_ = SysJsonData.CreateDictionary();

            jsonData_["type"] = __data.type; //str
            jsonData_["id"] = (long)__data.id;
            jsonData_["val"] = (long)__data.val;

            return jsonData_;
        }
    }
}
