namespace Simulation
{
	/// <summary>
	/// Quest types (SimQuestKind.questType) that the code names under this enum. GameDef.QUEST_TYPE_* end
	/// at 11 and name no raid boss: the number of RAID_BOSS is not known from the code; it follows them.
	/// </summary>
	public enum eQUEST_TYPE
	{
		RAID_BOSS = 12,
	}
}
