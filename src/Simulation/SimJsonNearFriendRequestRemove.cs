/*
 * Plain result record: msg starts empty, and res and stat start at zero.
 */
namespace Simulation
{
// ------------------------------------------------------------
public class SimJsonNearFriendRequestRemove
{
	public string msg = string.Empty;
	public int res;
	public int stat;
}

}
