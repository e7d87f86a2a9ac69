// クリアできなかったユーザを救う補正挑戦情報クラス


namespace Simulation
{
	/// <summary>
	/// Correction values for a retried challenge, filled by SimJsonContinueAdjustDataSerializer.
	/// </summary>
	public class SimJsonContinueAdjustData
	{
		public int continueCount;
		public int downHp;
		public int downAttack;
		public int downDefense;
	}
}
