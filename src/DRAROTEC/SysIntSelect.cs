namespace DRAROTEC
{
	/// <summary>
	/// 二択の結果（はい・いいえダイアログの結果の番号: いいえ 1, はい 2）
	/// </summary>
	public enum SysIntSelect
	{
		None = 0,
		No = 1,
		Yes = 2
	}
}
