/*
 * Extension lookups on a given SimJsonGameBaseData, returning the first monster whose monsterId
 * matches, or the first gear base entry whose id matches.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public static class SimJsonGameBaseDataExtension
    {
        public static SimJsonMonsterBaseData GetMonsterBaseData(this SimJsonGameBaseData baseData, int monsterId)
        {
            return baseData.monster.Find(p => p.monsterId == monsterId);
        }

        public static SimJsonGearBaseData GetGearBaseData(this SimJsonGameBaseData baseData, int gearId)
        {
            return baseData.gearBase.Find(p => p.id == gearId);
        }
    }
}
