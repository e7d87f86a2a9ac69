namespace Rpg
{
	/// <summary>
	/// バトルの結果: Win is sent to the server as 1 and Lose as 2.
	/// </summary>
	public enum RpgBattleResult
	{
		Win = 1,
		Lose = 2,
	}
}
