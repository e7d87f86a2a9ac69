//----------------------------------------------------------------------
// JsonバインダのT4テンプレート による自動生成です。
// 変更しても、下記ファイルが上書きされる事に注意してください。
// $/Develop/client/T4_DataBinder/cs/Data/CSharpCode.ttl
//----------------------------------------------------------------------
using System.Collections.Generic;

namespace Simulation
{
    //=========================================================================
    /** オプション：顔リスト取得に使われるJSONデータクラスのシリアライザです.
    */
    //=========================================================================
    public class SimJsonOptionFaceListSerializer
    {
        private static Dictionary<string, int> __dicHashFromSerializedMemberName;

        //----------------------------------------------------------------------
        /** SimJsonOptionFaceList型のオブジェクトをシリアライズします.
        */
        //----------------------------------------------------------------------
        public static string Serialize(SimJsonOptionFaceList __data)
        {
            // Builds the SysJsonData tree first and only then turns it into text, so any change to
            // the keys that get written belongs in SerializeJsonData.
            return SerializeJsonData(__data).ToString(true, true);
        }

        //----------------------------------------------------------------------
        /** DRAROTEC.SysJsonReaderからSimJsonOptionFaceList型にデシリアライズします.
        */
        //----------------------------------------------------------------------
        public static SimJsonOptionFaceList DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        {
            // Fields absent from the JSON keep the defaults set by the SimJsonOptionFaceList
            // constructor, so a partial response still produces an object.
            var __data = new SimJsonOptionFaceList();

            // Each pass reads one member name and then its value. Keys may arrive in any order,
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
                // Any token that passes the three checks above is taken as a member name; the
                // matching case reads the value token itself.
                var name = token.GetString();
                switch (name) {
                case "res":
                    // The number is read as long and narrowed to int. In the default unchecked
                    // context 2147483648 would become -2147483648.
                    __data.res = (int)__reader.GetToken().GetLong();
                    break;
                case "msg":
                    __data.msg = __reader.GetToken().GetString();
                    break;
                case "stat":
                    __data.stat = (int)__reader.GetToken().GetLong();
                    break;
                case "faces":
                {
                    // A list collects the elements because the count is unknown until ArrayEnd.
                    // For [{...},{...}] the loop skips ArrayBegin, reads one element per
                    // ObjectBegin, and stops at ArrayEnd; [] yields an empty array, not null.
                    var __tmp = new System.Collections.Generic.List<SimJsonFaceData>();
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
                            // The element's ObjectBegin was already consumed as element_token, so
                            // the element deserializer starts at its first member name and returns
                            // once it reads that element's ObjectEnd.
                            __tmp.Add(SimJsonFaceDataSerializer.DeserializeJsonReader(__reader));
                    }
                    __data.faces = __tmp.ToArray();
                }
                    break;
                default:
                    // Unknown keys go to CheckOptionParams together with this type's name and the
                    // reader; this method reads no value token for them itself.
                    DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonOptionFaceList", token.GetString(), __reader);
                    break;
               }
            } // for (;;)
            return __data;
        }

        //----------------------------------------------------------------------
        /** SimJsonOptionFaceList型のオブジェクトをJSON書き込みデータにシリアライズします.
        */
        //----------------------------------------------------------------------
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonOptionFaceList __data)
        {
            DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
            // Integers are widened to long, the same width GetLong returns when the data is read
            // back.
            __json_data["res"] = (long)__data.res;
            __json_data["msg"] = __data.msg;
            __json_data["stat"] = (long)__data.stat;
            // Each face is appended through the "faces" entry in array order; an empty array runs
            // the loop zero times.
            foreach (var element in __data.faces) {
                __json_data["faces"].Add(SimJsonFaceDataSerializer.SerializeJsonData(element));
            }
            return __json_data;
        }

    }
}
