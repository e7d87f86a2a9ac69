namespace Simulation
{
	/// <summary>
	/// プレミアムシステムのユーティリティクラス.
	/// </summary>
	public class SimPremiumUtil
	{
	}
}
