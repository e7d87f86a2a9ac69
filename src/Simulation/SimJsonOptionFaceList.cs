/*
 * Holds a faces array that starts empty rather than null, along with the msg, res and stat result
 * fields.
 */
namespace Simulation
{
// ------------------------------------------------------------
//	SimJsonOptionFaceListSerializer
// ------------------------------------------------------------
public class SimJsonOptionFaceList
{
	public SimJsonFaceData[] faces = new SimJsonFaceData[0];
	public string msg = string.Empty;
	public int res;
	public int stat;
}

}
