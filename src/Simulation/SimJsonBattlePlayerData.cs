/*
 * Holds one battle participant's JSON fields. Strings default to empty, and degreeData and hunter
 * default to new instances, so serializing an object that was never read dereferences no null.
 */
namespace Simulation
{
	public class SimJsonBattlePlayerData
	{
		public int userSpid;

		public bool isNpc;

		public int userId;

		public string name = string.Empty;

		public SimJsonDegreeData degreeData = new SimJsonDegreeData();

		public string degree = string.Empty;

		public string battleComment = string.Empty;

		public string battleCommentPinch = string.Empty;

		public string battleCommentGearBurst = string.Empty;

		public string battleCommentDeath = string.Empty;

		public SimJsonHunterData hunter = new SimJsonHunterData();

		public bool isNpcGearBurst;
	}
}
