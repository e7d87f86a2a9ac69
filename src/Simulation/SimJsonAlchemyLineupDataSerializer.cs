/*
 * Describes one alchemy lineup, a record with text fields, flags and two nested arrays, and
 * converts it to and from JSON. gearList is handed to SimJsonGearDataSerializer and itemData to
 * SimJsonAlchemyDataSerializer, which hands on its own recipes. Reading one lineup therefore walks
 * three levels of objects from a single SysJsonReader. All the nested readers share that reader's
 * position, so each must consume exactly its own object before control returns here.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonAlchemyLineupData
    {
        public int alchemySetId;
        public int type;
        public string title = string.Empty;
        public string limit = string.Empty;
        public string detail = string.Empty;
        /// <summary>
        /// The gear and item arrays start empty, not null, so a record with no such data serializes
        /// without error.
        /// </summary>
        public SimJsonGearData[] gearList = new SimJsonGearData[0];
        public SimJsonAlchemyData[] itemData = new SimJsonAlchemyData[0];
        public int exchangeId;
        public int exchange;
        public bool isInfinite;
        public bool isHideReset;
    }

    public class SimJsonAlchemyLineupDataSerializer
    {
        /** 文字列からハッシュテーブルへの変換 */
        private static Dictionary<string, int> JSONKEY_HASHTABLE;

        /** 文字列化 */
        public static string Serialize(SimJsonAlchemyLineupData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /** JSON デシリアライズ */
        public static SimJsonAlchemyLineupData DeserializeJsonReader(SysJsonReader __reader)
        {
            // A fresh record is made on each call, and the nested deserializers also create their
            // own records.
            SimJsonAlchemyLineupData ret = new SimJsonAlchemyLineupData();

            // Reads key-value pairs until this object's ObjectEnd. Nested arrays are read inline
            // and each child consumes its own ObjectEnd, so the ObjectEnd that stops this loop
            // belongs to the lineup itself.
            for (;;) {
                SysJsonToken __token = __reader.GetToken();
                if (__token.type == SysJsonToken.Type.ObjectBegin) { continue; }
                if (__token.type == SysJsonToken.Type.ObjectEnd) { break; }
                if (__token.type == SysJsonToken.Type.End) { break; }
                switch (__token.GetString()) {
                case "alchemySetId":
                    ret.alchemySetId = (int)__reader.GetToken().GetLong();
                    break;
                case "type":
                    ret.type = (int)__reader.GetToken().GetLong();
                    break;
                case "title":
                    ret.title = __reader.GetToken().GetString();
                    break;
                case "limit":
                    ret.limit = __reader.GetToken().GetString();
                    break;
                case "detail":
                    ret.detail = __reader.GetToken().GetString();
                    break;
                case "gearList":
                    {
                        List<SimJsonGearData> reserved = new List<SimJsonGearData>();
                        // For gearList, the opening token of each element is taken here and
                        // SimJsonGearDataSerializer reads the rest of that element. ArrayEnd ends
                        // the list, and End ends it early with the elements read so far.
                        for (;;) {
                            SysJsonToken __elem = __reader.GetToken();
                            if (__elem.type == SysJsonToken.Type.ArrayBegin) { continue; }
                            if (__elem.type == SysJsonToken.Type.ArrayEnd) { break; }
                            if (__elem.type == SysJsonToken.Type.End) { break; }
                            reserved.Add(SimJsonGearDataSerializer.DeserializeJsonReader(__reader));
                        }
                        ret.gearList = reserved.ToArray();
                    }
                    break;
                case "itemData":
                    {
                        List<SimJsonAlchemyData> reserved = new List<SimJsonAlchemyData>();
                        // itemData follows the same pattern, with each element read as a full
                        // SimJsonAlchemyData including its own recipe list.
                        for (;;) {
                            SysJsonToken __elem = __reader.GetToken();
                            if (__elem.type == SysJsonToken.Type.ArrayBegin) { continue; }
                            if (__elem.type == SysJsonToken.Type.ArrayEnd) { break; }
                            if (__elem.type == SysJsonToken.Type.End) { break; }
                            reserved.Add(SimJsonAlchemyDataSerializer.DeserializeJsonReader(__reader));
                        }
                        // A later itemData key would replace this array, not append to it.
                        ret.itemData = reserved.ToArray();
                    }
                    break;
                case "exchangeId":
                    ret.exchangeId = (int)__reader.GetToken().GetLong();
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
                default:
                    SysJsonUtil.CheckOptionParams("SimJsonAlchemyLineupData", __token.GetString(), __reader);
                    break;
                }
            }

            // The record is returned even when End cut the input short, so this value alone does
            // not tell a truncated lineup from a short one.
            return ret;
        }

        /** SysJsonData への変換 */
        public static SysJsonData SerializeJsonData(SimJsonAlchemyLineupData __data)
        {
            SysJsonData json = SysJsonData.CreateDictionary();

            // int fields are widened to long, while strings and bools are stored as they are.
            json["alchemySetId"] = (SysJsonData)((long)__data.alchemySetId);
            json["type"] = (SysJsonData)((long)__data.type);
            json["title"] = (SysJsonData)__data.title;
            json["limit"] = (SysJsonData)__data.limit;
            json["detail"] = (SysJsonData)__data.detail;
            foreach (var __val in __data.gearList) {
                // Nested records are added as JSON data. A reader of this JSON therefore meets
                // objects here.
                json["gearList"].Add(SimJsonGearDataSerializer.SerializeJsonData(__val));
            }
            // Items go through SimJsonAlchemyDataSerializer, which also writes each item's
            // recipes, so the whole subtree is built here.
            foreach (var __val in __data.itemData) {
                json["itemData"].Add(SimJsonAlchemyDataSerializer.SerializeJsonData(__val));
            }
            json["exchangeId"] = (SysJsonData)((long)__data.exchangeId);
            json["exchange"] = (SysJsonData)((long)__data.exchange);
            json["isInfinite"] = (SysJsonData)__data.isInfinite;
            json["isHideReset"] = (SysJsonData)__data.isHideReset;

            return json;
        }
    }
}
