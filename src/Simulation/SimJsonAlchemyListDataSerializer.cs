/*
 * Holds four lists of alchemy lineups and converts them to and from JSON. It sits at the top of a
 * chain whose lower levels are the lineup, item and recipe records. Deserialization reads each of
 * the four keys as an array and hands every element to SimJsonAlchemyLineupDataSerializer. That
 * serializer reads the lineup's nested gear, items and recipes from the same reader before
 * returning. Serialization mirrors this, building one SysJsonData dictionary whose four keys hold
 * arrays of lineup objects.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonAlchemyListData
    {
        /// <summary>
        /// The four lists start as zero-length arrays, so a key missing from the JSON leaves that
        /// list empty rather than null.
        /// </summary>
        public SimJsonAlchemyLineupData[] SealedAlchemyList = new SimJsonAlchemyLineupData[0];
        public SimJsonAlchemyLineupData[] GearAlchemyList = new SimJsonAlchemyLineupData[0];
        public SimJsonAlchemyLineupData[] OtherAlchemyList = new SimJsonAlchemyLineupData[0];
        public SimJsonAlchemyLineupData[] EventAlchemyList = new SimJsonAlchemyLineupData[0];
    }

    public class SimJsonAlchemyListDataSerializer
    {
        /** 文字列からハッシュテーブルへの変換 */
        private static Dictionary<string, int> JSONKEY_HASHTABLE;

        /** 文字列化 */
        public static string Serialize(SimJsonAlchemyListData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /** JSON デシリアライズ */
        public static SimJsonAlchemyListData DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonAlchemyListData ret = new SimJsonAlchemyListData();

            // The outer loop handles only the four list keys and its own braces. Everything inside
            // a lineup is consumed by the nested deserializers, so the next token here is expected
            // to be a key, ObjectEnd or End.
            for (;;) {
                SysJsonToken __token = __reader.GetToken();
                if (__token.type == SysJsonToken.Type.ObjectBegin) { continue; }
                if (__token.type == SysJsonToken.Type.ObjectEnd) { break; }
                if (__token.type == SysJsonToken.Type.End) { break; }
                switch (__token.GetString()) {
                case "SealedAlchemyList":
                    {
                        List<SimJsonAlchemyLineupData> reserved = new List<SimJsonAlchemyLineupData>();
                        // For the sealed list, the loop skips ArrayBegin and reads one lineup per
                        // element until ArrayEnd. An End token stops it with the lineups read so
                        // far.
                        for (;;) {
                            SysJsonToken __elem = __reader.GetToken();
                            if (__elem.type == SysJsonToken.Type.ArrayBegin) { continue; }
                            if (__elem.type == SysJsonToken.Type.ArrayEnd) { break; }
                            if (__elem.type == SysJsonToken.Type.End) { break; }
                            reserved.Add(SimJsonAlchemyLineupDataSerializer.DeserializeJsonReader(__reader));
                        }
                        // Replaces the list as a whole, and [] gives a zero-length array.
                        ret.SealedAlchemyList = reserved.ToArray();
                    }
                    break;
                case "GearAlchemyList":
                    {
                        // The gear, other and event lists below repeat the sealed-list loop
                        // exactly, differing only in the key and the target field. A change to one
                        // of the four loops needs to be made to all of them.
                        List<SimJsonAlchemyLineupData> reserved = new List<SimJsonAlchemyLineupData>();
                        for (;;) {
                            SysJsonToken __elem = __reader.GetToken();
                            if (__elem.type == SysJsonToken.Type.ArrayBegin) { continue; }
                            if (__elem.type == SysJsonToken.Type.ArrayEnd) { break; }
                            if (__elem.type == SysJsonToken.Type.End) { break; }
                            reserved.Add(SimJsonAlchemyLineupDataSerializer.DeserializeJsonReader(__reader));
                        }
                        ret.GearAlchemyList = reserved.ToArray();
                    }
                    break;
                case "OtherAlchemyList":
                    {
                        List<SimJsonAlchemyLineupData> reserved = new List<SimJsonAlchemyLineupData>();
                        for (;;) {
                            SysJsonToken __elem = __reader.GetToken();
                            if (__elem.type == SysJsonToken.Type.ArrayBegin) { continue; }
                            if (__elem.type == SysJsonToken.Type.ArrayEnd) { break; }
                            if (__elem.type == SysJsonToken.Type.End) { break; }
                            reserved.Add(SimJsonAlchemyLineupDataSerializer.DeserializeJsonReader(__reader));
                        }
                        ret.OtherAlchemyList = reserved.ToArray();
                    }
                    break;
                case "EventAlchemyList":
                    {
                        List<SimJsonAlchemyLineupData> reserved = new List<SimJsonAlchemyLineupData>();
                        for (;;) {
                            SysJsonToken __elem = __reader.GetToken();
                            if (__elem.type == SysJsonToken.Type.ArrayBegin) { continue; }
                            if (__elem.type == SysJsonToken.Type.ArrayEnd) { break; }
                            if (__elem.type == SysJsonToken.Type.End) { break; }
                            reserved.Add(SimJsonAlchemyLineupDataSerializer.DeserializeJsonReader(__reader));
                        }
                        ret.EventAlchemyList = reserved.ToArray();
                    }
                    break;
                default:
                    // Any key other than the four list names is passed, with this type's name, to
                    // SysJsonUtil.CheckOptionParams.
                    SysJsonUtil.CheckOptionParams("SimJsonAlchemyListData", __token.GetString(), __reader);
                    break;
                }
            }

            return ret;
        }

        /** SysJsonData への変換 */
        public static SysJsonData SerializeJsonData(SimJsonAlchemyListData __data)
        {
            // The root is a dictionary, matching the object the reader walks key by key.
            SysJsonData json = SysJsonData.CreateDictionary();

            // Each lineup is converted to a JSON object before it is added. Empty lists add nothing
            // under their key.
            foreach (var __val in __data.SealedAlchemyList) {
                // Each lineup becomes a full object tree through the lineup serializer, including
                // its gear, items and recipes.
                json["SealedAlchemyList"].Add(SimJsonAlchemyLineupDataSerializer.SerializeJsonData(__val));
            }
            // The remaining lists are written the same way, in the order gear, other, event. Key
            // order does not matter to the reader, which dispatches on names.
            foreach (var __val in __data.GearAlchemyList) {
                json["GearAlchemyList"].Add(SimJsonAlchemyLineupDataSerializer.SerializeJsonData(__val));
            }
            foreach (var __val in __data.OtherAlchemyList) {
                json["OtherAlchemyList"].Add(SimJsonAlchemyLineupDataSerializer.SerializeJsonData(__val));
            }
            foreach (var __val in __data.EventAlchemyList) {
                json["EventAlchemyList"].Add(SimJsonAlchemyLineupDataSerializer.SerializeJsonData(__val));
            }

            return json;
        }
    }
}
