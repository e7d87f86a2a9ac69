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
    public class SimJsonOrbBaseData
    {
        /// <summary>
        /// The ints from id to parts and type keep 0 when their keys are missing from the JSON.
        /// </summary>
        public int id;
        public int texid;
        public string name = string.Empty;
        public int rarity;
        public int property;
        public int category;
        public int parts;
        /// <summary>
        /// Starts as a zero-length array, so it can be iterated before a "level" key is parsed.
        /// </summary>
        public SimJsonOrbLevelBaseData[] level = new SimJsonOrbLevelBaseData[0];
        /// <summary>
        /// Pre-built nested object, so evolution is not null even when the JSON has no "evolution"
        /// key.
        /// </summary>
        public SimJsonOrbEvolutionBaseData evolution = new SimJsonOrbEvolutionBaseData();
        public int type;
        /// <summary>
        /// The three flags default to false and are set only from JSON booleans.
        /// </summary>
        public bool isGacha;
        public bool isExtra;
        public bool isUniqOnGear;
        /// [コンストラクタ]
        public SimJsonOrbBaseData()
        {
        }
    }
}
