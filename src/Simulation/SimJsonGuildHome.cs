/*
 * Holds the guild home data and converts it from and to SysJson form. DeserializeJsonReader loops
 * over tokens from one shared SysJsonReader and reads scalar values itself. It collects the
 * "tickers" strings into an array and hands the guild, shrine, gvgOpen and gvgClose objects to
 * their own serializers, which continue on the same reader. SerializeJsonData fills a dictionary
 * with the fields, widening ints to long first, and Serialize renders that dictionary as text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation {
    // ギルドホーム
    public class SimJsonGuildHome {
        public int res;
        public string msg = string.Empty;
        public int stat;
        public Simulation.SimJsonGuildData guild = new Simulation.SimJsonGuildData();
        public Simulation.SimJsonGuildShrineData shrine = new Simulation.SimJsonGuildShrineData();
        public int myPosition;
        public int subLeaderId;
        public string subLeaderName = string.Empty;
        public int tactistId;
        public string tactistName = string.Empty;
        /// <summary>
        /// tickers starts as an empty array, so data without a "tickers" key has length 0, not
        /// null.
        /// </summary>
        public string[] tickers = new string[0];
        // GvG状態
        public int gvgStatus;
        /// <summary>
        /// gvgOpen has no initializer, so it stays null unless the input contains a "gvgOpen" key.
        /// </summary>
        public Simulation.SimJsonGvGOpenData gvgOpen;
        public Simulation.SimJsonGvGCloseData gvgClose = new Simulation.SimJsonGvGCloseData();
        public int waitUpdate;
    }

    public class SimJsonGuildHomeSerializer {
        public static string Serialize(SimJsonGuildHome __data)
        {
                    return SerializeJsonData(__data).ToString(true, true);
        }

        /// <summary>
        /// Reads one object. ObjectBegin is skipped, ObjectEnd or a token of type End stops the
        /// loop, and any other token is a key whose case consumes one value.
        /// </summary>
        public static SimJsonGuildHome DeserializeJsonReader(SysJsonReader __reader)
        {
            var __result = new SimJsonGuildHome();
            for(;;) {
                SysJsonToken __token = __reader.GetToken();
                if (__token.type == SysJsonToken.Type.ObjectBegin) {
                    continue;
                }
                if (__token.type == SysJsonToken.Type.ObjectEnd) {
                    break;
                }
                if (__token.type == SysJsonToken.Type.End) {
                    break;
                }
                var __key = __token.GetString();
                switch (__key) {
                    case "res":
                        __result.res = (int)__reader.GetToken().GetLong();
                        break;
                    case "msg":
                        __result.msg = __reader.GetToken().GetString();
                        break;
                    case "stat":
                        __result.stat = (int)__reader.GetToken().GetLong();
                        break;
                    case "guild":
                        // The nested serializer reads from the same reader. Its own loop skips the
                        // nested ObjectBegin, and it returns after the nested ObjectEnd, so this
                        // loop resumes at the next key.
                        __result.guild = Simulation.SimJsonGuildDataSerializer.DeserializeJsonReader(__reader);
                        break;
                    case "shrine":
                        __result.shrine = Simulation.SimJsonGuildShrineDataSerializer.DeserializeJsonReader(__reader);
                        break;
                    case "myPosition":
                        __result.myPosition = (int)__reader.GetToken().GetLong();
                        break;
                    case "subLeaderId":
                        __result.subLeaderId = (int)__reader.GetToken().GetLong();
                        break;
                    case "subLeaderName":
                        __result.subLeaderName = __reader.GetToken().GetString();
                        break;
                    case "tactistId":
                        __result.tactistId = (int)__reader.GetToken().GetLong();
                        break;
                    case "tactistName":
                        __result.tactistName = __reader.GetToken().GetString();
                        break;
                    case "tickers":
                        {
                            // ArrayBegin passes through an empty branch to the next token,
                            // ArrayEnd or End stops the loop, and any other token is taken as a
                            // string element. Example: ["a","b"] gives ArrayBegin (ignored), "a",
                            // "b", ArrayEnd, so tickers becomes a two-entry array.
                            var __list = new List<string>();
                            for(;;){
                                SysJsonToken __token2 = __reader.GetToken();
                                if (__token2.type == SysJsonToken.Type.ArrayBegin) {
                                }
                                else if (__token2.type == SysJsonToken.Type.ArrayEnd) {
                                    break;
                                }
                                else if (__token2.type == SysJsonToken.Type.End) {
                                    break;
                                }
                                else {
                                    __list.Add(__token2.GetString());
                                }
                            }
                            // An empty input array gives an empty tickers array; a duplicate
                            // "tickers" key replaces the earlier list instead of adding to it.
                            __result.tickers = __list.ToArray();
                        }
                        break;
                    case "gvgStatus":
                        __result.gvgStatus = (int)__reader.GetToken().GetLong();
                        break;
                    case "gvgOpen":
                        // Only this key assigns gvgOpen, so it is the one path that makes the
                        // field non-null.
                        __result.gvgOpen = Simulation.SimJsonGvGOpenDataSerializer.DeserializeJsonReader(__reader);
                        break;
                    case "gvgClose":
                        __result.gvgClose = Simulation.SimJsonGvGCloseDataSerializer.DeserializeJsonReader(__reader);
                        break;
                    case "waitUpdate":
                        __result.waitUpdate = (int)__reader.GetToken().GetLong();
                        break;
                    default:
                        // An unknown key's value is left unread here for CheckOptionParams, which
                        // receives the reader.
                        SysJsonUtil.CheckOptionParams("SimJsonGuildHome", __token.GetString(), __reader);
                        break;
                }
            }

            return __result;

        }

        /// <summary>
        /// Builds the dictionary that Serialize renders; each int is cast to long before the
        /// SysJsonData conversion, and strings are converted directly.
        /// </summary>
        public static SysJsonData SerializeJsonData(SimJsonGuildHome __data)
        {
            var __result = SysJsonData.CreateDictionary();
            __result["res"] = (SysJsonData)(long)__data.res;
            __result["msg"] = (SysJsonData)__data.msg;
            __result["stat"] = (SysJsonData)(long)__data.stat;
            __result["guild"] = (SysJsonData)Simulation.SimJsonGuildDataSerializer.Serialize(__data.guild);
            __result["shrine"] = (SysJsonData)Simulation.SimJsonGuildShrineDataSerializer.Serialize(__data.shrine);
            __result["myPosition"] = (SysJsonData)(long)__data.myPosition;
            __result["subLeaderId"] = (SysJsonData)(long)__data.subLeaderId;
            __result["subLeaderName"] = (SysJsonData)__data.subLeaderName;
            __result["tactistId"] = (SysJsonData)(long)__data.tactistId;
            __result["tactistName"] = (SysJsonData)__data.tactistName;
            // Each ticker string is appended under "tickers"; with an empty array the key is never
            // touched, so no "tickers" entry is written.
            foreach(var current in __data.tickers) {
                __result["tickers"].Add((SysJsonData)current);
            }
            __result["gvgStatus"] = (SysJsonData)(long)__data.gvgStatus;
            __result["gvgOpen"] = (SysJsonData)Simulation.SimJsonGvGOpenDataSerializer.Serialize(__data.gvgOpen);
            __result["gvgClose"] = (SysJsonData)Simulation.SimJsonGvGCloseDataSerializer.Serialize(__data.gvgClose);
            __result["waitUpdate"] = (SysJsonData)(long)__data.waitUpdate;
            return __result;
        }
    }
}
