
/// <summary>
/// アプリのデバッグログ（SDK連携部分のログ）
/// </summary>
public static class AppDebug
{
	public static void Log( string message )
	{
		// The message goes in as a format argument, so braces in it stay literal.
		DRAROTEC.SysDebug.Log( "{0}", message );
	}
}
