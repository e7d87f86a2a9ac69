/*
 * Data holder for the ID search response: result code, message, status and guilds, with non-null
 * defaults.
 */
namespace Simulation
{
    // 検索文字列からギルド一覧を取得する
    public class SimJsonGuildSearchID
    {

        public int res;
        public string msg = string.Empty;
        public int stat;
        public SimJsonGuildData[] guildData = new SimJsonGuildData[0];
    }
}
