//----------------------------------------------------------------------
// JsonバインダのT4テンプレート による自動生成です。
// 変更しても、下記ファイルが上書きされる事に注意してください。
// $/Develop/client/T4_DataBinder/cs/Data/CSharpCode.ttl
//----------------------------------------------------------------------
using System.Collections.Generic;

namespace Simulation
{
    //=========================================================================
    /** オプション：全て取得に使われるJSONデータクラスのシリアライザです.
    */
    //=========================================================================
    public class SimJsonOptionGetSerializer
    {
        private static Dictionary<string, int> __dicHashFromSerializedMemberName;

        //----------------------------------------------------------------------
        /** SimJsonOptionGet型のオブジェクトをシリアライズします.
        */
        //----------------------------------------------------------------------
        public static string Serialize(SimJsonOptionGet __data)
        {
            // Converts the tree from SerializeJsonData to text; change the keys there, not here.
            return SerializeJsonData(__data).ToString(true, true);
        }

        //----------------------------------------------------------------------
        /** DRAROTEC.SysJsonReaderからSimJsonOptionGet型にデシリアライズします.
        */
        //----------------------------------------------------------------------
        public static SimJsonOptionGet DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        {
            // Starts from the constructor defaults, so param_array is a zero-length array unless
            // the JSON supplies one.
            var __data = new SimJsonOptionGet();

            // Reads name/value pairs until ObjectEnd or the end of the input. The order of keys is
            // free, and a duplicate key overwrites the earlier value.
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
                // A token that is not ObjectBegin, ObjectEnd or End is used as the member name;
                // its value is fetched inside the case.
                var name = token.GetString();
                switch (name) {
                case "res":
                    // GetLong result narrowed to int; a value of 4294967297 would end up as 1 in
                    // the default unchecked context.
                    __data.res = (int)__reader.GetToken().GetLong();
                    break;
                case "msg":
                    __data.msg = __reader.GetToken().GetString();
                    break;
                case "stat":
                    __data.stat = (int)__reader.GetToken().GetLong();
                    break;
                case "param_array":
                {
                    // Elements are buffered in a list because the array length is only known at
                    // ArrayEnd. [] gives a zero-length array, and an unfinished array stops at End
                    // with the elements read so far.
                    var __tmp = new System.Collections.Generic.List<SimJsonOptionData>();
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
                            // element_token has already taken the element's ObjectBegin, so
                            // SimJsonOptionDataSerializer starts at the first member name and
                            // returns after the element's ObjectEnd.
                            __tmp.Add(SimJsonOptionDataSerializer.DeserializeJsonReader(__reader));
                    }
                    __data.param_array = __tmp.ToArray();
                }
                    break;
                default:
                    // An unrecognised key is passed with the type name and the reader to
                    // CheckOptionParams; this method consumes no value for it.
                    DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonOptionGet", token.GetString(), __reader);
                    break;
               }
            } // for (;;)
            return __data;
        }

        //----------------------------------------------------------------------
        /** SimJsonOptionGet型のオブジェクトをJSON書き込みデータにシリアライズします.
        */
        //----------------------------------------------------------------------
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonOptionGet __data)
        {
            DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
            // Widened to long so the number matches the GetLong read used during deserialization.
            __json_data["res"] = (long)__data.res;
            __json_data["msg"] = __data.msg;
            __json_data["stat"] = (long)__data.stat;
            // One SimJsonOptionDataSerializer result is appended per element, in array order; a
            // zero-length array adds nothing.
            foreach (var element in __data.param_array) {
                __json_data["param_array"].Add(SimJsonOptionDataSerializer.SerializeJsonData(element));
            }
            return __json_data;
        }

    }
}
