/*
 * Converts SimJsonOrbSlotLevelupBaseData to and from JSON. DeserializeJsonReader reads id as a
 * number and gathers normalSlotRate and extraSlotRate from JSON arrays into int arrays.
 * SerializeJsonData writes id and appends each array element under its key in a SysJsonData
 * dictionary, and Serialize renders the dictionary as text.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonOrbSlotLevelupBaseDataSerializer
    {
        public static string Serialize(SimJsonOrbSlotLevelupBaseData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        static Dictionary<string, int> fieldIndexMap;
        public static SimJsonOrbSlotLevelupBaseData DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonOrbSlotLevelupBaseData SimJsonOrbSlotLevelupBaseData__result = new SimJsonOrbSlotLevelupBaseData();
            // This is the same key/value loop as the scalar serializers. Absent keys leave id at 0
            // and both arrays empty.
            while (true) {
                SysJsonToken   token = __reader.GetToken();

                switch (token.type) {
                case SysJsonToken.Type.ObjectBegin:
                    continue;
                case SysJsonToken.Type.ObjectEnd:
                    return SimJsonOrbSlotLevelupBaseData__result;
                case SysJsonToken.Type.Eof:
                    return SimJsonOrbSlotLevelupBaseData__result;
                default:
                    switch (token.GetString()) {
                    case "id":
                        SimJsonOrbSlotLevelupBaseData__result.id = (int)__reader.GetToken().GetLong();
                        break;

                    case "normalSlotRate":
                        // Collects elements until the closing token. For [10,20,70] the loop skips
                        // ArrayBegin, adds 10, 20 and 70, stops at ArrayEnd, and the list becomes
                        // a three-element array. An empty [] yields a zero-length array, never
                        // null.
                        System.Collections.Generic.List<int> __array1 = new System.Collections.Generic.List<int> ();
                        while (true) {
                            SysJsonToken __token11 = __reader.GetToken();
                            if (__token11.type == SysJsonToken.Type.ArrayBegin) {
                                continue;
                            }
                            // Eof also ends the array, so a cut-off stream keeps the elements read
                            // so far.
                            if (__token11.type == SysJsonToken.Type.ArrayEnd || __token11.type == SysJsonToken.Type.Eof) {
                                break;
                            }
                            // Each element is narrowed from long to int with a plain cast, so
                            // out-of-range values wrap.
                            __array1.Add((int) __token11.GetLong());
                        }
                        // The whole array is replaced, so a repeated key keeps only the last array
                        // read.
                        SimJsonOrbSlotLevelupBaseData__result.normalSlotRate = __array1.ToArray();
                        break;

                    case "extraSlotRate":
                        // extraSlotRate repeats the loop with its own list and token locals,
                        // because all switch sections share one declaration scope.
                        System.Collections.Generic.List<int> __array2 = new System.Collections.Generic.List<int> ();
                        while (true) {
                            SysJsonToken __token22 = __reader.GetToken();
                            if (__token22.type == SysJsonToken.Type.ArrayBegin) {
                                continue;
                            }
                            if (__token22.type == SysJsonToken.Type.ArrayEnd || __token22.type == SysJsonToken.Type.Eof) {
                                break;
                            }
                            __array2.Add((int) __token22.GetLong());
                        }
                        SimJsonOrbSlotLevelupBaseData__result.extraSlotRate = __array2.ToArray();
                        break;

                    default:
                        SysJsonUtil.CheckOptionParams("SimJsonOrbSlotLevelupBaseData", token.GetString(), __reader);
                        break;
                    } /* end switch */
                    break;
                } /* end switch */
            } /* end while */
        }

        public static SysJsonData SerializeJsonData(SimJsonOrbSlotLevelupBaseData __data)
        {
            SysJsonData SimJsonOrbSlotLevelupBaseData__json = SysJsonData.CreateDictionary();
            SimJsonOrbSlotLevelupBaseData__json["id"] = (SysJsonData)(long) __data.id;
            // Each element is widened to long and appended with Add under normalSlotRate, building
            // that entry one element at a time.
            foreach (var __item1 in __data.normalSlotRate)
            {
                SimJsonOrbSlotLevelupBaseData__json["normalSlotRate"].Add((SysJsonData)(long) __item1);
            }
            foreach (var __item2 in __data.extraSlotRate)
            {
                SimJsonOrbSlotLevelupBaseData__json["extraSlotRate"].Add((SysJsonData)(long) __item2);
            }
            return SimJsonOrbSlotLevelupBaseData__json;
        }
    }
}
#pragma warning restore
