//----------------------------------------------------------------------
// JsonバインダのT4テンプレート による自動生成です。
// 変更しても、下記ファイルが上書きされる事に注意してください。
// $/Develop/client/T4_DataBinder/cs/Data/CSharpCode.ttl
//----------------------------------------------------------------------
namespace Simulation
{
    //=========================================================================
    /** オプション：全て取得 JSONデータクラス.
    */
    //=========================================================================
    public class SimJsonOptionGet
    {
        /// <summary>
        /// Result code from "res"; it is 0 if the response omits it.
        /// </summary>
        public int res;
        public int stat;
        public string msg = string.Empty;
        /// <summary>
        /// Starts as a zero-length array, so code can loop over it before a "param_array" key is
        /// parsed, or when that key is missing, without checking for null.
        /// </summary>
        public SimJsonOptionData[] param_array = new SimJsonOptionData[0];
        /// [コンストラクタ]
        public SimJsonOptionGet()
        {
        }
    }
}
