/*
 * Holds hunterRankId, hunterPoint and rankUpPoint values and a friend-info array that starts
 * empty.
 */
using UnityEngine;



namespace Simulation
{
public class SimJsonCompeHunterRankInfo
{
	public int hunterRankId;
	public int hunterPoint;
	public int rankUpPoint;
	public SimJsonCompeFriendInfo[] friend = new SimJsonCompeFriendInfo[]{};

} // class SimJsonCompeHunterRankInfo
} // Simulation
