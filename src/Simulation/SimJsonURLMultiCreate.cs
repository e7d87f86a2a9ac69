/*
 * Holds the response fields of a URL multi create call. Every field starts at 0, false or the
 * empty string.
 */
namespace Simulation
{

public class SimJsonURLMultiCreate
{
	public int res = new int();
	public int stat = new int();
	public bool line = new bool();
	public int requirement = new int();
	public string msg = string.Empty;
	public string mid = string.Empty;
	public string message = string.Empty;
	public string line_url = string.Empty;
	public string comment = string.Empty;
}

} // Simulation
