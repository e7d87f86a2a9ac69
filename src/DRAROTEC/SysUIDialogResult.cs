namespace DRAROTEC
{
	/// <summary>
	/// ダイアログの結果（否定ボタン 1, 肯定ボタン 2: はい・いいえダイアログのいいえ, はい）
	/// </summary>
	public enum SysUIDialogResult
	{
		None = 0,
		NegativeTouched = 1,
		PositiveTouched = 2
	}
}
