namespace DRAROTEC
{
	/// <summary>
	/// ダイアログ
	/// </summary>
	public static class SysUIDialog
	{
		/// <summary>
		/// ダイアログのボタン（SysCommandRequest.result と == で比べる: いいえ 1, はい 2）
		/// </summary>
		public class DialogButtons : SysCommandResult
		{
			public static new readonly DialogButtons No = new DialogButtons( 1 );
			public static new readonly DialogButtons Yes = new DialogButtons( 2 );

			DialogButtons( int value ) : base( value )
			{
			}
		}
	}
}
