/*
 * Reads and writes SimJsonShopList JSON. DeserializeJsonReader walks a token stream, reading each
 * key and then its value. Each of the five array fields runs a nested loop that hands every
 * element to that element type's serializer. SerializeJsonData builds a dictionary in the same key
 * order, and Serialize renders it as text. Keys the reader does not recognise go to
 * SysJsonUtil.CheckOptionParams together with the type name.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    //
    // SimJsonShopListSerializer
    //

    public class SimJsonShopListSerializer
    {
        //メンバ変数テーブル
        private static Dictionary<string, int> table__;

        // シリアライズ
        public static string Serialize(SimJsonShopList __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        // デシリアライズ
        public static SimJsonShopList DeserializeJsonReader(SysJsonReader __reader)
        {
            // Starting from a new instance means any key absent from the input keeps its default:
            // zero, false, an empty string or an empty array.
            var data_ = new SimJsonShopList();

            while (true)
            {
                // Each pass reads one key token, and the matching case reads that key's value, so
                // keys and values alternate on the reader.
                var token_ = __reader.GetToken();
                // ObjectBegin is skipped, so the reader may sit before or after the opening brace.
                // ObjectEnd finishes the object, and MetaNull stops at once, so a null payload
                // returns the default instance.
                if (token_.type == SysJsonToken.Type.ObjectBegin) continue;
                if (token_.type == SysJsonToken.Type.ObjectEnd) break;
                if (token_.type == SysJsonToken.Type.MetaNull) break;

                switch (token_.GetString())
                {
                    case "res":
                        // GetLong is narrowed to int; in an unchecked context a value past int
                        // range wraps instead of failing, e.g. 2147483648 becomes -2147483648.
                        data_.res = (int)__reader.GetToken().GetLong();
                        break;
                    case "msg":
                        data_.msg = __reader.GetToken().GetString();
                        break;
                    case "stat":
                        data_.stat = (int)__reader.GetToken().GetLong();
                        break;
                    case "list":
                        {
                            // Elements collect in a list that becomes an array only at the end,
                            // replacing the empty default even when no element was read.
                            var list_ = new List<Simulation.SimJsonShopCatalog>();
                            while (true)
                            {
                                // token_ is reused here for array tokens. ArrayBegin is skipped,
                                // while ArrayEnd or MetaNull ends the loop, so a null list leaves
                                // an empty array.
                                token_ = __reader.GetToken();
                                if (token_.type == SysJsonToken.Type.ArrayBegin) continue;
                                if (token_.type == SysJsonToken.Type.ArrayEnd) break;
                                if (token_.type == SysJsonToken.Type.MetaNull) break;

                                // The token just read is not passed on; the catalog deserializer
                                // continues from the reader's current position.
                                list_.Add(SimJsonShopCatalogSerializer.DeserializeJsonReader(__reader));
                            }
                            data_.list = list_.ToArray();
                        }
                        break;
                    case "cpBonusList":
                        {
                            var list_ = new List<Simulation.SimJsonCpShopBonus>();
                            while (true)
                            {
                                token_ = __reader.GetToken();
                                if (token_.type == SysJsonToken.Type.ArrayBegin) continue;
                                if (token_.type == SysJsonToken.Type.ArrayEnd) break;
                                if (token_.type == SysJsonToken.Type.MetaNull) break;

                                list_.Add(SimJsonCpShopBonusSerializer.DeserializeJsonReader(__reader));
                            }
                            data_.cpBonusList = list_.ToArray();
                        }
                        break;
                    case "premiumPackList":
                        {
                            var list_ = new List<Simulation.SimJsonPremiumPackInfo>();
                            while (true)
                            {
                                token_ = __reader.GetToken();
                                if (token_.type == SysJsonToken.Type.ArrayBegin) continue;
                                if (token_.type == SysJsonToken.Type.ArrayEnd) break;
                                if (token_.type == SysJsonToken.Type.MetaNull) break;

                                list_.Add(SimJsonPremiumPackInfoSerializer.DeserializeJsonReader(__reader));
                            }
                            data_.premiumPackList = list_.ToArray();
                        }
                        break;
                    case "banners":
                        {
                            var list_ = new List<Simulation.SimJsonBannerData>();
                            while (true)
                            {
                                token_ = __reader.GetToken();
                                if (token_.type == SysJsonToken.Type.ArrayBegin) continue;
                                if (token_.type == SysJsonToken.Type.ArrayEnd) break;
                                if (token_.type == SysJsonToken.Type.MetaNull) break;

                                list_.Add(SimJsonBannerDataSerializer.DeserializeJsonReader(__reader));
                            }
                            data_.banners = list_.ToArray();
                        }
                        break;
                    case "isItemBadge":
                        // isItemBadge is the only boolean field and is read with GetBool.
                        data_.isItemBadge = __reader.GetToken().GetBool();
                        break;
                    case "extendMax":
                        data_.extendMax = (int)__reader.GetToken().GetLong();
                        break;
                    case "items":
                        {
                            var list_ = new List<Simulation.SimJsonItemData>();
                            while (true)
                            {
                                token_ = __reader.GetToken();
                                if (token_.type == SysJsonToken.Type.ArrayBegin) continue;
                                if (token_.type == SysJsonToken.Type.ArrayEnd) break;
                                if (token_.type == SysJsonToken.Type.MetaNull) break;

                                list_.Add(SimJsonItemDataSerializer.DeserializeJsonReader(__reader));
                            }
                            data_.items = list_.ToArray();
                        }
                        break;

                    default:
                        // The type name, the unknown key and the reader are handed over. The
                        // loop's next read takes whatever token follows as the next key or as the
                        // object's end.
                        SysJsonUtil.CheckOptionParams("SimJsonShopList", token_.GetString(), __reader);
                        break;
                }
            }

            return data_;
        }

        // JsonDataにシリアライズ
        public static SysJsonData SerializeJsonData(SimJsonShopList __data)
        {
            var jsonData_ = SysJsonData.CreateDictionary();

            // Integers are widened to long, the width the reader reads them back with through
            // GetLong.
            jsonData_["res"] = (long)__data.res; //int
            jsonData_["msg"] = __data.msg; //str
            jsonData_["stat"] = (long)__data.stat; //int
            // An empty array never touches the "list" key, so the key is written only when there
            // are elements. On reading, an absent key keeps the empty default, so an empty array
            // survives a round trip.
            foreach (var e in __data.list)
            {
                jsonData_["list"].Add(SimJsonShopCatalogSerializer.Serialize(e));
            }
            foreach (var e in __data.cpBonusList)
            {
                jsonData_["cpBonusList"].Add(SimJsonCpShopBonusSerializer.Serialize(e));
            }
            foreach (var e in __data.premiumPackList)
            {
                jsonData_["premiumPackList"].Add(SimJsonPremiumPackInfoSerializer.Serialize(e));
            }
            foreach (var e in __data.banners)
            {
                jsonData_["banners"].Add(SimJsonBannerDataSerializer.Serialize(e));
            }
            // The bool goes in as it is, matching GetBool on the reading side.
            jsonData_["isItemBadge"] = __data.isItemBadge; //bool
            jsonData_["extendMax"] = (long)__data.extendMax; //int
            foreach (var e in __data.items)
            {
                jsonData_["items"].Add(SimJsonItemDataSerializer.Serialize(e));
            }

            return jsonData_;
        }
    }
}
