/**
 * 秒間での回復対象を表すDef.
 */
public class TimeRecoverDef
{
	/// <summary>
	/// Stamina and license keep distinct values, 1 and 2.
	/// </summary>
	public const int STAMINA						= 1;
	public const int LICENSE						= 2;
}
