// クリアできなかったユーザを救う継続ログインボーナス挑戦情報クラス


namespace Simulation
{
	/// <summary>
	/// Login bonus entry: a day count and its reward, which starts non-null.
	/// </summary>
	public class SimJsonContinueLoginBonusData
	{
		public int days;
		public SimJsonRewardData reward = new SimJsonRewardData();
	}
}
