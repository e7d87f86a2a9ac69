namespace DRAROTEC
{
	/// <summary>
	/// メッセージダイアログ
	/// </summary>
	public static class SysMessageDialog
	{
		/// <summary>
		/// 結果（はい・いいえダイアログの結果の番号: いいえ 1, はい 2）
		/// </summary>
		public enum RESULT
		{
			NONE = 0,
			NO = 1,
			YES = 2
		}
	}
}
