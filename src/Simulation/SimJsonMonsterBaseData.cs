/*
 * Plain record of a monster's basic catalogue fields; the three string fields start as empty
 * strings, not null.
 */
namespace Simulation
{
    public class SimJsonMonsterBaseData
    {
        public int monsterId;
        public string name = string.Empty;
        public int rarity;
        public int property;
        public int classis;
        public string classisText = string.Empty;
        public int familia;
        public string familiaText = string.Empty;
        public int fgType;
        public int listNo;
        public bool isDummy;
    }
}
