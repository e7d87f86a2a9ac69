namespace Simulation
{
	/// <summary>
	/// Quest types (SimQuestKind.questType) that the code names under this enum. GameDef.QUEST_TYPE_* end
	/// at 11 and name no raid boss. Numbered from -1, which no data holds; the number is not known from the code.
	/// </summary>
	public enum eQUEST_TYPE
	{
		RAID_BOSS = -1,
	}
}
