/*
 * Holds the premium-pack detail response: the res, msg and stat status fields, three reward arrays
 * and a login-bonus message. Strings and arrays start empty rather than null.
 */
using DRAROTEC;

namespace Simulation
{
    //
    // SimJsonShopPremiumPackDetail
    //

    public class SimJsonShopPremiumPackDetail
    {
        public int res;
        public string msg = string.Empty;
        public int stat;
        public Simulation.SimJsonRewardData[] loginBonus = new Simulation.SimJsonRewardData[0];
        public Simulation.SimJsonRewardData[] normalReward = new Simulation.SimJsonRewardData[0];
        public Simulation.SimJsonRewardData[] sequenceReward = new Simulation.SimJsonRewardData[0];
        public string loginBonusMessage = string.Empty;
    }
}
