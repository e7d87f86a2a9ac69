namespace DRAROTEC
{
	/// <summary>
	/// ダウンロードリクエストクラス.
	/// </summary>
	public class SysDownloadRequest {
		/// <summary>
		/// ダウンロード進捗.
		/// </summary>
		/// <value>ダウンロード進捗.</value>
		public float	progress { get; set; }	//ダウンロード進捗(0.0 - 1.0)
		public bool		isBusy {
			get {
				// Busy means not done and no error; once an error is set, the request stops
				// counting as busy even though isDone may be false.
				return !this.isDone && SysStringExtension.IsNullOrEmpty(this.error);
			}
		}									//通信中
		public bool		isDone { get; set; }	//完了したか
		public string	error { get; set; }	//エラーがあったらメッセージ

		public bool		decompress { get; set; }	// 解凍するか.

		/// <summary>
		/// Back reference so the request can drive its own download; it is set on every
		/// DownloadInfo.Update.
		/// </summary>
		public SysDownloadManager.DownloadInfo	dl_ = null;

		public void Update() {
			dl_.Update ();
		}
	}
}
