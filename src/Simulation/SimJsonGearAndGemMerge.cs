/*
 * Pairs of plain data classes and static serializer classes convert gear-affect, gear-affect-extra
 * and gear-and-gem-merge records between DRAROTEC JSON tokens and objects. Each
 * DeserializeJsonReader pulls tokens from a shared SysJsonReader and treats each non-delimiter
 * token as a key. It reads that key's value itself, or hands the same reader to the nested
 * serializer for object and array fields. Each SerializeJsonData builds a dictionary node in field
 * order, and Serialize renders that node as text. Fields absent from the input keep their class
 * defaults, so strings stay empty and arrays stay zero-length rather than null.
 */
namespace Simulation
{
    /// <summary>
    /// Holds one affect record; parameter starts as a fresh object and effect as an empty string,
    /// so a record read from input that lacks those keys still has no null members.
    /// </summary>
    public class SimJsonGearAffectBaseData
    {
        public int id;
        public SimJsonAffectParamData parameter = new SimJsonAffectParamData();
        public string effect = string.Empty;
        public int level;

        public SimJsonGearAffectBaseData()
        { }
    }

    public class SimJsonGearAffectBaseDataSerializer
    {
        static System.Collections.Generic.Dictionary<string, int> bks;
        public SimJsonGearAffectBaseDataSerializer() { }

        /// <summary>
        /// Builds the node through SerializeJsonData and renders it with both ToString flags set to
        /// true; the method keeps no state between calls.
        /// </summary>
        public static string Serialize(SimJsonGearAffectBaseData __data)
        { return SerializeJsonData(__data).ToString(true, true); }

        /// <summary>
        /// Reads keys until the object's closing token or the end of input, skipping an ObjectBegin
        /// token, so it works whether the reader sits before or just after the opening brace. Each
        /// key is followed by one GetToken for its value, except parameter, whose nested serializer
        /// consumes its own tokens. For {"id":5,"level":2} the result has id 5, level 2, an empty
        /// effect and a default parameter.
        /// </summary>
        public static SimJsonGearAffectBaseData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        { var __result = new SimJsonGearAffectBaseData();
            for(;;) { var __token = __reader.GetToken();
                if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) { continue; }
                if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) { break; }
                if(__token.type == DRAROTEC.SysJsonToken.Type.End) { break; }
                // A key that appears twice is read twice, and the later value overwrites the
                // earlier one.
                switch(__token.GetString()) {
                    case "id":
                        // GetLong is narrowed to int; in C#'s default unchecked context a value
                        // such as 4294967301 wraps to 5.
                        __result.id = (int)__reader.GetToken().GetLong();
                        break;
                    case "parameter":
                        // No value token is read here: the nested deserializer reads the parameter
                        // object from its opening brace to its closing one, leaving the reader at
                        // the next key of this object.
                        __result.parameter = SimJsonAffectParamDataSerializer.DeserializeJsonReader(__reader);
                        break;
                    case "effect":
                        __result.effect = __reader.GetToken().GetString();
                        break;
                    case "level":
                        __result.level = (int)__reader.GetToken().GetLong();
                        break;
                    default:
                    // Unknown keys go to CheckOptionParams with this type's name and the reader;
                    // afterwards this loop reads its next token as a key, so whatever follows the
                    // unknown key is left for that call.
                    DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGearAffectBaseData", __token.GetString(), __reader);
                    break;
                }
            }
            return __result;
        }

        /// <summary>
        /// Writes the four fields under the same keys the reader accepts, widening ints to long, so
        /// id 5 and level 2 read back through DeserializeJsonReader as the same numbers.
        /// </summary>
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGearAffectBaseData __data)
        { var __result = DRAROTEC.SysJsonData.CreateDictionary();
            __result["id"] = (DRAROTEC.SysJsonData)(long)__data.id;
            __result["parameter"] = (DRAROTEC.SysJsonData)SimJsonAffectParamDataSerializer.Serialize(__data.parameter);
            __result["effect"] = (DRAROTEC.SysJsonData)__data.effect;
            __result["level"] = (DRAROTEC.SysJsonData)(long)__data.level;
            return __result;
        }
    }

    /// <summary>
    /// Groups extra-affect entries under one id; exDatas starts as a zero-length array, so callers
    /// can iterate it without a null check.
    /// </summary>
    public class SimJsonGearAffectEx
    {
        public int id;
        public SimJsonGearAffectExData[] exDatas = new SimJsonGearAffectExData[0];

        public SimJsonGearAffectEx()
        { }
    }

    public class SimJsonGearAffectExSerializer
    {
        static System.Collections.Generic.Dictionary<string, int> bkt;
        public SimJsonGearAffectExSerializer() { }

        public static string Serialize(SimJsonGearAffectEx __data)
        { return SerializeJsonData(__data).ToString(true, true); }

        /// <summary>
        /// Uses the same key loop as the base-data reader, except that exDatas is read as an array.
        /// </summary>
        public static SimJsonGearAffectEx DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        { var __result = new SimJsonGearAffectEx();
            for(;;) { var __token = __reader.GetToken();
                if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) { continue; }
                if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) { break; }
                if(__token.type == DRAROTEC.SysJsonToken.Type.End) { break; }
                switch(__token.GetString()) {
                    case "id":
                        __result.id = (int)__reader.GetToken().GetLong();
                        break;
                    case "exDatas":
                        // The inner loop skips the array's opening token and stops at its closing
                        // token or at end of input; any other token starts one element. An empty
                        // [] therefore yields a zero-length exDatas, and [{...},{...}] yields two
                        // elements in input order.
                        var toArray = new System.Collections.Generic.List<SimJsonGearAffectExData>();
                        for(;;) { var __token2 = __reader.GetToken();
                            if(__token2.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) { continue; }
                            if(__token2.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) { break; }
                            if(__token2.type == DRAROTEC.SysJsonToken.Type.End) { break; }
                            // __token2 has already consumed the element's opening brace, so the
                            // element deserializer begins at that element's first key and returns
                            // after its closing brace.
                            toArray.Add(SimJsonGearAffectExDataSerializer.DeserializeJsonReader(__reader));
                        }
                        __result.exDatas = toArray.ToArray();
                        break;
                    default:
                    DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGearAffectEx", __token.GetString(), __reader);
                    break;
                }
            }
            return __result;
        }

        /// <summary>
        /// For an empty exDatas the loop body never runs, so the exDatas key is never accessed on
        /// the dictionary; reading such output back still gives an empty array because of the
        /// field's default.
        /// </summary>
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGearAffectEx __data)
        { var __result = DRAROTEC.SysJsonData.CreateDictionary();
            __result["id"] = (DRAROTEC.SysJsonData)(long)__data.id;
            foreach(var element1 in __data.exDatas) {
                __result["exDatas"].Add((DRAROTEC.SysJsonData)SimJsonGearAffectExDataSerializer.Serialize(element1));
            }
            return __result;
        }
    }

    /// <summary>
    /// Generic payload for one extra affect: a type plus fixed slots of four ints, two floats and
    /// two strings, which this class gives no further meaning.
    /// </summary>
    public class SimJsonGearAffectExData
    {
        public int type;
        public int int_1;
        public int int_2;
        public int int_3;
        public int int_4;
        public float float_1;
        public float float_2;
        public string string_1 = string.Empty;
        public string string_2 = string.Empty;

        public SimJsonGearAffectExData()
        { }
    }

    public class SimJsonGearAffectExDataSerializer
    {
        static System.Collections.Generic.Dictionary<string, int> bku;
        public SimJsonGearAffectExDataSerializer() { }

        public static string Serialize(SimJsonGearAffectExData __data)
        { return SerializeJsonData(__data).ToString(true, true); }

        public static SimJsonGearAffectExData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        { var __result = new SimJsonGearAffectExData();
            for(;;) { var __token = __reader.GetToken();
                if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) { continue; }
                if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) { break; }
                if(__token.type == DRAROTEC.SysJsonToken.Type.End) { break; }
                switch(__token.GetString()) {
                    case "type":
                        __result.type = (int)__reader.GetToken().GetLong();
                        break;
                    case "int_1":
                        __result.int_1 = (int)__reader.GetToken().GetLong();
                        break;
                    case "int_2":
                        __result.int_2 = (int)__reader.GetToken().GetLong();
                        break;
                    case "int_3":
                        __result.int_3 = (int)__reader.GetToken().GetLong();
                        break;
                    case "int_4":
                        __result.int_4 = (int)__reader.GetToken().GetLong();
                        break;
                    case "float_1":
                        // GetDouble is narrowed to float, so an input of 0.1 is stored as the
                        // nearest single-precision value.
                        __result.float_1 = (float)__reader.GetToken().GetDouble();
                        break;
                    case "float_2":
                        __result.float_2 = (float)__reader.GetToken().GetDouble();
                        break;
                    case "string_1":
                        __result.string_1 = __reader.GetToken().GetString();
                        break;
                    case "string_2":
                        __result.string_2 = __reader.GetToken().GetString();
                        break;
                    default:
                    DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGearAffectExData", __token.GetString(), __reader);
                    break;
                }
            }
            return __result;
        }

        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGearAffectExData __data)
        { var __result = DRAROTEC.SysJsonData.CreateDictionary();
            __result["type"] = (DRAROTEC.SysJsonData)(long)__data.type;
            __result["int_1"] = (DRAROTEC.SysJsonData)(long)__data.int_1;
            __result["int_2"] = (DRAROTEC.SysJsonData)(long)__data.int_2;
            __result["int_3"] = (DRAROTEC.SysJsonData)(long)__data.int_3;
            __result["int_4"] = (DRAROTEC.SysJsonData)(long)__data.int_4;
            // Widening to double keeps the float's exact value, so a 0.1 read earlier is written
            // back as 0.10000000149011612.
            __result["float_1"] = (DRAROTEC.SysJsonData)(double)__data.float_1;
            __result["float_2"] = (DRAROTEC.SysJsonData)(double)__data.float_2;
            __result["string_1"] = (DRAROTEC.SysJsonData)__data.string_1;
            __result["string_2"] = (DRAROTEC.SysJsonData)__data.string_2;
            return __result;
        }
    }

    /// <summary>
    /// Groups info entries under one id; datas starts as a zero-length array.
    /// </summary>
    public class SimJsonGearAffectExInfo
    {
        public int id;
        public SimJsonGearAffectExInfoData[] datas = new SimJsonGearAffectExInfoData[0];

        public SimJsonGearAffectExInfo()
        { }
    }

    public class SimJsonGearAffectExInfoSerializer
    {
        static System.Collections.Generic.Dictionary<string, int> bkv;
        public SimJsonGearAffectExInfoSerializer() { }

        public static string Serialize(SimJsonGearAffectExInfo __data)
        { return SerializeJsonData(__data).ToString(true, true); }

        public static SimJsonGearAffectExInfo DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        { var __result = new SimJsonGearAffectExInfo();
            for(;;) { var __token = __reader.GetToken();
                if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) { continue; }
                if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) { break; }
                if(__token.type == DRAROTEC.SysJsonToken.Type.End) { break; }
                switch(__token.GetString()) {
                    case "id":
                        __result.id = (int)__reader.GetToken().GetLong();
                        break;
                    case "datas":
                        // Parsed like exDatas: the opening bracket is skipped, and each other
                        // token before the closing bracket starts one element, which
                        // SimJsonGearAffectExInfoDataSerializer reads to its end.
                        var toArray = new System.Collections.Generic.List<SimJsonGearAffectExInfoData>();
                        for(;;) { var __token2 = __reader.GetToken();
                            if(__token2.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) { continue; }
                            if(__token2.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) { break; }
                            if(__token2.type == DRAROTEC.SysJsonToken.Type.End) { break; }
                            toArray.Add(SimJsonGearAffectExInfoDataSerializer.DeserializeJsonReader(__reader));
                        }
                        __result.datas = toArray.ToArray();
                        break;
                    default:
                    DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGearAffectExInfo", __token.GetString(), __reader);
                    break;
                }
            }
            return __result;
        }

        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGearAffectExInfo __data)
        { var __result = DRAROTEC.SysJsonData.CreateDictionary();
            __result["id"] = (DRAROTEC.SysJsonData)(long)__data.id;
            // Entries are appended in array order; an empty datas leaves the key unaccessed.
            foreach(var element1 in __data.datas) {
                __result["datas"].Add((DRAROTEC.SysJsonData)SimJsonGearAffectExInfoDataSerializer.Serialize(element1));
            }
            return __result;
        }
    }

    /// <summary>
    /// One entry with a type, title and message texts, and two integer parameters; both strings
    /// default to empty.
    /// </summary>
    public class SimJsonGearAffectExInfoData
    {
        public int type;
        public string title = string.Empty;
        public string message = string.Empty;
        public int param1;
        public int param2;

        public SimJsonGearAffectExInfoData()
        { }
    }

    public class SimJsonGearAffectExInfoDataSerializer
    {
        static System.Collections.Generic.Dictionary<string, int> bkw;
        public SimJsonGearAffectExInfoDataSerializer() { }

        public static string Serialize(SimJsonGearAffectExInfoData __data)
        { return SerializeJsonData(__data).ToString(true, true); }

        /// <summary>
        /// Every field here is a scalar, so each recognised key consumes exactly one value token.
        /// </summary>
        public static SimJsonGearAffectExInfoData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        { var __result = new SimJsonGearAffectExInfoData();
            for(;;) { var __token = __reader.GetToken();
                if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) { continue; }
                if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) { break; }
                if(__token.type == DRAROTEC.SysJsonToken.Type.End) { break; }
                switch(__token.GetString()) {
                    case "type":
                        __result.type = (int)__reader.GetToken().GetLong();
                        break;
                    case "title":
                        __result.title = __reader.GetToken().GetString();
                        break;
                    case "message":
                        __result.message = __reader.GetToken().GetString();
                        break;
                    case "param1":
                        __result.param1 = (int)__reader.GetToken().GetLong();
                        break;
                    case "param2":
                        __result.param2 = (int)__reader.GetToken().GetLong();
                        break;
                    default:
                    DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGearAffectExInfoData", __token.GetString(), __reader);
                    break;
                }
            }
            return __result;
        }

        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGearAffectExInfoData __data)
        { var __result = DRAROTEC.SysJsonData.CreateDictionary();
            __result["type"] = (DRAROTEC.SysJsonData)(long)__data.type;
            __result["title"] = (DRAROTEC.SysJsonData)__data.title;
            __result["message"] = (DRAROTEC.SysJsonData)__data.message;
            __result["param1"] = (DRAROTEC.SysJsonData)(long)__data.param1;
            __result["param2"] = (DRAROTEC.SysJsonData)(long)__data.param2;
            return __result;
        }
    }

    /// <summary>
    /// Reply body of the merge request: res, msg and stat feed GetResCode, GetErrorMessage and
    /// GetResStatus in SimSeqHttpRequestGearAndGemMerge, and gear holds the gear data parsed from
    /// the same reply.
    /// </summary>
    public class SimJsonGearAndGemMerge
    {
        public int res;
        public string msg = string.Empty;
        public int stat;
        public SimJsonGearData gear = new SimJsonGearData();

        public SimJsonGearAndGemMerge()
        { }
    }

    public class SimJsonGearAndGemMergeSerializer
    {
        static System.Collections.Generic.Dictionary<string, int> bkx;
        public SimJsonGearAndGemMergeSerializer() { }

        public static string Serialize(SimJsonGearAndGemMerge __data)
        { return SerializeJsonData(__data).ToString(true, true); }

        /// <summary>
        /// Reads the whole reply object, and gear is parsed by SimJsonGearDataSerializer from the
        /// same reader. If input ends before the closing brace, the End token stops the loop and
        /// the fields set so far are returned.
        /// </summary>
        public static SimJsonGearAndGemMerge DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        { var __result = new SimJsonGearAndGemMerge();
            for(;;) { var __token = __reader.GetToken();
                if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) { continue; }
                if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) { break; }
                if(__token.type == DRAROTEC.SysJsonToken.Type.End) { break; }
                switch(__token.GetString()) {
                    case "res":
                        __result.res = (int)__reader.GetToken().GetLong();
                        break;
                    case "msg":
                        __result.msg = __reader.GetToken().GetString();
                        break;
                    case "stat":
                        __result.stat = (int)__reader.GetToken().GetLong();
                        break;
                    case "gear":
                        __result.gear = SimJsonGearDataSerializer.DeserializeJsonReader(__reader);
                        break;
                    default:
                    DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGearAndGemMerge", __token.GetString(), __reader);
                    break;
                }
            }
            return __result;
        }

        /// <summary>
        /// Writes res, msg, stat and gear in that order.
        /// </summary>
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGearAndGemMerge __data)
        { var __result = DRAROTEC.SysJsonData.CreateDictionary();
            __result["res"] = (DRAROTEC.SysJsonData)(long)__data.res;
            __result["msg"] = (DRAROTEC.SysJsonData)__data.msg;
            __result["stat"] = (DRAROTEC.SysJsonData)(long)__data.stat;
            __result["gear"] = (DRAROTEC.SysJsonData)SimJsonGearDataSerializer.Serialize(__data.gear);
            return __result;
        }
    }
}
