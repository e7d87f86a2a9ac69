/*
 * Wraps one SysFileStorage.ReadText call as a SysThreadTask so it can run off the main thread;
 * success and text hold meaningful values only after Execute has finished.
 */
namespace DRAROTEC
{
	/// <summary>
	/// ファイルを読むタスク（SysThreadPool で実行する）
	/// </summary>
	public class SysFileReadTask : SysThreadTask
	{
		string fileName_;
		SysFileStorageType type_;
		string text_;
		bool success_;

		public SysFileReadTask( string fileName, SysFileStorageType type )
		{
			fileName_ = fileName;
			type_ = type;
		}

		/// <summary>
		/// 読めたか（ファイルが無いときも false）
		/// </summary>
		public bool success { get { return success_; } }

		public string text { get { return text_; } }

		public override void Execute()
		{
			text_ = SysFileStorage.ReadText( fileName_, type_ );
			success_ = text_ != null;
		}
	}
}
