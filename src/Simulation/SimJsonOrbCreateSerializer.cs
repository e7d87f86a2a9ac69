//----------------------------------------------------------------------
// JsonバインダのT4テンプレート による自動生成です。
// 変更しても、下記ファイルが上書きされる事に注意してください。
// $/Develop/client/T4_DataBinder/cs/Data/CSharpCode.ttl
//----------------------------------------------------------------------
using System.Collections.Generic;

namespace Simulation
{
    //=========================================================================
    /** オーブ生成に使われるJSONデータクラスのシリアライザです.
    */
    //=========================================================================
    public class SimJsonOrbCreateSerializer
    {
        private static Dictionary<string, int> __dicHashFromSerializedMemberName;

        //----------------------------------------------------------------------
        /** SimJsonOrbCreate型のオブジェクトをシリアライズします.
        */
        //----------------------------------------------------------------------
        public static string Serialize(SimJsonOrbCreate __data)
        {
            // Turns the tree from SerializeJsonData into text, so uniqueId is written at full long
            // width.
            return SerializeJsonData(__data).ToString(true, true);
        }

        //----------------------------------------------------------------------
        /** DRAROTEC.SysJsonReaderからSimJsonOrbCreate型にデシリアライズします.
        */
        //----------------------------------------------------------------------
        public static SimJsonOrbCreate DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        {
            // res, stat and uniqueId start at 0 and msg starts empty; keys present in the JSON
            // overwrite them.
            var __data = new SimJsonOrbCreate();

            // Runs until ObjectEnd or the end of the input, skipping a leading ObjectBegin. Keys
            // may come in any order, and a duplicate overwrites.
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
                // The remaining token is taken as a key; its value is the next token, read in the
                // matching case.
                var name = token.GetString();
                switch (name) {
                case "res":
                    // res and stat are narrowed from long to int, so in the default unchecked
                    // context out-of-range values wrap.
                    __data.res = (int)__reader.GetToken().GetLong();
                    break;
                case "msg":
                    __data.msg = __reader.GetToken().GetString();
                    break;
                case "stat":
                    __data.stat = (int)__reader.GetToken().GetLong();
                    break;
                case "uniqueId":
                    // Unlike res and stat, this value is not cast, so a value such as 4294967297
                    // is kept as it is.
                    __data.uniqueId = __reader.GetToken().GetLong();
                    break;
                default:
                    // Any key besides the four handled above goes to CheckOptionParams with the
                    // type name; no value token is read for it here.
                    DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonOrbCreate", token.GetString(), __reader);
                    break;
               }
            } // for (;;)
            return __data;
        }

        //----------------------------------------------------------------------
        /** SimJsonOrbCreate型のオブジェクトをJSON書き込みデータにシリアライズします.
        */
        //----------------------------------------------------------------------
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonOrbCreate __data)
        {
            DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
            __json_data["res"] = (long)__data.res;
            __json_data["msg"] = __data.msg;
            __json_data["stat"] = (long)__data.stat;
            // Stored as long with no cast, unlike the int fields above.
            __json_data["uniqueId"] = __data.uniqueId;
            return __json_data;
        }

    }
}
