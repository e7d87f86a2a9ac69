//----------------------------------------------------------------------
// JsonバインダのT4テンプレート による自動生成です。
// 変更しても、下記ファイルが上書きされる事に注意してください。
// $/Develop/client/T4_DataBinder/cs/Data/CSharpCode.ttl
//----------------------------------------------------------------------
namespace Simulation
{
    //=========================================================================
    /** オプション：顔リスト取得 JSONデータクラス.
    */
    //=========================================================================
    public class SimJsonOptionFaceList
    {
        /// <summary>
        /// Filled from the "res" key when a response is parsed; it stays 0 if the key is absent.
        /// </summary>
        public int res;
        public int stat;
        /// <summary>
        /// Starts as an empty string, not null, so a response without "msg" still leaves a usable
        /// string.
        /// </summary>
        public string msg = string.Empty;
        /// <summary>
        /// Has no initializer, so it stays null until a "faces" key is parsed.
        /// </summary>
        public SimJsonFaceData[] faces;
        /// [コンストラクタ]
        public SimJsonOptionFaceList()
        {
        }
    }
}
