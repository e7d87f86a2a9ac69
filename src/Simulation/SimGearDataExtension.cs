/*
 * Reads one attribute value of a gear by numeric id: 1 fire, 2 water, 3 wood, 4 light and 5 dark.
 * Any other id yields 0. One overload reads a gear instance as int, the other reads gear base data
 * as float.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public static class SimGearDataExtension
    {
        /// <summary>
        /// ステータスの取得
        /// </summary>
        /// <param name="gearData"></param>
        /// <returns></returns>
        public static int GetAttribute(this SimJsonGearData gearData, int attributeId)
        {
            switch (attributeId)
            {
                case 1: return gearData.fire;
                case 2: return gearData.water;
                case 3: return gearData.wood;
                case 4: return gearData.light;
                case 5: return gearData.dark;
            }
            return 0;
        }

        /// <summary>
        /// Uses the same id mapping as the instance overload; an unmatched id returns 0 converted
        /// to float.
        /// </summary>
        public static float GetAttribute(this SimJsonGearBaseData baseData, int attributeId)
        {
            switch (attributeId)
            {
                case 1: return baseData.fire;
                case 2: return baseData.water;
                case 3: return baseData.wood;
                case 4: return baseData.light;
                case 5: return baseData.dark;
            }
            return 0;
        }
    }
}
