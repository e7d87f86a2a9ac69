//----------------------------------------------------------------------
// JsonバインダのT4テンプレート による自動生成です。
// 変更しても、下記ファイルが上書きされる事に注意してください。
// $/Develop/client/T4_DataBinder/cs/Data/CSharpCode.ttl
//----------------------------------------------------------------------
namespace Simulation
{
    //=========================================================================
    /** オプション：顔変更 JSONデータクラス.
    */
    //=========================================================================
    public class SimJsonOptionFaceSet
    {
        /// <summary>
        /// Result code taken from "res"; it is 0 when the response leaves it out.
        /// </summary>
        public int res;
        /// <summary>
        /// Status value from "stat", which also defaults to 0.
        /// </summary>
        public int stat;
        /// <summary>
        /// Empty rather than null until a "msg" value is assigned.
        /// </summary>
        public string msg = string.Empty;
        /// [コンストラクタ]
        public SimJsonOptionFaceSet()
        {
        }
    }
}
