//----------------------------------------------------------------------
// JsonバインダのT4テンプレート による自動生成です。
// 変更しても、下記ファイルが上書きされる事に注意してください。
// $/Develop/client/T4_DataBinder/cs/Data/CSharpCode.ttl
//----------------------------------------------------------------------
namespace Simulation
{
    //=========================================================================
    /** オプション設定基本データのJSONデータクラス.
    */
    //=========================================================================
    public class SimJsonOptionSettingBaseData
    {
        /// <summary>
        /// Identifier from "id"; 0 if the JSON omits it.
        /// </summary>
        public int id;
        /// <summary>
        /// name, title and msg all start as empty strings and are replaced only by keys of the same
        /// name.
        /// </summary>
        public string name = string.Empty;
        /// <summary>
        /// Integer read from "initVal"; like id, it stays 0 when the key is missing.
        /// </summary>
        public int initVal;
        public string title = string.Empty;
        public string msg = string.Empty;
        /// [コンストラクタ]
        public SimJsonOptionSettingBaseData()
        {
        }
    }
}
