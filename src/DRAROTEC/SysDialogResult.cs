namespace DRAROTEC
{
	/// <summary>
	/// はい・いいえダイアログの結果（押したボタンの番号: いいえ 1, はい 2）
	/// </summary>
	public enum SysDialogResult
	{
		None = 0,
		No = 1,
		Yes = 2
	}
}
