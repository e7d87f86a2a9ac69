//----------------------------------------------------------------------
// JsonバインダのT4テンプレート による自動生成です。
// 変更しても、下記ファイルが上書きされる事に注意してください。
// $/Develop/client/T4_DataBinder/cs/Data/CSharpCode.ttl
//----------------------------------------------------------------------
namespace Simulation
{
    //=========================================================================
    /** オプション変更 JSONデータクラス.
    */
    //=========================================================================
    public class SimJsonOptionSet
    {
        /// <summary>
        /// Result code from "res"; it is 0 when that key is absent.
        /// </summary>
        public int res;
        /// <summary>
        /// Status from "stat", also 0 when missing.
        /// </summary>
        public int stat;
        /// <summary>
        /// An empty string until a "msg" value replaces it.
        /// </summary>
        public string msg = string.Empty;
        /// [コンストラクタ]
        public SimJsonOptionSet()
        {
        }
    }
}
