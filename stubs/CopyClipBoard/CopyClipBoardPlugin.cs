// Stand-in for the native clipboard plug-in (CopyClipBoardPlugin): there is no device clipboard
// here, so the copied text is kept in the process, where the last copy can be read back.
public static class CopyClipBoardPlugin
{
	public static string text { get; private set; }

	public static void SetClipBoard(string value)
	{
		text = value;
	}
}
