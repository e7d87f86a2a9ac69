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
    public class SimJsonOrbDataSerializer
    {
        private static Dictionary<string, int> __dicHashFromSerializedMemberName;

        //----------------------------------------------------------------------
        /** SimJsonOrbData型のオブジェクトをシリアライズします.
        */
        //----------------------------------------------------------------------
        public static string Serialize(SimJsonOrbData __data)
        {
            // Renders SerializeJsonData's tree as text; all five keys are written every time.
            return SerializeJsonData(__data).ToString(true, true);
        }

        //----------------------------------------------------------------------
        /** DRAROTEC.SysJsonReaderからSimJsonOrbData型にデシリアライズします.
        */
        //----------------------------------------------------------------------
        public static SimJsonOrbData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        {
            // All numbers start at 0 and isNew at false until matching keys are read.
            var __data = new SimJsonOrbData();

            // Reads name/value pairs until ObjectEnd or the end of the input. A leading
            // ObjectBegin is skipped, and the last occurrence of a repeated key wins.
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
                // The current token is treated as a key, and each case then reads the single value
                // token after it.
                var name = token.GetString();
                switch (name) {
                case "id":
                    // Read as long and cast to int; in the default unchecked context a number
                    // outside int range wraps, as it does for level and slotLevel.
                    __data.id = (int)__reader.GetToken().GetLong();
                    break;
                case "uniqueId":
                    // Kept at full long width, with no narrowing.
                    __data.uniqueId = __reader.GetToken().GetLong();
                    break;
                case "isNew":
                    // Read as a boolean token through GetBool.
                    __data.isNew = __reader.GetToken().GetBool();
                    break;
                case "level":
                    __data.level = (int)__reader.GetToken().GetLong();
                    break;
                case "slotLevel":
                    __data.slotLevel = (int)__reader.GetToken().GetLong();
                    break;
                default:
                    // Unrecognised keys are forwarded with the type name and the reader to
                    // CheckOptionParams; this method does not read their values.
                    DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonOrbData", token.GetString(), __reader);
                    break;
               }
            } // for (;;)
            return __data;
        }

        //----------------------------------------------------------------------
        /** SimJsonOrbData型のオブジェクトをJSON書き込みデータにシリアライズします.
        */
        //----------------------------------------------------------------------
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonOrbData __data)
        {
            DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
            __json_data["id"] = (long)__data.id;
            // Written as long without a cast; the int fields are widened to long to match the
            // GetLong read.
            __json_data["uniqueId"] = __data.uniqueId;
            __json_data["isNew"] = __data.isNew;
            __json_data["level"] = (long)__data.level;
            __json_data["slotLevel"] = (long)__data.slotLevel;
            return __json_data;
        }

    }
}
