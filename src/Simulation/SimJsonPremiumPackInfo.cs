/*
 * Plain data record for a premium pack's purchase state; the three time fields are long, the rest
 * are int, and all default to 0.
 */
namespace Simulation
{
    public class SimJsonPremiumPackInfo
    {
        public int id = 0;
        public long endTime = 0;
        public long buyAgainTime = 0;
        public long seqEndTime = 0;
        public int cp = 0;
        public int cp_buy = 0;
        public int limit_count = 0;
        public int buy_count = 0;
        public int groupId = 0;
    }
}
