namespace Simulation
{
	/// <summary>
	/// Lineups that SimGachaTopWindow is opened with; tutorial step 11 opens lineup 100.
	/// </summary>
	public enum SimGachaTopCallType
	{
		TutorialQuestAfter = 100,
	}
}
