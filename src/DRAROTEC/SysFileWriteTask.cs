/*
 * Runs one SysFileStorage.WriteText call as a SysThreadTask; the name, text and flags are fixed
 * when the task is built and written when Execute runs.
 */
namespace DRAROTEC
{
	/// <summary>
	/// ファイルを書くタスク（SysThreadPool で実行する）
	/// </summary>
	public class SysFileWriteTask : SysThreadTask
	{
		string fileName_;
		string text_;
		SysFileStorageType type_;

		public SysFileWriteTask( string fileName, string text, SysFileStorageType type )
		{
			fileName_ = fileName;
			text_ = text;
			type_ = type;
		}

		public override void Execute()
		{
			SysFileStorage.WriteText( fileName_, text_, type_ );
		}
	}
}
