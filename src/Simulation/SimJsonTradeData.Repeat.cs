/*
 * Declares the fields of SimJsonTradeData: integer trade identifiers, counts and stats; limit,
 * text, name and detail strings; four SimJsonTradeDataGear slots and one SimJsonGearData. Each
 * starts at zero, an empty string or a new object.
 */
namespace Simulation
{
	public class SimJsonTradeData
	{
		public int		tradeId	= 0;
		public int		medal	= 0;
		public int		cell	= 0;
		public int		rarity	= 0;
		public int		hp	= 0;
		public int		power	= 0;
		public int		totalPower	= 0;
		public int		itemId	= 0;
		public int		num	= 0;
		public string	tradeLimit	= string.Empty;
		public string	text	= string.Empty;
		public string	name	= string.Empty;

		public SimJsonTradeDataGear	weapon	= new SimJsonTradeDataGear();
		public SimJsonTradeDataGear	helmet	= new SimJsonTradeDataGear();
		public SimJsonTradeDataGear	armor	= new SimJsonTradeDataGear();
		public SimJsonTradeDataGear	gauntlet	= new SimJsonTradeDataGear();
		public SimJsonGearData	gear	= new SimJsonGearData();
		public string	detail	= string.Empty;
	}
}
