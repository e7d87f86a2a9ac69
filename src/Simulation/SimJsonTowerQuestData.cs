/*
 * Holds one tower quest entry as parsed from JSON: identifiers, display and unlock strings, lock
 * and unread flags, a nested quest summary, and floor progress values. Each field starts at zero,
 * false, an empty string or a new object.
 */
namespace Simulation
{
	public class SimJsonTowerQuestData
	{
		public int		towerQuestId	= 0;
		public int		frameId	= 0;
		public int		bannerId	= 0;
		public string	title	= string.Empty;
		public string	limit	= string.Empty;
		public string	unlockLimit	= string.Empty;
		public bool		unlockByKey	= false;
		public string	unlockFreeDetail	= string.Empty;
		public bool		isLock	= false;
		public int		unlockItemId	= 0;
		public int		unlockItemNum	= 0;
		public string	unlockTime	= string.Empty;
		/// <summary>
		/// Starts as a new object rather than null, so code reading it gets an instance even when
		/// the JSON has no questData key.
		/// </summary>
		public SimJsonQuestSimpleData	questData	= new SimJsonQuestSimpleData();
		public string	friend	= string.Empty;
		public string	guildMember	= string.Empty;
		public string	scenario	= string.Empty;
		public bool		isUnreadScenario	= false;
		public string	clearScenario	= string.Empty;
		public bool		isUnreadClearScenario	= false;
		public bool		enableReset	= false;

		public int		floor	= 0;
		public int		bestFloor	= 0;
		public int		clearTime	= 0;
		public bool		isSatisfied	= false;
		public string	qualify	= string.Empty;
		public string	towerName	= string.Empty;
	}
}
