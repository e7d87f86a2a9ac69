namespace Rpg
{
	/// <summary>
	/// ユニットのコンディション
	/// </summary>
	public enum RpgUnitConditionType
	{
		None = 0,
		Struggle,
		Angry,
		AngryProto,
	}
}
