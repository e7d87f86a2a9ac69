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
}
