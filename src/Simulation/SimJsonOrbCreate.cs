//----------------------------------------------------------------------
// JsonバインダのT4テンプレート による自動生成です。
// 変更しても、下記ファイルが上書きされる事に注意してください。
// $/Develop/client/T4_DataBinder/cs/Data/CSharpCode.ttl
//----------------------------------------------------------------------
namespace Simulation
{
    //=========================================================================
    /** オーブ生成 JSONデータクラス.
    */
    //=========================================================================
    public class SimJsonOrbCreate
    {
        /// <summary>
        /// Result code from "res"; it is 0 when the response omits it.
        /// </summary>
        public int res;
        public int stat;
        public string msg = string.Empty;
        /// <summary>
        /// Kept as long, so an identifier wider than 32 bits is read and written without narrowing.
        /// </summary>
        public long uniqueId;
        /// [コンストラクタ]
        public SimJsonOrbCreate()
        {
        }
    }
}
