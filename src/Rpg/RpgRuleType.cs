namespace Rpg
{
	/// <summary>
	/// ルールの種類 (set on RpgParamManager in the scene)
	/// </summary>
	public enum RpgRuleType
	{
	}
}
