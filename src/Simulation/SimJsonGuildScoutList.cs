/*
 * Response body for the guild scout list call: a result code, a message, a status and two guild
 * arrays that start empty rather than null.
 */
namespace Simulation
{
    // ギルドスカウトリスト取得
    public class SimJsonGuildScoutList
    {

        public int res;
        public string msg = string.Empty;
        public int stat;
        public SimJsonGuildData[] scoutGuildData = new SimJsonGuildData[0];
        public SimJsonGuildData[] joinRequestGuildData = new SimJsonGuildData[0];
    }
}
