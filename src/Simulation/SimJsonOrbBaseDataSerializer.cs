//----------------------------------------------------------------------
// JsonバインダのT4テンプレート による自動生成です。
// 変更しても、下記ファイルが上書きされる事に注意してください。
// $/Develop/client/T4_DataBinder/cs/Data/CSharpCode.ttl
//----------------------------------------------------------------------
using System.Collections.Generic;

namespace Simulation
{
    //=========================================================================
    /** オーブ情報クラスに使われるJSONデータクラスのシリアライザです.
    */
    //=========================================================================
    public class SimJsonOrbBaseDataSerializer
    {
        private static Dictionary<string, int> __dicHashFromSerializedMemberName;

        //----------------------------------------------------------------------
        /** SimJsonOrbBaseData型のオブジェクトをシリアライズします.
        */
        //----------------------------------------------------------------------
        public static string Serialize(SimJsonOrbBaseData __data)
        {
            // Text output is generated from the tree that SerializeJsonData builds, nested level
            // and evolution objects included.
            return SerializeJsonData(__data).ToString(true, true);
        }

        //----------------------------------------------------------------------
        /** DRAROTEC.SysJsonReaderからSimJsonOrbBaseData型にデシリアライズします.
        */
        //----------------------------------------------------------------------
        public static SimJsonOrbBaseData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        {
            // level starts empty and evolution starts as a default object; each key found in the
            // JSON replaces its field.
            var __data = new SimJsonOrbBaseData();

            // Consumes name/value pairs until ObjectEnd or the end of the JSON. Key order is free,
            // and a repeated key overwrites the earlier value.
            for (;;) {
                var token = __reader.GetToken();
                if (token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) {
                    // オブジェクト開始。
                    continue;
                }else if(token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) {
                    // オブジェクト終了.
                    break;
                }else if(token.type == DRAROTEC.SysJsonToken.Type.End) {
                    // Json終端.
                    break;
                }
                // Any token that reaches this point is used as the member name; each case reads
                // its own value token.
                var name = token.GetString();
                switch (name) {
                case "id":
                    // Integer fields are read as long and cast to int, so in the default unchecked
                    // context values outside int range wrap.
                    __data.id = (int)__reader.GetToken().GetLong();
                    break;
                case "texid":
                    __data.texid = (int)__reader.GetToken().GetLong();
                    break;
                case "name":
                    __data.name = __reader.GetToken().GetString();
                    break;
                case "rarity":
                    __data.rarity = (int)__reader.GetToken().GetLong();
                    break;
                case "property":
                    __data.property = (int)__reader.GetToken().GetLong();
                    break;
                case "category":
                    __data.category = (int)__reader.GetToken().GetLong();
                    break;
                case "parts":
                    __data.parts = (int)__reader.GetToken().GetLong();
                    break;
                case "level":
                {
                    // A list gathers the level entries until ArrayEnd. For [{...},{...},{...}]
                    // three elements are read, and [] leaves a zero-length array.
                    var __tmp = new System.Collections.Generic.List<SimJsonOrbLevelBaseData>();
                    for (;;) {
                        var element_token = __reader.GetToken();
                        if (element_token.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) {
                            // 配列開始。
                            continue;
                        }else if(element_token.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) {
                            // 配列終了。
                            break;
                        }else if (element_token.type == DRAROTEC.SysJsonToken.Type.End) {
                            // Json終端.
                            break;
                        }
                            // The loop has already consumed the element's ObjectBegin as
                            // element_token, so the nested deserializer starts at the first member
                            // name and stops at that element's ObjectEnd.
                            __tmp.Add(SimJsonOrbLevelBaseDataSerializer.DeserializeJsonReader(__reader));
                    }
                    __data.level = __tmp.ToArray();
                }
                    break;
                case "evolution":
                    // No value token is taken here: the nested deserializer reads the object's
                    // tokens itself, skipping its ObjectBegin and stopping at its ObjectEnd, so
                    // the outer loop picks up again at the next key.
                    __data.evolution = SimJsonOrbEvolutionBaseDataSerializer.DeserializeJsonReader(__reader);
                    break;
                case "type":
                    __data.type = (int)__reader.GetToken().GetLong();
                    break;
                case "isGacha":
                    // Boolean keys are read with GetBool, and isExtra and isUniqOnGear below
                    // follow the same pattern.
                    __data.isGacha = __reader.GetToken().GetBool();
                    break;
                case "isExtra":
                    __data.isExtra = __reader.GetToken().GetBool();
                    break;
                case "isUniqOnGear":
                    __data.isUniqOnGear = __reader.GetToken().GetBool();
                    break;
                default:
                    // Unknown keys go to CheckOptionParams with the type name and the reader; no
                    // value token is read for them here.
                    DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonOrbBaseData", token.GetString(), __reader);
                    break;
               }
            } // for (;;)
            return __data;
        }

        //----------------------------------------------------------------------
        /** SimJsonOrbBaseData型のオブジェクトをJSON書き込みデータにシリアライズします.
        */
        //----------------------------------------------------------------------
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonOrbBaseData __data)
        {
            DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
            __json_data["id"] = (long)__data.id;
            __json_data["texid"] = (long)__data.texid;
            __json_data["name"] = __data.name;
            __json_data["rarity"] = (long)__data.rarity;
            __json_data["property"] = (long)__data.property;
            __json_data["category"] = (long)__data.category;
            __json_data["parts"] = (long)__data.parts;
            // Each level entry is appended through the "level" entry in array order; an empty
            // array adds none.
            foreach (var element in __data.level) {
                __json_data["level"].Add(SimJsonOrbLevelBaseDataSerializer.SerializeJsonData(element));
            }
            // evolution is written as a nested dictionary built by its own serializer, matching
            // the nested read above.
            __json_data["evolution"] = SimJsonOrbEvolutionBaseDataSerializer.SerializeJsonData(__data.evolution);
            __json_data["type"] = (long)__data.type;
            // Booleans are stored directly, with no widening as the ints get.
            __json_data["isGacha"] = __data.isGacha;
            __json_data["isExtra"] = __data.isExtra;
            __json_data["isUniqOnGear"] = __data.isUniqOnGear;
            return __json_data;
        }

    }
}
