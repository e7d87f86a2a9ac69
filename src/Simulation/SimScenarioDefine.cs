namespace Simulation
{
	/// <summary>
	/// Ids of the home tutorial scenarios; the same steps (tutorial 6, 9 and 12) play these ids in
	/// SimHomeQuestTutorialWindow.
	/// </summary>
	public class SimScenarioDefine
	{
		public const int ID_T_001_B07	= 10005;	// 危険度説明
		public const int ID_T_011_S04	= 10012;	// スキルアップグレード
		public const int ID_T_015_S49	= 10019;	// チュートリアル終了
	}

	/// <summary>
	/// Scenarios of the quest-map tutorial (SimQuestMapTutorialWindow); the numbers are not known from the code.
	/// </summary>
	public enum SimScenarioId
	{
		ScenarioTipsTutorialLose,
		ScenarioTipsTutorialGacha,
		ScenarioTipsGachaAfterQuestAfter,
	}

	/// <summary>
	/// Tutorial steps of the quest map: SimQuestMapWindow opens the tutorial map window for steps 9 to 11.
	/// </summary>
	public enum SimTipsNextType
	{
		EntryMissionAfter	= TutorialDef.START_QUEST_ZAKO,
		QuestTapGacha		= TutorialDef.START_QUEST_BOSS,
		GachaAfterQuest		= TutorialDef.START_GACHA,
	}
}
