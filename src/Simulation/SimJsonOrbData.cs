//----------------------------------------------------------------------
// JsonバインダのT4テンプレート による自動生成です。
// 変更しても、下記ファイルが上書きされる事に注意してください。
// $/Develop/client/T4_DataBinder/cs/Data/CSharpCode.ttl
//----------------------------------------------------------------------
namespace Simulation
{
    //=========================================================================
    /** オーブ情報のJSONデータクラス.
    */
    //=========================================================================
    public class SimJsonOrbData
    {
        /// <summary>
        /// Integer identifier from "id"; 0 when absent.
        /// </summary>
        public int id;
        /// <summary>
        /// A long, so values beyond int range are kept whole.
        /// </summary>
        public long uniqueId;
        /// <summary>
        /// false unless the JSON sets it.
        /// </summary>
        public bool isNew;
        /// <summary>
        /// level and slotLevel are ints read from keys of the same name, each 0 if missing.
        /// </summary>
        public int level;
        public int slotLevel;
        /// [コンストラクタ]
        public SimJsonOrbData()
        {
        }
    }
}
