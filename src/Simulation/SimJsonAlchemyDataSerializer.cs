/*
 * Describes one alchemy item entry and converts it to and from JSON. Besides plain ints, strings
 * and flags, the record holds an array of SimJsonAlchemyRecipeData. The serializer hands that
 * array to SimJsonAlchemyRecipeDataSerializer element by element, in both directions.
 * SimJsonAlchemyLineupDataSerializer in turn calls this serializer for its itemData array. The
 * three types therefore form a nested chain, all read and written with the same key-then-value
 * pattern.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonAlchemyData
    {
        public int itemType;
        public int itemuId;
        public string name = string.Empty;
        public string detail = string.Empty;
        public string forecast = string.Empty;
        /// <summary>
        /// Starts as a zero-length array, so serializing a fresh record loops over nothing instead
        /// of throwing on a null foreach.
        /// </summary>
        public SimJsonAlchemyRecipeData[] recipeData = new SimJsonAlchemyRecipeData[0];
        public int gold;
        public int resetUseCount;
        public int exchange;
        public bool isInfinite;
        public bool isHideReset;
        public int alchemyId;
    }

    public class SimJsonAlchemyDataSerializer
    {
        /** 文字列からハッシュテーブルへの変換 */
        private static Dictionary<string, int> JSONKEY_HASHTABLE;

        /** 文字列化 */
        public static string Serialize(SimJsonAlchemyData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /** JSON デシリアライズ */
        public static SimJsonAlchemyData DeserializeJsonReader(SysJsonReader __reader)
        {
            // A new record is made on each call, so separate reads never share state.
            SimJsonAlchemyData ret = new SimJsonAlchemyData();

            // Each pass takes one key and its value. Unknown keys go to
            // SysJsonUtil.CheckOptionParams with this type's name, missing keys keep their
            // defaults, and End stops the read early.
            for (;;) {
                SysJsonToken __token = __reader.GetToken();
                if (__token.type == SysJsonToken.Type.ObjectBegin) { continue; }
                if (__token.type == SysJsonToken.Type.ObjectEnd) { break; }
                if (__token.type == SysJsonToken.Type.End) { break; }
                switch (__token.GetString()) {
                case "itemType":
                    ret.itemType = (int)__reader.GetToken().GetLong();
                    break;
                case "itemuId":
                    ret.itemuId = (int)__reader.GetToken().GetLong();
                    break;
                case "name":
                    ret.name = __reader.GetToken().GetString();
                    break;
                case "detail":
                    ret.detail = __reader.GetToken().GetString();
                    break;
                case "forecast":
                    ret.forecast = __reader.GetToken().GetString();
                    break;
                case "recipeData":
                    {
                        List<SimJsonAlchemyRecipeData> reserved = new List<SimJsonAlchemyRecipeData>();
                        // The loop consumes the token that opens each element, and the recipe
                        // deserializer then reads that object's keys up to its own ObjectEnd. The
                        // next token seen here is another element or ArrayEnd.
                        for (;;) {
                            SysJsonToken __elem = __reader.GetToken();
                            if (__elem.type == SysJsonToken.Type.ArrayBegin) { continue; }
                            if (__elem.type == SysJsonToken.Type.ArrayEnd) { break; }
                            if (__elem.type == SysJsonToken.Type.End) { break; }
                            reserved.Add(SimJsonAlchemyRecipeDataSerializer.DeserializeJsonReader(__reader));
                        }
                        // The array is replaced as a whole, so a repeated recipeData key keeps
                        // only the last list.
                        ret.recipeData = reserved.ToArray();
                    }
                    break;
                case "gold":
                    ret.gold = (int)__reader.GetToken().GetLong();
                    break;
                case "resetUseCount":
                    ret.resetUseCount = (int)__reader.GetToken().GetLong();
                    break;
                case "exchange":
                    ret.exchange = (int)__reader.GetToken().GetLong();
                    break;
                case "isInfinite":
                    ret.isInfinite = __reader.GetToken().GetBool();
                    break;
                case "isHideReset":
                    ret.isHideReset = __reader.GetToken().GetBool();
                    break;
                case "alchemyId":
                    ret.alchemyId = (int)__reader.GetToken().GetLong();
                    break;
                default:
                    SysJsonUtil.CheckOptionParams("SimJsonAlchemyData", __token.GetString(), __reader);
                    break;
                }
            }

            return ret;
        }

        /** SysJsonData への変換 */
        public static SysJsonData SerializeJsonData(SimJsonAlchemyData __data)
        {
            SysJsonData json = SysJsonData.CreateDictionary();

            // The write order does not need to match the read order, because the reader dispatches
            // on key names.
            json["itemType"] = (SysJsonData)((long)__data.itemType);
            json["itemuId"] = (SysJsonData)((long)__data.itemuId);
            json["name"] = (SysJsonData)__data.name;
            json["detail"] = (SysJsonData)__data.detail;
            json["forecast"] = (SysJsonData)__data.forecast;
            // Recipes are written in array order through the recipe serializer, so the same keys
            // come back on read.
            foreach (var __val in __data.recipeData) {
                // Each recipe is stored as a nested SysJsonData node.
                json["recipeData"].Add(SimJsonAlchemyRecipeDataSerializer.SerializeJsonData(__val));
            }
            json["gold"] = (SysJsonData)((long)__data.gold);
            json["resetUseCount"] = (SysJsonData)((long)__data.resetUseCount);
            json["exchange"] = (SysJsonData)((long)__data.exchange);
            // Flags are stored as JSON booleans, which the reader takes back with GetBool.
            json["isInfinite"] = (SysJsonData)__data.isInfinite;
            json["isHideReset"] = (SysJsonData)__data.isHideReset;
            json["alchemyId"] = (SysJsonData)((long)__data.alchemyId);

            return json;
        }
    }
}
