namespace Simulation
{
	/// <summary>
	/// Deck record; hunterData starts empty so callers need no null check.
	/// </summary>
	public class SimJsonDeckData
	{
		public int deckId;
		public SimJsonHunterData[] hunterData = new SimJsonHunterData[0];
		public string name = string.Empty;
		public bool gearCategoryBonus;
	}
}
