/*
 * Holds one player's profile values, including guild, ranking, degree and hunter details, as
 * public fields with no methods of their own.
 */
using System;
using DRAROTEC;


namespace Simulation
{
    public class SimJsonPlayerData
    {
        public int userId;
        /// <summary>
        /// Every string field here starts as String.Empty, so code that reads an unassigned one
        /// gets an empty string rather than null.
        /// </summary>
        public string name = String.Empty;
        public int level;
        public string loginTime = String.Empty;
        public int rank;
        public int friend;
        public bool favorite;
        public string message = String.Empty;
        public int costMax;
        public int firstface;
        public bool isOutOfRank;
        public int guildStatus;
        public int guildId;
        public int guildLv;
        public bool isGuildMember;
        public int guildPosition;
        public int guildExp;
        public int guildRanking;
        public int mainMonsterId;
        public int mainMonsterLevel;
        public int gvgScore;
        public int gvgRanking;
        /// <summary>
        /// degreeData and hunter are created along with the object, so their members can be read
        /// without first checking the container for null.
        /// </summary>
        public SimJsonDegreeData degreeData = new SimJsonDegreeData();
        public string degree = String.Empty;
        public string limitTime = String.Empty;
        public int pvpRanking;
        public int pvpRankingZone;
        public string fp = String.Empty;
        public SimJsonHunterData hunter = new SimJsonHunterData();
        public string friendcode = String.Empty;
        public string guildName = String.Empty;
    }
}
