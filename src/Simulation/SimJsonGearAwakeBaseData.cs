/*
 * Describes one awakening step of a gear and converts it to and from DRAROTEC JSON. The record
 * mixes scalars, a nested shortRecipe object, an array of recipe objects and two int arrays. The
 * reader handles each array with its own loop over the shared SysJsonReader, and the writer emits
 * fields in declaration order. SimJsonGearBaseData holds an array of these records in its awake
 * field.
 */
namespace Simulation
{
    /// <summary>
    /// Every array and object field starts non-null, so a reply that omits recipe, abilityIds,
    /// orbSlotOpen or shortRecipe still yields usable empty members.
    /// </summary>
    public class SimJsonGearAwakeBaseData
    {
        public SimJsonRecipeData[] recipe = new SimJsonRecipeData[0];
        public int abilityId;
        public int[] abilityIds = new int[0];
        public string abilityName = string.Empty;
        public string abilityDetail = string.Empty;
        public int gold;
        public bool isUltra;
        public SimJsonShortRecipeData shortRecipe = new SimJsonShortRecipeData();
        public int needExceedLimit;
        public long startTime;
        public int[] orbSlotOpen = new int[0];

        public SimJsonGearAwakeBaseData()
        { }
    }

    public class SimJsonGearAwakeBaseDataSerializer
    {
        static System.Collections.Generic.Dictionary<string, int> bkz;
        public SimJsonGearAwakeBaseDataSerializer() { }

        public static string Serialize(SimJsonGearAwakeBaseData __data)
        { return SerializeJsonData(__data).ToString(true, true); }

        /// <summary>
        /// Keys may arrive in any order, and each case reads exactly its own value; an ObjectBegin
        /// token is skipped, so the call may start before or after the opening brace.
        /// </summary>
        public static SimJsonGearAwakeBaseData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        { var __result = new SimJsonGearAwakeBaseData();
            for(;;) { var __token = __reader.GetToken();
                if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) { continue; }
                if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) { break; }
                if(__token.type == DRAROTEC.SysJsonToken.Type.End) { break; }
                switch(__token.GetString()) {
                    case "recipe":
                        // Recipe elements are objects: the loop's own token read consumes each
                        // element's opening brace, and SimJsonRecipeDataSerializer reads the rest
                        // of that element.
                        var toArray = new System.Collections.Generic.List<SimJsonRecipeData>();
                        for(;;) { var __token2 = __reader.GetToken();
                            if(__token2.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) { continue; }
                            if(__token2.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) { break; }
                            if(__token2.type == DRAROTEC.SysJsonToken.Type.End) { break; }
                            toArray.Add(SimJsonRecipeDataSerializer.DeserializeJsonReader(__reader));
                        }
                        __result.recipe = toArray.ToArray();
                        break;
                    case "abilityId":
                        __result.abilityId = (int)__reader.GetToken().GetLong();
                        break;
                    case "abilityIds":
                        var toArray2 = new System.Collections.Generic.List<int>();
                        for(;;) { var __token2 = __reader.GetToken();
                            if(__token2.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) { continue; }
                            if(__token2.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) { break; }
                            if(__token2.type == DRAROTEC.SysJsonToken.Type.End) { break; }
                            // For int arrays the element token itself carries the value, so no
                            // extra GetToken is made; [3,7] yields abilityIds of length 2 holding
                            // 3 and 7.
                            toArray2.Add((int)__token2.GetLong());
                        }
                        __result.abilityIds = toArray2.ToArray();
                        break;
                    case "abilityName":
                        __result.abilityName = __reader.GetToken().GetString();
                        break;
                    case "abilityDetail":
                        __result.abilityDetail = __reader.GetToken().GetString();
                        break;
                    case "gold":
                        __result.gold = (int)__reader.GetToken().GetLong();
                        break;
                    case "isUltra":
                        __result.isUltra = __reader.GetToken().GetBool();
                        break;
                    case "shortRecipe":
                        __result.shortRecipe = SimJsonShortRecipeDataSerializer.DeserializeJsonReader(__reader);
                        break;
                    case "needExceedLimit":
                        __result.needExceedLimit = (int)__reader.GetToken().GetLong();
                        break;
                    case "startTime":
                        // startTime keeps the full long from GetLong with no narrowing, so values
                        // outside the int range survive, unlike the int fields.
                        __result.startTime = __reader.GetToken().GetLong();
                        break;
                    case "orbSlotOpen":
                        var toArray3 = new System.Collections.Generic.List<int>();
                        // orbSlotOpen is parsed the same way as abilityIds; a missing key leaves
                        // the zero-length default.
                        for(;;) { var __token2 = __reader.GetToken();
                            if(__token2.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) { continue; }
                            if(__token2.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) { break; }
                            if(__token2.type == DRAROTEC.SysJsonToken.Type.End) { break; }
                            toArray3.Add((int)__token2.GetLong());
                        }
                        __result.orbSlotOpen = toArray3.ToArray();
                        break;
                    default:
                    DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGearAwakeBaseData", __token.GetString(), __reader);
                    break;
                }
            }
            return __result;
        }

        /// <summary>
        /// recipe elements and shortRecipe are built with SerializeJsonData, so they go in as
        /// dictionary nodes; ints and int array elements are widened to long.
        /// </summary>
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGearAwakeBaseData __data)
        { var __result = DRAROTEC.SysJsonData.CreateDictionary();
            // With an empty recipe array the loop body never runs, so the recipe key is never
            // accessed; the same holds for abilityIds and orbSlotOpen.
            foreach(var element1 in __data.recipe) {
                __result["recipe"].Add(SimJsonRecipeDataSerializer.SerializeJsonData(element1));
            }
            __result["abilityId"] = (DRAROTEC.SysJsonData)(long)__data.abilityId;
            foreach(var element2 in __data.abilityIds) {
                __result["abilityIds"].Add((DRAROTEC.SysJsonData)(long)element2);
            }
            __result["abilityName"] = (DRAROTEC.SysJsonData)__data.abilityName;
            __result["abilityDetail"] = (DRAROTEC.SysJsonData)__data.abilityDetail;
            __result["gold"] = (DRAROTEC.SysJsonData)(long)__data.gold;
            __result["isUltra"] = (DRAROTEC.SysJsonData)__data.isUltra;
            __result["shortRecipe"] = SimJsonShortRecipeDataSerializer.SerializeJsonData(__data.shortRecipe);
            __result["needExceedLimit"] = (DRAROTEC.SysJsonData)(long)__data.needExceedLimit;
            // startTime is already a long, so it is cast directly with no widening step.
            __result["startTime"] = (DRAROTEC.SysJsonData)__data.startTime;
            foreach(var element9 in __data.orbSlotOpen) {
                __result["orbSlotOpen"].Add((DRAROTEC.SysJsonData)(long)element9);
            }
            return __result;
        }
    }
}
