/*
 * Holds one key/value pair: a key string that starts empty and an integer val.
 */
namespace Simulation
{
// ------------------------------------------------------------
//	SimJsonOptionDataSerializer
// ------------------------------------------------------------
public class SimJsonOptionData
{
	public string key = string.Empty;
	public int val;
}

}
