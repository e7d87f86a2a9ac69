namespace Simulation
{
	/// <summary>
	/// Level curve parameters of one growth type.
	/// </summary>
	public class SimJsonLevelCalcData
	{
		public int growth;
		public float[] param = new float[0];
	}
}
