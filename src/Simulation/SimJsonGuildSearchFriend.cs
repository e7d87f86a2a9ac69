/*
 * Response body for the friend-based guild search, with the same shape as the other search
 * results.
 */
namespace Simulation
{
    public class SimJsonGuildSearchFriend
    {

        public int res;
        public string msg = string.Empty;
        public int stat;
        public SimJsonGuildData[] guildData = new SimJsonGuildData[0];
    }
}
