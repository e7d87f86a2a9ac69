/*
 * Describes one recipe line of an alchemy entry and converts it to and from JSON. It is the
 * innermost level read by SimJsonAlchemyDataSerializer, holding an array of item ids, several int
 * attributes, a name and a flag. Unlike the other arrays in this chain, itemId holds plain
 * numbers. Its elements are therefore read straight from each element token instead of through a
 * nested deserializer.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonAlchemyRecipeData
    {
        /// <summary>
        /// Starts empty, so a recipe without an itemId key has no ids rather than a null array.
        /// </summary>
        public int[] itemId = new int[0];
        public int num;
        public int raity;
        public int genus;
        public int attribute;
        public int parts;
        public string name = string.Empty;
        public bool isFrog;
    }

    public class SimJsonAlchemyRecipeDataSerializer
    {
        /** 文字列からハッシュテーブルへの変換 */
        private static Dictionary<string, int> JSONKEY_HASHTABLE;

        /** 文字列化 */
        public static string Serialize(SimJsonAlchemyRecipeData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /** JSON デシリアライズ */
        public static SimJsonAlchemyRecipeData DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonAlchemyRecipeData ret = new SimJsonAlchemyRecipeData();

            // Each pass reads a key and then its value, until ObjectEnd or End. Absent keys keep
            // their defaults, and repeated keys overwrite earlier values.
            for (;;) {
                SysJsonToken __token = __reader.GetToken();
                if (__token.type == SysJsonToken.Type.ObjectBegin) { continue; }
                if (__token.type == SysJsonToken.Type.ObjectEnd) { break; }
                if (__token.type == SysJsonToken.Type.End) { break; }
                switch (__token.GetString()) {
                case "itemId":
                    {
                        List<int> reserved = new List<int>();
                        // Here the element token is the value itself. Each number is read with
                        // GetLong and narrowed to int, so [3, 7] yields itemId {3, 7}. ArrayEnd
                        // stops the loop, and End stops it early.
                        for (;;) {
                            SysJsonToken __elem = __reader.GetToken();
                            if (__elem.type == SysJsonToken.Type.ArrayBegin) { continue; }
                            if (__elem.type == SysJsonToken.Type.ArrayEnd) { break; }
                            if (__elem.type == SysJsonToken.Type.End) { break; }
                            reserved.Add((int)__elem.GetLong());
                        }
                        ret.itemId = reserved.ToArray();
                    }
                    break;
                case "num":
                    ret.num = (int)__reader.GetToken().GetLong();
                    break;
                case "raity":
                    ret.raity = (int)__reader.GetToken().GetLong();
                    break;
                case "genus":
                    ret.genus = (int)__reader.GetToken().GetLong();
                    break;
                case "attribute":
                    ret.attribute = (int)__reader.GetToken().GetLong();
                    break;
                case "parts":
                    ret.parts = (int)__reader.GetToken().GetLong();
                    break;
                case "name":
                    ret.name = __reader.GetToken().GetString();
                    break;
                case "isFrog":
                    ret.isFrog = __reader.GetToken().GetBool();
                    break;
                default:
                    SysJsonUtil.CheckOptionParams("SimJsonAlchemyRecipeData", __token.GetString(), __reader);
                    break;
                }
            }

            // Returns at this object's ObjectEnd, leaving the reader at the next element or at
            // ArrayEnd for the caller's loop.
            return ret;
        }

        /** SysJsonData への変換 */
        public static SysJsonData SerializeJsonData(SimJsonAlchemyRecipeData __data)
        {
            SysJsonData json = SysJsonData.CreateDictionary();

            // Ids are widened to long for storage, matching the GetLong read.
            foreach (var __val in __data.itemId) {
                json["itemId"].Add((SysJsonData)((long)__val));
            }
            // The remaining ints are widened to long and read back as int, so any int value
            // survives a write and read back unchanged.
            json["num"] = (SysJsonData)((long)__data.num);
            json["raity"] = (SysJsonData)((long)__data.raity);
            json["genus"] = (SysJsonData)((long)__data.genus);
            json["attribute"] = (SysJsonData)((long)__data.attribute);
            json["parts"] = (SysJsonData)((long)__data.parts);
            json["name"] = (SysJsonData)__data.name;
            json["isFrog"] = (SysJsonData)__data.isFrog;

            return json;
        }
    }
}
