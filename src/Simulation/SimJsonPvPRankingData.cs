/*
 * Plain field-only record for one PvP ranking entry, whose name starts empty rather than null.
 */
namespace Simulation {

        public class SimJsonPvPRankingData
        {
                public int userId;

                public string name = string.Empty;

                public int hunteRank;

                public int guildId;

                public int guildLv;

                public int rank;

                public int score;
        }
}
