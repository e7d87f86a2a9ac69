/*
 * Converts quest result data between SimJsonQuestResultData objects and the SysJsonData and
 * SysJsonReader JSON types. DeserializeJsonReader pulls tokens from a reader one at a time and
 * matches each key against a fixed set of field names. It reads the value that follows each key,
 * and hands nested objects and arrays to the serializers of their element types. All nested calls
 * read from the same reader, so the outer loop continues from wherever they stop.
 * SerializeJsonData goes the other way and builds a dictionary node, and Serialize turns that node
 * into text.
 */
using DRAROTEC;

namespace Simulation {
public class SimJsonQuestResultDataSerializer {

    public SimJsonQuestResultDataSerializer() { }
    
    /// <summary>
    /// Returns the text of the node built by SerializeJsonData; the two flags passed to ToString
    /// belong to SysJsonData, and every serializer here passes the same pair.
    /// </summary>
    public static string Serialize(SimJsonQuestResultData __data) {
        return SerializeJsonData(__data).ToString(true, true);
    }
    
    /// <summary>
    /// Reads one object's keys and returns a new instance with the matched fields filled in. Keys
    /// may arrive in any order. A key that appears twice is assigned twice, so the later value
    /// wins. A field whose key never appears keeps the value the SimJsonQuestResultData constructor
    /// gave it.
    /// </summary>
    public static SimJsonQuestResultData DeserializeJsonReader(SysJsonReader __reader) {
        SimJsonQuestResultData __data = new SimJsonQuestResultData();
        // The opening brace is skipped, and either the closing brace or the end of input stops the
        // loop, so input that ends early returns whatever was read so far.
        for (;;) {
            SysJsonToken token = __reader.GetToken();
            if (token.type == SysJsonToken.Type.ObjectBegin) {
                continue;
            }
            if (token.type == SysJsonToken.Type.ObjectEnd) {
                break;
            }
            if (token.type == SysJsonToken.Type.End) {
                break;
            }
            // Any other token is taken as a key name; the matching case must consume exactly its
            // value, so that the next iteration reads the following key.
            string id = token.GetString();
            switch (id) {
            
            case "questId" :
                // Numbers are read as long and narrowed to int with an explicit cast, so a value
                // outside the int range does not come through as sent; every int field below works
                // the same way.
                __data.questId = (int)__reader.GetToken().GetLong();
                break;
            
            case "gold" :
                __data.gold = (int)__reader.GetToken().GetLong();
                break;
            
            case "exp" :
                __data.exp = (int)__reader.GetToken().GetLong();
                break;
            
            case "guildExp" :
                __data.guildExp = (int)__reader.GetToken().GetLong();
                break;
            
            case "beforeLevel" :
                __data.beforeLevel = (int)__reader.GetToken().GetLong();
                break;
            
            case "beforeExp" :
                __data.beforeExp = (int)__reader.GetToken().GetLong();
                break;
            
            case "beforeExpNext" :
                __data.beforeExpNext = (int)__reader.GetToken().GetLong();
                break;
            
            case "afterLevel" :
                __data.afterLevel = (int)__reader.GetToken().GetLong();
                break;
            
            case "afterExp" :
                __data.afterExp = (int)__reader.GetToken().GetLong();
                break;
            
            case "afterExpNext" :
                __data.afterExpNext = (int)__reader.GetToken().GetLong();
                break;
            
            case "staminaMaxUp" :
                __data.staminaMaxUp = (int)__reader.GetToken().GetLong();
                break;
            
            case "costMaxUp" :
                __data.costMaxUp = (int)__reader.GetToken().GetLong();
                break;
            
            case "friendMaxUp" :
                __data.friendMaxUp = (int)__reader.GetToken().GetLong();
                break;
            
            case "bossReward" :
                // A single nested object is read by its own serializer from this same reader; no
                // token is taken here first, so that serializer starts at the value's opening
                // token.
                __data.bossReward = SimJsonMultiRewardDataSerializer.DeserializeJsonReader(__reader);
                break;
            
            case "compReward" :
                __data.compReward = SimJsonRewardDataSerializer.DeserializeJsonReader(__reader);
                break;
            
            case "dayReward" :
                __data.dayReward = SimJsonRewardDataSerializer.DeserializeJsonReader(__reader);
                break;
            
            case "advReward" :
            {
                // The first token read is the opening bracket and is skipped. Each later token,
                // other than a closing bracket or end of input, is consumed here before one
                // element is read. For an array of two objects, the consumed tokens are the two
                // opening braces, so two elements are added and the closing bracket ends the loop.
                // An empty array gives an empty result.
                System.Collections.Generic.List<SimJsonRewardData> __list = new System.Collections.Generic.List<SimJsonRewardData>();
                for (;;) {
                    SysJsonToken tk = __reader.GetToken();
                    if (tk.type == SysJsonToken.Type.ArrayBegin) {
                        continue;
                    }
                    if (tk.type == SysJsonToken.Type.ArrayEnd) {
                        break;
                    }
                    if (tk.type == SysJsonToken.Type.End) {
                        break;
                    }
                    __list.Add(SimJsonRewardDataSerializer.DeserializeJsonReader(__reader));
                }
                // ToArray copies the list into a new array, which replaces the field's earlier
                // array rather than appending to it.
                __data.advReward = __list.ToArray();
                break;
            }
            
            case "dropItems" :
            {
                // Same array loop as advReward, filling dropItems with reward elements.
                System.Collections.Generic.List<SimJsonRewardData> __list = new System.Collections.Generic.List<SimJsonRewardData>();
                for (;;) {
                    SysJsonToken tk = __reader.GetToken();
                    if (tk.type == SysJsonToken.Type.ArrayBegin) {
                        continue;
                    }
                    if (tk.type == SysJsonToken.Type.ArrayEnd) {
                        break;
                    }
                    if (tk.type == SysJsonToken.Type.End) {
                        break;
                    }
                    __list.Add(SimJsonRewardDataSerializer.DeserializeJsonReader(__reader));
                }
                __data.dropItems = __list.ToArray();
                break;
            }
            
            case "gearPresentNum" :
                __data.gearPresentNum = (int)__reader.GetToken().GetLong();
                break;
            
            case "scenario" :
                __data.scenario = __reader.GetToken().GetString();
                break;
            
            case "stranger" :
            {
                // Same array loop, but each element is read as a player record by
                // SimJsonPlayerDataSerializer.
                System.Collections.Generic.List<SimJsonPlayerData> __list = new System.Collections.Generic.List<SimJsonPlayerData>();
                for (;;) {
                    SysJsonToken tk = __reader.GetToken();
                    if (tk.type == SysJsonToken.Type.ArrayBegin) {
                        continue;
                    }
                    if (tk.type == SysJsonToken.Type.ArrayEnd) {
                        break;
                    }
                    if (tk.type == SysJsonToken.Type.End) {
                        break;
                    }
                    __list.Add(SimJsonPlayerDataSerializer.DeserializeJsonReader(__reader));
                }
                __data.stranger = __list.ToArray();
                break;
            }
            
            case "firstFaceBonus" :
            {
                // Same array loop, with elements read by SimJsonFirstFaceBonusDataSerializer.
                System.Collections.Generic.List<SimJsonFirstFaceBonusData> __list = new System.Collections.Generic.List<SimJsonFirstFaceBonusData>();
                for (;;) {
                    SysJsonToken tk = __reader.GetToken();
                    if (tk.type == SysJsonToken.Type.ArrayBegin) {
                        continue;
                    }
                    if (tk.type == SysJsonToken.Type.ArrayEnd) {
                        break;
                    }
                    if (tk.type == SysJsonToken.Type.End) {
                        break;
                    }
                    __list.Add(SimJsonFirstFaceBonusDataSerializer.DeserializeJsonReader(__reader));
                }
                __data.firstFaceBonus = __list.ToArray();
                break;
            }
            
            case "clearTime" :
                __data.clearTime = (int)__reader.GetToken().GetLong();
                break;
            
            case "bestTime" :
                __data.bestTime = (int)__reader.GetToken().GetLong();
                break;
            
            case "bestTimeGuildMember" :
                __data.bestTimeGuildMember = (int)__reader.GetToken().GetLong();
                break;
            
            case "isNewRecord" :
                // Boolean fields read their value token with GetBool; every is-prefixed field
                // below follows this pattern.
                __data.isNewRecord = __reader.GetToken().GetBool();
                break;
            
            case "isContinue" :
                __data.isContinue = __reader.GetToken().GetBool();
                break;
            
            case "isNoContinueBonus" :
                __data.isNoContinueBonus = __reader.GetToken().GetBool();
                break;
            
            case "noContinueGold" :
                __data.noContinueGold = (int)__reader.GetToken().GetLong();
                break;
            
            case "noContinueReward" :
            {
                System.Collections.Generic.List<SimJsonRewardData> __list = new System.Collections.Generic.List<SimJsonRewardData>();
                for (;;) {
                    SysJsonToken tk = __reader.GetToken();
                    if (tk.type == SysJsonToken.Type.ArrayBegin) {
                        continue;
                    }
                    if (tk.type == SysJsonToken.Type.ArrayEnd) {
                        break;
                    }
                    if (tk.type == SysJsonToken.Type.End) {
                        break;
                    }
                    __list.Add(SimJsonRewardDataSerializer.DeserializeJsonReader(__reader));
                }
                __data.noContinueReward = __list.ToArray();
                break;
            }
            
            case "isTimeBonus" :
                __data.isTimeBonus = __reader.GetToken().GetBool();
                break;
            
            case "isClearTimeBonus" :
                __data.isClearTimeBonus = __reader.GetToken().GetBool();
                break;
            
            case "timeColor" :
                __data.timeColor = (int)__reader.GetToken().GetLong();
                break;
            
            case "timeGrade" :
                __data.timeGrade = (int)__reader.GetToken().GetLong();
                break;
            
            case "timeBonusGold" :
                __data.timeBonusGold = (int)__reader.GetToken().GetLong();
                break;
            
            case "timeBonusReward" :
            {
                System.Collections.Generic.List<SimJsonRewardData> __list = new System.Collections.Generic.List<SimJsonRewardData>();
                for (;;) {
                    SysJsonToken tk = __reader.GetToken();
                    if (tk.type == SysJsonToken.Type.ArrayBegin) {
                        continue;
                    }
                    if (tk.type == SysJsonToken.Type.ArrayEnd) {
                        break;
                    }
                    if (tk.type == SysJsonToken.Type.End) {
                        break;
                    }
                    __list.Add(SimJsonRewardDataSerializer.DeserializeJsonReader(__reader));
                }
                __data.timeBonusReward = __list.ToArray();
                break;
            }
            
            case "supportItem" :
                // supportItem is one nested object and is read like bossReward, starting at its
                // opening token.
                __data.supportItem = SimJsonResultSupportItemDataSerializer.DeserializeJsonReader(__reader);
                break;
            
            case "isPremiumMultiGold" :
                __data.isPremiumMultiGold = __reader.GetToken().GetBool();
                break;
            
            case "isPremiumMultiReward" :
                __data.isPremiumMultiReward = __reader.GetToken().GetBool();
                break;
            
            case "isGearCategoryBonus" :
                __data.isGearCategoryBonus = __reader.GetToken().GetBool();
                break;
            
            default :
                // Keys not matched above are passed, together with this type's name and the
                // reader, to SysJsonUtil.CheckOptionParams; the loop reads the next token after it
                // returns.
                SysJsonUtil.CheckOptionParams("SimJsonQuestResultData", token.GetString(), __reader);
                break;
            }
        }
        // Reached once the object's closing brace or the end of input has been read.
        return __data;
    }
    
    /// <summary>
    /// Builds a dictionary node containing every field, in a fixed order. Nested objects are built
    /// as nested SysJsonData nodes.
    /// </summary>
    public static SysJsonData SerializeJsonData(SimJsonQuestResultData __data) {
        SysJsonData __json = SysJsonData.CreateDictionary();
        // Scalar fields become nodes through SysJsonData's explicit conversions from int, bool and
        // string.
        __json["questId"] = (SysJsonData)__data.questId;
        __json["gold"] = (SysJsonData)__data.gold;
        __json["exp"] = (SysJsonData)__data.exp;
        __json["guildExp"] = (SysJsonData)__data.guildExp;
        __json["beforeLevel"] = (SysJsonData)__data.beforeLevel;
        __json["beforeExp"] = (SysJsonData)__data.beforeExp;
        __json["beforeExpNext"] = (SysJsonData)__data.beforeExpNext;
        __json["afterLevel"] = (SysJsonData)__data.afterLevel;
        __json["afterExp"] = (SysJsonData)__data.afterExp;
        __json["afterExpNext"] = (SysJsonData)__data.afterExpNext;
        __json["staminaMaxUp"] = (SysJsonData)__data.staminaMaxUp;
        __json["costMaxUp"] = (SysJsonData)__data.costMaxUp;
        __json["friendMaxUp"] = (SysJsonData)__data.friendMaxUp;
        __json["bossReward"] =  SimJsonMultiRewardDataSerializer.SerializeJsonData(__data.bossReward);
        __json["compReward"] =  SimJsonRewardDataSerializer.SerializeJsonData(__data.compReward);
        __json["dayReward"] =  SimJsonRewardDataSerializer.SerializeJsonData(__data.dayReward);
        // Each array adds one node per element to the entry under its key. That key is referenced
        // only inside the loop, so for an empty array this method never touches it. A null array
        // makes foreach throw a NullReferenceException, so every array field must be non-null.
        foreach(SimJsonRewardData tmp in __data.advReward) {
            __json["advReward"].Add( SimJsonRewardDataSerializer.SerializeJsonData(tmp));
        }
        foreach(SimJsonRewardData tmp in __data.dropItems) {
            __json["dropItems"].Add( SimJsonRewardDataSerializer.SerializeJsonData(tmp));
        }
        __json["gearPresentNum"] = (SysJsonData)__data.gearPresentNum;
        __json["scenario"] = (SysJsonData)__data.scenario;
        foreach(SimJsonPlayerData tmp in __data.stranger) {
            __json["stranger"].Add( SimJsonPlayerDataSerializer.SerializeJsonData(tmp));
        }
        foreach(SimJsonFirstFaceBonusData tmp in __data.firstFaceBonus) {
            __json["firstFaceBonus"].Add( SimJsonFirstFaceBonusDataSerializer.SerializeJsonData(tmp));
        }
        __json["clearTime"] = (SysJsonData)__data.clearTime;
        __json["bestTime"] = (SysJsonData)__data.bestTime;
        __json["bestTimeGuildMember"] = (SysJsonData)__data.bestTimeGuildMember;
        __json["isNewRecord"] = (SysJsonData)__data.isNewRecord;
        __json["isContinue"] = (SysJsonData)__data.isContinue;
        __json["isNoContinueBonus"] = (SysJsonData)__data.isNoContinueBonus;
        __json["noContinueGold"] = (SysJsonData)__data.noContinueGold;
        // Same per-element pattern for noContinueReward; an empty array leaves its key untouched
        // here.
        foreach(SimJsonRewardData tmp in __data.noContinueReward) {
            __json["noContinueReward"].Add( SimJsonRewardDataSerializer.SerializeJsonData(tmp));
        }
        __json["isTimeBonus"] = (SysJsonData)__data.isTimeBonus;
        __json["isClearTimeBonus"] = (SysJsonData)__data.isClearTimeBonus;
        __json["timeColor"] = (SysJsonData)__data.timeColor;
        __json["timeGrade"] = (SysJsonData)__data.timeGrade;
        __json["timeBonusGold"] = (SysJsonData)__data.timeBonusGold;
        foreach(SimJsonRewardData tmp in __data.timeBonusReward) {
            __json["timeBonusReward"].Add( SimJsonRewardDataSerializer.SerializeJsonData(tmp));
        }
        // supportItem is passed straight to its serializer, like the other single nested objects.
        __json["supportItem"] =  SimJsonResultSupportItemDataSerializer.SerializeJsonData(__data.supportItem);
        __json["isPremiumMultiGold"] = (SysJsonData)__data.isPremiumMultiGold;
        __json["isPremiumMultiReward"] = (SysJsonData)__data.isPremiumMultiReward;
        __json["isGearCategoryBonus"] = (SysJsonData)__data.isGearCategoryBonus;
        return __json;
    }
}
}
