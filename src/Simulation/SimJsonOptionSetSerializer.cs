//----------------------------------------------------------------------
// JsonバインダのT4テンプレート による自動生成です。
// 変更しても、下記ファイルが上書きされる事に注意してください。
// $/Develop/client/T4_DataBinder/cs/Data/CSharpCode.ttl
//----------------------------------------------------------------------
using System.Collections.Generic;

namespace Simulation
{
    //=========================================================================
    /** オプション変更に使われるJSONデータクラスのシリアライザです.
    */
    //=========================================================================
    public class SimJsonOptionSetSerializer
    {
        private static Dictionary<string, int> __dicHashFromSerializedMemberName;

        //----------------------------------------------------------------------
        /** SimJsonOptionSet型のオブジェクトをシリアライズします.
        */
        //----------------------------------------------------------------------
        public static string Serialize(SimJsonOptionSet __data)
        {
            // The tree built by SerializeJsonData is rendered to text here, so the key list lives
            // in one place.
            return SerializeJsonData(__data).ToString(true, true);
        }

        //----------------------------------------------------------------------
        /** DRAROTEC.SysJsonReaderからSimJsonOptionSet型にデシリアライズします.
        */
        //----------------------------------------------------------------------
        public static SimJsonOptionSet DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        {
            // res and stat start at 0 and msg starts empty; each key present in the JSON
            // overwrites its field.
            var __data = new SimJsonOptionSet();

            // Ends at ObjectEnd or at the end of the JSON, skipping a leading ObjectBegin; keys
            // can come in any order.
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
                // This token is taken as a key name, and the value token is read by the matching
                // case.
                var name = token.GetString();
                switch (name) {
                case "res":
                    // The long from GetLong is cast to int, so in the default unchecked context
                    // values outside int range wrap.
                    __data.res = (int)__reader.GetToken().GetLong();
                    break;
                case "msg":
                    __data.msg = __reader.GetToken().GetString();
                    break;
                case "stat":
                    __data.stat = (int)__reader.GetToken().GetLong();
                    break;
                default:
                    // Keys outside res, msg and stat are handed with the type name to
                    // CheckOptionParams; no value token is read for them here.
                    DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonOptionSet", token.GetString(), __reader);
                    break;
               }
            } // for (;;)
            return __data;
        }

        //----------------------------------------------------------------------
        /** SimJsonOptionSet型のオブジェクトをJSON書き込みデータにシリアライズします.
        */
        //----------------------------------------------------------------------
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonOptionSet __data)
        {
            DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
            // Written as long to match the GetLong used on reading. All three keys are written
            // every time, even when they still hold their defaults.
            __json_data["res"] = (long)__data.res;
            __json_data["msg"] = __data.msg;
            __json_data["stat"] = (long)__data.stat;
            return __json_data;
        }

    }
}
