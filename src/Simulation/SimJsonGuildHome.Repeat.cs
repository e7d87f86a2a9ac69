/*
 * Plain fields of the guild home data: res, stat and msg, the guild and shrine records, position
 * and officer ids and names, tickers, GvG open and close data, and waitUpdate; every object field
 * and tickers start non-null.
 */
using System;

namespace Simulation
{
[System.Serializable]
public class SimJsonGuildHome
{
	public int res, stat;
	public SimJsonGuildData guild = new SimJsonGuildData();
	public int myPosition, subLeaderId, tactistId, gvgStatus, waitUpdate;
	public string msg = string.Empty;
	public SimJsonGuildShrineData shrine = new SimJsonGuildShrineData();
	public string subLeaderName = string.Empty;
	public string tactistName = string.Empty;
	public string[] tickers = new string[0];
	public SimJsonGvGOpenData gvgOpen = new SimJsonGvGOpenData();
	public SimJsonGvGCloseData gvgClose = new SimJsonGvGCloseData();
}

}
