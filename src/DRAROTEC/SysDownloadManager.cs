/*
 * Singleton that keeps every low-level file download started through StartDownload. Each
 * SysDownloader is paired with a SysDownloadRequest in a DownloadInfo. Update advances every
 * downloader and copies its progress, completion, error and decompress flag into the request. It
 * then removes entries that were cleared or whose downloader is disposed. The CriFsWebInstaller
 * module is initialised when the singleton wakes.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace DRAROTEC
{
	/// <summary>
	/// ダウンロード管理クラス.
	/// </summary>
	public class SysDownloadManager : SysSingletonBase<SysDownloadManager> {
		/// <summary>
		/// ダウンロード情報をもったクラス.
		/// </summary>
		public class DownloadInfo {
			public SysDownloadRequest	request;		//データリクエスト発行用クラス
			public SysDownloader		downloader;		//ダウンローダ
			public bool					isDispose;		//ダウンロード履歴削除フラグ

			/// <summary>
			/// Recopies the downloader's status on each call and sets the back-reference that lets
			/// SysDownloadRequest.Update drive this same downloader from outside the manager's
			/// loop.
			/// </summary>
			public void Update() {
				downloader.Update();
				request.progress		= downloader.progress;
				request.isDone			= downloader.isDone;
				request.error			= downloader.error;
				request.decompress		= downloader.decompress;
				request.dl_				= this;
			}
		}

		private List<DownloadInfo>		downloaders_ = new List<DownloadInfo>();	// ダウンローダのリスト.

		protected override void OnSingletonAwake ()
		{

			// crifs2Webinstaller プラグインの初期化
			CriFsWebInstaller.ModuleConfig config = CriFsWebInstaller.defaultModuleConfig;
			config.numInstallers = 6;
			config.inactiveTimeoutSec = 30;
			CriFsWebInstaller.InitializeModule(config);

			SysDebug.Log ("CriFsWebInstaller.Initialize Done");
		}

		/// <summary>
		/// ダウンロードを開始する.
		/// </summary>
		/// <param name="installFilename">ダウンロードURL.</param>
		/// <param name="targetFilename">インストールパス.</param>
		/// <returns>ダウンロードリクエスト.</returns>
		/// <param name="crc">CRC.</param>
		/// <param name="md5">MD5.</param>
		/// <param name="forceDownload">ファイル情報が一致していても強制ダウンロードを行うか.</param>
		public static SysDownloadRequest StartDownload(string installFilename, string targetFilename, bool decompress, string crc = "", string md5 = "", bool forceDownload = false)
		{
			// The returned request is the caller's handle; its progress, isDone and error change
			// only when DownloadInfo.Update runs.
			return instance.AddDownloader( new SysDownloader(installFilename, targetFilename, decompress, crc, md5, forceDownload));
		}

		/// <summary>
		/// すべてのダウンロードリクエストリストを取得する.
		/// </summary>
		public static SysDownloadRequest[] GetRequests()
		{
			return instance.GetRequests_();
		}
		
		/// <summary>
		/// ダウンロードリクエストの履歴を削除する.
		/// </summary>
		public static void ClearRequestAll()
		{			//すべてのリクエスト削除
			instance.ClearRequestAll_();
		}
		
		/// <summary>
		/// ダウンローダ追加.
		/// </summary>
		/// <param name="dl">ダウンローダ.</param>
		/// <returns>ダウンロードリクエスト.</returns>
		private SysDownloadRequest AddDownloader(SysDownloader dl)
		{
			var dlInfo = new DownloadInfo() {
				request = new SysDownloadRequest(),
				downloader = dl,
				isDispose = false,
			};

			// Updated once before returning, so the request already holds the downloader's first
			// status.
			dlInfo.Update ();

			downloaders_.Add (dlInfo);

			return dlInfo.request;
		}
		
		/// <summary>
		/// ダウンロードリクエスト取得.
		/// </summary>
		/// <returns>ダウンロードリクエスト.</returns>
		private SysDownloadRequest[] GetRequests_()
		{
			var dlRequests = from downloader in this.downloaders_ where downloader.isDispose == false select downloader.request;
			return dlRequests.ToArray ();
		}
		
		/// <summary>
		/// ダウンロードリクエストの履歴を削除する.
		/// </summary>
		private void ClearRequestAll_()
		{
			foreach (var v in this.downloaders_) {
				// Entries are only flagged here; they leave downloaders_ in the next Update.
				v.downloader.HaltRequest ();
				v.isDispose = true;
			}
		}

		/// <summary>
		/// 状態遷移用.
		/// </summary>
		public void Update () {
			foreach (var v in downloaders_) {
				v.Update ();
			}

			// Drops cleared entries, and those whose downloader reports isDisposed, after all of
			// them were updated this frame.
			downloaders_.RemoveAll (dl => dl.isDispose || dl.downloader.isDisposed);
		}
	}

}
