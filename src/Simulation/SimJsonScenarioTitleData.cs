/*
 * Holds a scenario title: a name, a lock flag, and its subtitle entries.
 */
namespace Simulation
{
	public class SimJsonScenarioTitleData
	{
		public string	name = string.Empty;
		public bool	isLock;
		public SimJsonScenarioSubtitleData[]	scenarioSub = new SimJsonScenarioSubtitleData[0];
	}
}
