/*
 * Converts SimJsonShopPremiumPackDetail to and from JSON. The reader loop takes a key, then reads
 * its value in the matching case, and all three reward arrays use SimJsonRewardDataSerializer for
 * each element. SerializeJsonData writes the same keys into a dictionary, adding each reward
 * through SimJsonRewardDataSerializer.SerializeJsonData. Serialize renders the dictionary as text.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    //
    // SimJsonShopPremiumPackDetailSerializer
    //

    public class SimJsonShopPremiumPackDetailSerializer
    {
        //メンバ変数テーブル
        private static Dictionary<string, int> table__;

        // シリアライズ
        public static string Serialize(SimJsonShopPremiumPackDetail __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        // デシリアライズ
        public static SimJsonShopPremiumPackDetail DeserializeJsonReader(SysJsonReader __reader)
        {
            // Keys missing from the input keep the new object's defaults, so a partial payload
            // still yields empty arrays and strings.
            var data_ = new SimJsonShopPremiumPackDetail();

            while (true)
            {
                var token_ = __reader.GetToken();
                // ObjectBegin is skipped. ObjectEnd ends the object, and MetaNull returns the
                // default instance without reading further.
                if (token_.type == SysJsonToken.Type.ObjectBegin) continue;
                if (token_.type == SysJsonToken.Type.ObjectEnd) break;
                if (token_.type == SysJsonToken.Type.MetaNull) break;

                switch (token_.GetString())
                {
                    case "res":
                        // Narrowed from long; in an unchecked context, out-of-range values wrap
                        // instead of throwing.
                        data_.res = (int)__reader.GetToken().GetLong();
                        break;
                    case "msg":
                        data_.msg = __reader.GetToken().GetString();
                        break;
                    case "stat":
                        data_.stat = (int)__reader.GetToken().GetLong();
                        break;
                    case "loginBonus":
                        {
                            // All three reward arrays share this shape: the list grows one element
                            // at a time and replaces the default array on ArrayEnd or MetaNull, so
                            // a null array becomes empty.
                            var list_ = new List<Simulation.SimJsonRewardData>();
                            while (true)
                            {
                                token_ = __reader.GetToken();
                                if (token_.type == SysJsonToken.Type.ArrayBegin) continue;
                                if (token_.type == SysJsonToken.Type.ArrayEnd) break;
                                if (token_.type == SysJsonToken.Type.MetaNull) break;

                                // The element deserializer reads from the reader's current
                                // position; the token just read is not handed to it.
                                list_.Add(SimJsonRewardDataSerializer.DeserializeJsonReader(__reader));
                            }
                            data_.loginBonus = list_.ToArray();
                        }
                        break;
                    case "normalReward":
                        {
                            var list_ = new List<Simulation.SimJsonRewardData>();
                            while (true)
                            {
                                token_ = __reader.GetToken();
                                if (token_.type == SysJsonToken.Type.ArrayBegin) continue;
                                if (token_.type == SysJsonToken.Type.ArrayEnd) break;
                                if (token_.type == SysJsonToken.Type.MetaNull) break;

                                list_.Add(SimJsonRewardDataSerializer.DeserializeJsonReader(__reader));
                            }
                            data_.normalReward = list_.ToArray();
                        }
                        break;
                    case "sequenceReward":
                        {
                            var list_ = new List<Simulation.SimJsonRewardData>();
                            while (true)
                            {
                                token_ = __reader.GetToken();
                                if (token_.type == SysJsonToken.Type.ArrayBegin) continue;
                                if (token_.type == SysJsonToken.Type.ArrayEnd) break;
                                if (token_.type == SysJsonToken.Type.MetaNull) break;

                                list_.Add(SimJsonRewardDataSerializer.DeserializeJsonReader(__reader));
                            }
                            data_.sequenceReward = list_.ToArray();
                        }
                        break;
                    case "loginBonusMessage":
                        // loginBonusMessage is a plain string, read directly from its value token.
                        data_.loginBonusMessage = __reader.GetToken().GetString();
                        break;

                    default:
                        // Unknown keys are passed on with the type name and the reader. The loop's
                        // next read treats whatever follows as a key or as the end.
                        SysJsonUtil.CheckOptionParams("SimJsonShopPremiumPackDetail", token_.GetString(), __reader);
                        break;
                }
            }

            return data_;
        }

        // JsonDataにシリアライズ
        public static SysJsonData SerializeJsonData(SimJsonShopPremiumPackDetail __data)
        {
            var jsonData_ = SysJsonData.CreateDictionary();

            // Ints are stored as long, matching GetLong when they are read back.
            jsonData_["res"] = (long)__data.res; //int
            jsonData_["msg"] = __data.msg; //str
            jsonData_["stat"] = (long)__data.stat; //int
            // These three loops write a key only when its array has elements. An empty array
            // leaves the key out, and reading then keeps the empty default.
            foreach (var e in __data.loginBonus)
            {
                jsonData_["loginBonus"].Add(SimJsonRewardDataSerializer.SerializeJsonData(e));
            }
            foreach (var e in __data.normalReward)
            {
                jsonData_["normalReward"].Add(SimJsonRewardDataSerializer.SerializeJsonData(e));
            }
            foreach (var e in __data.sequenceReward)
            {
                jsonData_["sequenceReward"].Add(SimJsonRewardDataSerializer.SerializeJsonData(e));
            }
            jsonData_["loginBonusMessage"] = __data.loginBonusMessage; //str

            return jsonData_;
        }
    }
}
