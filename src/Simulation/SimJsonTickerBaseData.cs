/*
 * Holds an id, a text and an array of strings read from JSON.
 */
namespace Simulation
{
	public class SimJsonTickerBaseData
	{
		public int		id		= 0;
		public string	text	= string.Empty;
		public string[]	tickers	= new string[0];
	}
}
