/*
 * Data holder for the name search response: result code, message, status and guilds, with non-null
 * defaults.
 */
namespace Simulation
{
    // 名前からギルド一覧を取得する
    public class SimJsonGuildSearchName
    {

        public int res;
        public string msg = string.Empty;
        public int stat;
        public SimJsonGuildData[] guildData = new SimJsonGuildData[0];
    }
}
