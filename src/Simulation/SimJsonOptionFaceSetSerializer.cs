//----------------------------------------------------------------------
// JsonバインダのT4テンプレート による自動生成です。
// 変更しても、下記ファイルが上書きされる事に注意してください。
// $/Develop/client/T4_DataBinder/cs/Data/CSharpCode.ttl
//----------------------------------------------------------------------
using System.Collections.Generic;

namespace Simulation
{
    //=========================================================================
    /** オプション：顔変更に使われるJSONデータクラスのシリアライザです.
    */
    //=========================================================================
    public class SimJsonOptionFaceSetSerializer
    {
        private static Dictionary<string, int> __dicHashFromSerializedMemberName;

        //----------------------------------------------------------------------
        /** SimJsonOptionFaceSet型のオブジェクトをシリアライズします.
        */
        //----------------------------------------------------------------------
        public static string Serialize(SimJsonOptionFaceSet __data)
        {
            // The text is produced from the tree that SerializeJsonData builds, so both outputs
            // carry the same keys.
            return SerializeJsonData(__data).ToString(true, true);
        }

        //----------------------------------------------------------------------
        /** DRAROTEC.SysJsonReaderからSimJsonOptionFaceSet型にデシリアライズします.
        */
        //----------------------------------------------------------------------
        public static SimJsonOptionFaceSet DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        {
            // A fresh object with res and stat at 0 and msg empty; only keys found in the JSON
            // replace those values.
            var __data = new SimJsonOptionFaceSet();

            // Loops until ObjectEnd or the end of the JSON. A leading ObjectBegin is skipped, so
            // the method also works when the caller has already consumed it.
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
                // Whatever token is left here is treated as a key, and each case below pulls the
                // value token that follows it.
                var name = token.GetString();
                switch (name) {
                case "res":
                    // Read as long and then cast to int; in the default unchecked context a number
                    // outside int range wraps.
                    __data.res = (int)__reader.GetToken().GetLong();
                    break;
                case "msg":
                    __data.msg = __reader.GetToken().GetString();
                    break;
                case "stat":
                    __data.stat = (int)__reader.GetToken().GetLong();
                    break;
                default:
                    // Keys this type does not know go to CheckOptionParams along with the type
                    // name; no value token is read here for them.
                    DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonOptionFaceSet", token.GetString(), __reader);
                    break;
               }
            } // for (;;)
            return __data;
        }

        //----------------------------------------------------------------------
        /** SimJsonOptionFaceSet型のオブジェクトをJSON書き込みデータにシリアライズします.
        */
        //----------------------------------------------------------------------
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonOptionFaceSet __data)
        {
            DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
            // Numbers are written as long to match GetLong on the way back in. msg comes between
            // res and stat, and because the reader accepts keys in any order, that order does not
            // matter.
            __json_data["res"] = (long)__data.res;
            __json_data["msg"] = __data.msg;
            __json_data["stat"] = (long)__data.stat;
            return __json_data;
        }

    }
}
