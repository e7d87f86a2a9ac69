namespace Rpg
{
	/// <summary>
	/// コンディショントリガーに届くイベント
	/// </summary>
	public enum RpgUnitConditionTriggerEvent
	{
		Attacked,
		AttackedCombo,
		Knockdown,
	}
}
