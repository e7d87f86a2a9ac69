/*
 * Singleton that loads the download list and drives the per-file downloaders. LoadListFile starts
 * a phase machine in Update that downloads the list to the install path, reads it as text and
 * parses it on SysThreadPool with SysContentsDownloadList.CreateFromJsonText. From the result it
 * builds one SysContentsDownloader per file, indexed by file name, asset folder and tag. After
 * that, each frame updates a bounded number of queued downloaders. The class also owns the shared
 * AssetBundle count that downloaders raise and lower, and builds download URLs and list-file paths
 * from the build settings.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace DRAROTEC
{
	/// <summary>
	/// ダウンロード処理.
	/// </summary>
	public class SysContentsManager : SysSingletonBase<SysContentsManager> {

		/// <summary>
		/// 実行可能なプロセス回数.
		/// </summary>
		private const int		MAX_PROCESS = 10;

		/// <summary>
		/// 保持可能なアセットバンドル数.
		/// </summary>
		private const int		MAX_ASSET_BUNDLE = 200;

		// GUIコード用変数.
		Vector2		scrollPosition = new Vector2 (0, 0);

		private bool			loadListFile_;				// ファイル一覧読み込み.
		private bool			enable_;					// 有効フラグ.
		private	string			assetVersion_;				// アセットバージョン.

		private string			text_;
		private SysDownloadRequest	request_;					// ダウンロードリソース.
		private int				phase_;						// 実行フェイズ管理.
		private bool			builtin_;					// ビルトインリスト化.
		private bool			builtinListLoaded_;		// ビルトインリスト読み込み済みフラグ.
		private bool			downloadListLoaded_;		// ダウンロードリスト読み込み済みフラグ.
		/// <summary>
		/// Changed by IncAssetBundle and DecAssetBundle and compared with MAX_ASSET_BUNDLE in
		/// isAssetBundleFull.
		/// </summary>
		private int				numAssetBundle_;			// 使用しているアセットバンドル数.

		private List<SysContentsDownloader>						downloaders_ = new List<SysContentsDownloader>();		// ダウンローダインスタンスリスト.
		private List<SysContentsDownloader>						activeDownloaders_ = new List<SysContentsDownloader>();	// 動作中のダウンローダ.

		/// <summary>
		/// Keyed by file name; when several bind files list the same name, the first downloader
		/// added wins.
		/// </summary>
		private Dictionary<string, SysContentsDownloader>		downloaderDics_ = new Dictionary<string, SysContentsDownloader>();	// ダウンローダ連想配列.
		/// <summary>
		/// Keyed by asset folder path and filled only from AssetFolder bind files; FindDownloader
		/// falls back to it.
		/// </summary>
		private Dictionary<string, SysContentsDownloader>		bindfileRootDics_ = new Dictionary<string, SysContentsDownloader>();	// アセットフォルダ連想配列.
		private Dictionary<string, List<SysContentsDownloader>>	tagDics_ = new Dictionary<string, List<SysContentsDownloader>>();		// タグ連想配列.

		private DeserializeTask		deserializeTask_;

		/// <summary>
		/// 有効か.
		/// </summary>
		/// <value><c>true</c> 有効.</value>
		/// <c>false</c> 無効.
		public bool enable {
			get {
				return this.enable_;
			}
		}

		/// <summary>
		/// ダウンロードインスタンスリストを返す.
		/// </summary>
		public List<SysContentsDownloader> downloaders{
			get {
				return this.downloaders_;
			}
		}

		/// <summary>
		/// 動作中のダウンローダを追加する.
		/// </summary>
		/// <param name="downloader">追加するダウンローダ.</param>
		public static void AddActiveDownloader(SysContentsDownloader downloader)
		{
			// Appends without checking for an existing entry; Update removes entries whose
			// downloader reports isActive false.
			instance.activeDownloaders_.Add (downloader);
		}

		/// <summary>
		/// タグからダウンローダリストを取得する.
		/// </summary>
		/// <returns>ダウンローダリスト.</returns>
		/// <param name="tag">タグ名.</param>
		public static List<SysContentsDownloader> GetDownloadersByTag(string tag)
		{
			// A missing tag gets an empty list stored in tagDics_. A caller asking before the list
			// is loaded therefore holds the same list that loading later appends to.
			if (!instance.tagDics_.ContainsKey (tag)) {
				instance.tagDics_ [tag] = new List<SysContentsDownloader> ();
			}
			return instance.tagDics_ [tag];
		}

		/// <summary>
		/// 複数タグのダウンローダリストを取得する (each downloader once).
		/// </summary>
		public static List<SysContentsDownloader> GetDownloadersByTag(string[] tags)
		{
			var list = new List<SysContentsDownloader> ();
			foreach (var tag in tags) {
				foreach (var downloader in GetDownloadersByTag (tag)) {
					// Contains keeps the first occurrence, so the result follows the order of tags
					// and then each tag's own list.
					if (!list.Contains (downloader)) {
						list.Add (downloader);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// ダウンローダーの状態をもった文字列を返す.
		/// </summary>
		/// <returns>文字列.</returns>
		public static string DumpInfo()
		{
			System.Text.StringBuilder txt = new System.Text.StringBuilder();
			if (instance.request_ != null) {
				txt.AppendFormat ("リストファイル: ダウンロード {0:F2}%\n", instance.request_.progress*100.0f);
			}
			foreach (var v in instance.downloaders) {
				txt.Append (v.DumpInfo ());
			}

			return txt.ToString ();
		}

		/// <summary>
		/// ファイルリストをロードする.
		/// </summary>
		/// <param name="builtin">リストファイルか.</param>
		public void LoadListFile(bool builtin = false)
		{
			// Each kind of list is loaded at most once; a repeat call for a kind already loaded
			// does nothing.
			if (builtinListLoaded_ && builtin) return;
			if (downloadListLoaded_ && !builtin) return;

			this.loadListFile_ = true;
			this.builtin_ = builtin;
			this.enable_ = false;
			// Calling Update here lets phase 0, or phase 200 jumping to 0, start the list download
			// within this call rather than on the next frame.
			this.Update ();
		}

		/// <summary>
		/// ファイル名からダウンローダリストを取得する.
		/// </summary>
		/// <param name="filename">ファイル名.</param>
		/// <returns>ダウンローダ.</returns>
		public SysContentsDownloader GetDownloadInfo(string filename) {
			return FindDownloader (filename);
		}

		/// <summary>
		/// アセット名からダウンローダ情報を取得する.
		/// </summary>
		/// <returns>ダウンローダ.</returns>
		/// <param name="assetname">アセット名.</param>
		public SysContentsDownloader FindDownloader(string assetname) {
			// .unity3dへ変更.
			string assetAssetbundleName = System.IO.Path.GetFileNameWithoutExtension(assetname.Replace("/", "_").Replace(" ", "_")) + ".unity3d";
			string assetAssetFilename = System.IO.Path.GetFileName(assetname);
			SysContentsDownloader ret;
			// Tried in order: the path flattened to a bundle name ("Assets/Chara/a b.prefab"
			// becomes "Assets_Chara_a_b.unity3d"), then the bare file name "a b.prefab", then
			// parent folders from the nearest up.
			if (this.downloaderDics_.TryGetValue (assetAssetbundleName, out ret))
				return ret;
			if (this.downloaderDics_.TryGetValue (assetAssetFilename, out ret))
				return ret;

			// 最も近いフォルダパスをダウンローダリストから取得する.
			string path = assetname;
			// For the example, "Assets/Chara" and then "Assets" are looked up; the full asset name
			// itself never is. Returns null if nothing matched.
			while (path != null) {
				int lastIndex = path.LastIndexOf ("/");
				if (lastIndex < 0) {
					break;
				}
				path = path.Substring (0, lastIndex);

				if(this.bindfileRootDics_.TryGetValue(path, out ret)) {
					return ret;
				}
			}
			return null;
		}

		public void onGUI_()
		{
			scrollPosition = GUILayout.BeginScrollView(scrollPosition);

			// Relies on enum order: Decompress, Decompress2 and Created rank above Downloaded, so
			// only downloaders in those states are listed.
			var list = this.downloaderDics_.Values.Where (p => p.state >= SysContentsDownloader.State.Decompress);
			GUILayout.Label ("AssetBundle Num : " + list.Count().ToString());
			GUILayout.Space (10f);

			GUILayout.BeginHorizontal ();
			GUILayout.Space (20f);
			GUILayout.BeginVertical ();
			foreach (var item in list) {
				GUILayout.Label (item.fileInfo.filename);
			}

			GUILayout.EndVertical();
			GUILayout.EndHorizontal();

			GUILayout.EndScrollView();
		}

		void Start () {
			// ビルドセッティングファイルのロードが失敗していた場合は再度ロードする.
			if (!SysBuildSetting.isBuildSettingFileDisable) {
				SysBuildSettingUtil.LoadBuildSetting ();
			}
		}

		/// <summary>
		/// Destroy時に呼び出し.
		/// </summary>
		override protected void OnSingletonDestroy ()
		{
			// Downloaders release their bundles and counts first, while the lists still hold them.
			foreach (var v in downloaders) {
				v.OnDestroy ();
			}
			downloaders.Clear ();
			activeDownloaders_.Clear ();

			downloaderDics_.Clear ();
			bindfileRootDics_.Clear ();
			this.deserializeTask_ = null;
		}


		/// <summary>
		/// 状態遷移用.
		/// </summary>
		void Update () {
			// Phase 0 starts the list download, 1 reads it as text, 100 hands parsing to the
			// thread pool, 101 builds the downloaders and 200 runs them. goto lets several phases
			// pass within one frame.
			switch (this.phase_) {
			case 0:
				this.phase_ = 0;
				// ファイルリストのダウンロード.
				if (!this.loadListFile_ ) {
					return;
				}

				// The list is fetched with decompress on, no CRC or MD5 and forceDownload true, so
				// every load downloads it again.
				this.request_ = SysDownloadManager.StartDownload (
					SysFileUtil.PathCombine(getDownloadUrl_(this.builtin_), "DownloadList/DownloadList.bin"),
						getDownloadListPathName_(this.builtin_), true, string.Empty, string.Empty, true);
					this.phase_ ++;
				break;
			case 1:
				if (!this.request_.isDone) {
					break;
				}
				this.request_ = null;
				// リストファイルをリード.
				using (var sr = new System.IO.StreamReader (getDownloadListPathName_(this.builtin_))) {
					this.text_ = sr.ReadToEnd ();					// ファイルの終端まで全て読み込む.
				}
				goto case 100;
			case 100:
				this.phase_ = 100;
				// Parsing runs on SysThreadPool, with CreateFromJsonText passed as the task's
				// Func<string, object>.
				this.deserializeTask_ = new DeserializeTask(this.text_, SysContentsDownloadList.CreateFromJsonText);
				SysThreadPool.AddTask (this.deserializeTask_);
				this.phase_ ++;
				break;
			case 101:
				if (!this.deserializeTask_.isDone) {
					return;
				}
				var list = (SysContentsDownloadList)this.deserializeTask_.result;
				this.deserializeTask_ = null;
				// A null result builds no downloaders, yet the list still counts as loaded and
				// enable becomes true.
				if (list != null) {
					// ダウンロードファイルインスタンスリストを作る.
					foreach (var bindInfo in list.bindfileInfos) {
						foreach (var fileInfo in bindInfo.fileInfos) {
							var v = new SysContentsDownloader () {
								bindfileInfo = bindInfo,
								fileInfo = fileInfo
							};
							// Every file gets a downloader in downloaders_, even when its name is
							// already in downloaderDics_.
							this.downloaders_.Add (v);

							if (!this.downloaderDics_.ContainsKey (fileInfo.filename)) {
								this.downloaderDics_.Add (fileInfo.filename, v);
							}
							if (bindInfo.type == SysContentsBindfileInfo.Type.AssetFolder) {
								foreach(var assetFolder in v.bindfileInfo.assetFolders) {
									if (!this.bindfileRootDics_.ContainsKey (assetFolder)) {
										this.bindfileRootDics_.Add (assetFolder, v);
									}
								}
							}

							foreach(var tag in bindInfo.tags) {
								if (!this.tagDics_.ContainsKey (tag)) {
									this.tagDics_ [tag] = new List<SysContentsDownloader> ();
								}
								this.tagDics_ [tag].Add (v);
							}
						}

					}
				}
				this.enable_ = true;
				this.loadListFile_ = false;
				if (this.builtin_) {
					this.builtinListLoaded_ = true;
				} else {
					this.downloadListLoaded_ = true;
				}
				goto case 200;
			case 200:
				this.phase_ = 200;
				// A pending LoadListFile takes priority: no downloader is updated in a frame that
				// starts a new list download.
				if (this.loadListFile_) {
					goto case 0;
				}

				// ダウンローダ処理を更新する.
				var processCount = 0;
				// At most MAX_PROCESS (10) Update calls per frame, always from the front of the
				// list: with 15 downloaders that all stay active, only the first 10 advance each
				// frame.
				for (int i = 0; i < activeDownloaders_.Count;) {
					processCount++;
					activeDownloaders_ [i].Update ();
					if (activeDownloaders_ [i].isActive) {
						i++;
					} else {
						// i is not incremented, so the next entry, now moved into slot i, is
						// handled next.
						activeDownloaders_.RemoveAt (i);
					}
					if (processCount >= MAX_PROCESS)  break;
				}
				break;
			}
		}

		/// <summary>
		/// アセットバンドルが満杯か.
		/// </summary>
		/// <value><c>true</c> もう保持できない.</value>
		/// <c>false</c> まだ保持できる.
		public static bool isAssetBundleFull{
			get {
				// With no manager instance it reports full, so no downloader creates a bundle
				// then.
				return instance == null ? true : instance.numAssetBundle_ >= MAX_ASSET_BUNDLE;
			}
		}

		/// <summary>
		/// アセットバンドルが使われたときに呼び出す.
		/// </summary>
		public static void IncAssetBundle()
		{
			if (instance != null) instance.numAssetBundle_ ++;
		}
		/// <summary>
		/// アセットバンドルが破棄されたときに呼び出す.
		/// </summary>
		public static void DecAssetBundle() {
			if (instance != null) instance.numAssetBundle_ --;
		}


		/// <summary>
		/// ファイルのダウンロードURLを返す.
		/// </summary>
		/// <returns>ダウンロードURL.</returns>
		/// <param name="hash">ファイルハッシュ.(ファイル名でわけるとき利用する).</param>
		public static string getDownloadUrl_(string hash, bool builtin)
		{
			// hash is not used; the URL depends only on builtin.
			return getDownloadUrl_(builtin);
		}

		/// <summary>
		/// ファイルのダウンロードURLを返す.
		/// </summary>
		/// <param name="builtin">ビルトインファイルか.</param>
		/// <returns>ダウンロードURL.</returns>
		public static string getDownloadUrl_(bool builtin)
		{
			string folder = builtin ? "BuiltinFiles" : "DownloadFiles";
			// Builtin files always come from the local streaming assets path; other files come
			// from there only when loadFrom is StreamingAssets.
			if (builtin || SysBuildSetting.loadFrom == SysBuildSetting.LoadFrom.StreamingAssets) {
				return SysFileUtil.PathCombine (getStreamingAssetsUrl_(), folder);
			} else {
				string version = SysBuildSetting.romVersion;
				string downloadServer = SysBuildSetting.downloadServer;
				// A downloadServer of the form "host#v2" splits into server "host" and version
				// "v2", overriding romVersion; any other number of parts keeps the whole string
				// and romVersion.
				string[] treeServers = SysBuildSetting.downloadServer.Split (new[] { '#' });
				if (treeServers.Length == 2) {
					downloadServer = treeServers [0];
					version = treeServers [1];
				}
				// The result has the form server/DownloadFiles/Android/version/assetVersion, with
				// the server and folder joined by PathCombine.
				return SysFileUtil.PathCombine (downloadServer, folder) + "/" + getTargetPath_ () + "/" + version + "/" + SysBuildSetting.assetVersion;
			}
		}
		/// <summary>
		/// ダウンロードデータの取得元が、ローカルから返されるのでその場所.
		/// </summary>
		/// <returns>ダウンロードデータの取得元URL.</returns>
		public static string getStreamingAssetsUrl_()
		{
			return CriWare.streamingAssetsPath;
		}

		/// <summary>
		/// ターゲットプラットフォームフォルダを返す.
		/// </summary>
		/// <returns>ターゲットプラットフォームフォルダ.</returns>
		public static string getTargetPath_()
		{ 
			return "Android";
		}

		/// <summary>
		/// ファイルリストのファイル名を返す.
		/// </summary>
		/// <param name="builtin">ビルトインリスト化.</param>
		/// <returns>ファイルリストのファイル名.</returns>
		public static string getDownloadListFilename_(bool builtin)
		{
			if (builtin) {
				// The local name carries a version: romVersion "12" gives
				// "DownloadListCommon12.bin".
				return "DownloadListCommon" + SysBuildSetting.romVersion + ".bin";
			} else {
				return "DownloadList" + SysBuildSetting.assetVersion + ".bin";
			}
		}
		/// <summary>
		/// ファイルリストのファイル付きパスを返す.
		/// </summary>
		/// <param name="builtin">ビルトインリスト化.</param>
		/// <returns>ファイルリストのファイル付きパス.</returns>
		public static string getDownloadListPathName_(bool builtin)
		{
			return SysFileUtil.PathCombine (SysBuildSettingUtil.installTargetPath, getDownloadListFilename_ (builtin));
		}

		/// <summary>
		/// Runs one deserialize function on SysThreadPool; Update reads result only after isDone,
		/// in phase 101.
		/// </summary>
		private class DeserializeTask : SysThreadTask {
			private string text_;
			private System.Func<string, object> deserialize_;
			private object result_;

			public DeserializeTask(string text, System.Func<string, object> deserialize) {
				this.text_ = text;
				this.deserialize_ = deserialize;
			}

			public override void Execute()
			{
				this.result_ = deserialize_ (text_);
			}

			public object result {
				get {
					return this.result_;
				}
			}
		};
	}
}
