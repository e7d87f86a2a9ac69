/*
 * Converts SimJsonShortRecipeData to and from JSON using the keys itemId, num and rainbowNum, all
 * integers stored as long. The reader builds a new object from a token stream, and the writer
 * fills a dictionary that Serialize turns into text.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    //
    // SimJsonShortRecipeDataSerializer
    //

    public class SimJsonShortRecipeDataSerializer
    {
        //メンバ変数テーブル
        private static Dictionary<string, int> table__;

        // シリアライズ
        public static string Serialize(SimJsonShortRecipeData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        // デシリアライズ
        public static SimJsonShortRecipeData DeserializeJsonReader(SysJsonReader __reader)
        {
            var data_ = new SimJsonShortRecipeData();

            while (true)
            {
                var token_ = __reader.GetToken();
                // ObjectBegin is skipped, and ObjectEnd or MetaNull stops the loop, so a null
                // value leaves all three fields at zero.
                if (token_.type == SysJsonToken.Type.ObjectBegin) continue;
                if (token_.type == SysJsonToken.Type.ObjectEnd) break;
                if (token_.type == SysJsonToken.Type.MetaNull) break;

                switch (token_.GetString())
                {
                    case "itemId":
                        // Narrowed from long; an out-of-range value wraps in an unchecked context
                        // instead of failing.
                        data_.itemId = (int)__reader.GetToken().GetLong();
                        break;
                    case "num":
                        data_.num = (int)__reader.GetToken().GetLong();
                        break;
                    case "rainbowNum":
                        data_.rainbowNum = (int)__reader.GetToken().GetLong();
                        break;

                    default:
                        // An unrecognised key is handed to CheckOptionParams along with the type
                        // name and the reader.
                        SysJsonUtil.CheckOptionParams("SimJsonShortRecipeData", token_.GetString(), __reader);
                        break;
                }
            }

            return data_;
        }

        // JsonDataにシリアライズ
        public static SysJsonData SerializeJsonData(SimJsonShortRecipeData __data)
        {
            var jsonData_ = SysJsonData.CreateDictionary();

            jsonData_["itemId"] = (long)__data.itemId;
            jsonData_["num"] = (long)__data.num;
            jsonData_["rainbowNum"] = (long)__data.rainbowNum;

            return jsonData_;
        }
    }
}
