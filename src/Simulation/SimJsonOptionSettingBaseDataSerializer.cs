//----------------------------------------------------------------------
// JsonバインダのT4テンプレート による自動生成です。
// 変更しても、下記ファイルが上書きされる事に注意してください。
// $/Develop/client/T4_DataBinder/cs/Data/CSharpCode.ttl
//----------------------------------------------------------------------
using System.Collections.Generic;

namespace Simulation
{
    //=========================================================================
    /** オプション設定基本データクラスに使われるJSONデータクラスのシリアライザです.
    */
    //=========================================================================
    public class SimJsonOptionSettingBaseDataSerializer
    {
        private static Dictionary<string, int> __dicHashFromSerializedMemberName;

        //----------------------------------------------------------------------
        /** SimJsonOptionSettingBaseData型のオブジェクトをシリアライズします.
        */
        //----------------------------------------------------------------------
        public static string Serialize(SimJsonOptionSettingBaseData __data)
        {
            // Renders the SysJsonData tree from SerializeJsonData as text, so both outputs carry
            // the same five keys.
            return SerializeJsonData(__data).ToString(true, true);
        }

        //----------------------------------------------------------------------
        /** DRAROTEC.SysJsonReaderからSimJsonOptionSettingBaseData型にデシリアライズします.
        */
        //----------------------------------------------------------------------
        public static SimJsonOptionSettingBaseData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        {
            // A new object whose three strings are empty and two ints are 0 until the matching
            // keys are read.
            var __data = new SimJsonOptionSettingBaseData();

            // Reads name/value pairs until ObjectEnd or the end of the input. A leading
            // ObjectBegin is skipped, the order of keys is free, and a later duplicate wins.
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
                // Any other token is taken as the key; the case below then reads the value token
                // that belongs to it.
                var name = token.GetString();
                switch (name) {
                case "id":
                    // GetLong result cast to int; 2147483648 would wrap to -2147483648 in the
                    // default unchecked context.
                    __data.id = (int)__reader.GetToken().GetLong();
                    break;
                case "name":
                    // String values are taken as GetString returns them, and the same holds for
                    // title and msg below.
                    __data.name = __reader.GetToken().GetString();
                    break;
                case "initVal":
                    __data.initVal = (int)__reader.GetToken().GetLong();
                    break;
                case "title":
                    __data.title = __reader.GetToken().GetString();
                    break;
                case "msg":
                    __data.msg = __reader.GetToken().GetString();
                    break;
                default:
                    // Keys other than the five handled above go to CheckOptionParams with the type
                    // name and the reader; this method reads no value for them.
                    DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonOptionSettingBaseData", token.GetString(), __reader);
                    break;
               }
            } // for (;;)
            return __data;
        }

        //----------------------------------------------------------------------
        /** SimJsonOptionSettingBaseData型のオブジェクトをJSON書き込みデータにシリアライズします.
        */
        //----------------------------------------------------------------------
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonOptionSettingBaseData __data)
        {
            DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
            // The ints are written as long so that the GetLong read matches. The keys follow the
            // same order as the fields.
            __json_data["id"] = (long)__data.id;
            __json_data["name"] = __data.name;
            __json_data["initVal"] = (long)__data.initVal;
            __json_data["title"] = __data.title;
            __json_data["msg"] = __data.msg;
            return __json_data;
        }

    }
}
