// Stand-in for the native clipboard plug-in (CopyClipBoardPlugin): there is no device clipboard
// here, so the copied text is kept in this process and can be read back (text).

public static class CopyClipBoardPlugin
{
	public static string text { get; private set; }

	public static void SetClipBoard(string value)
	{
		text = value;
	}
}
