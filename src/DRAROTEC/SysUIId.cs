namespace DRAROTEC
{
	/// <summary>
	/// 押されたボタン（はい・いいえダイアログの結果の番号: いいえ 1, はい 2）
	/// </summary>
	public enum SysUIId
	{
		None = 0,
		No = 1,
		Yes = 2
	}
}
