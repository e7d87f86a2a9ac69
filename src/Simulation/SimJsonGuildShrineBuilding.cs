/*
 * Plain data holder with no logic. Its strings start empty rather than null, its numbers start at
 * zero and locked starts false until assigned.
 */
namespace Simulation
{
    // ギルド祠施設情報
    public class SimJsonGuildShrineBuilding
    {

        public int fire;
        public int category;
        public string name = string.Empty;
        public int level;
        public string affectValue = string.Empty;
        public string affect = string.Empty;
        public bool locked;
        public int unlockLevel;
        public string affectGuildValue = string.Empty;
        public string affectGuild = string.Empty;
        public int exp;
        public int expNext;
        public string detail = string.Empty;
    }
}
