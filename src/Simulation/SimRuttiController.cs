namespace Simulation
{
	public class SimRuttiController
	{
		/// <summary>
		/// Where a balloon shows (HunterView.BalloonMsg's id); TOP is the id InvokeGearBurst gives
		/// the same gear-burst message.
		/// </summary>
		public enum PositionFlagType
		{
			TOP = 3,
		}
	}
}
