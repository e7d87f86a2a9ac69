namespace Simulation
{
	/// <summary>
	/// Deck record; hunterData starts empty so callers need no null check.
	/// </summary>
	public class SimJsonDeckData
	{
		/// <summary>
		/// A companion's AI (SimJsonHunterData.npcAiType), in the order the battle reads it.
		/// </summary>
		public enum NpcType
		{
			Standard,
			Attack,
			Support,
		}

		public int deckId;
		public SimJsonHunterData[] hunterData = new SimJsonHunterData[0];
		public string name = string.Empty;
		public bool gearCategoryBonus;
	}
}
