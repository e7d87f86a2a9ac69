/*
 * Plain data record for a premium pack's base data; every field starts non-null, and
 * service_category starts as an empty array.
 */
namespace Simulation
{
    public class SimJsonPremiumPackBaseData
    {
        public int id = 0;
        public int group_id = 0;
        public string name = string.Empty;
        public string description = string.Empty;
        public int effective_days = 0;
        public int bonus_days_before = 0;
        public int bonus_days_after = 0;
        public int[] service_category = new int[0];
        public bool isBonus = false;
    }
}
