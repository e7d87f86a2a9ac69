/*
 * Models the download list, a JSON document of bind files that each group files with MD5 and CRC
 * values, and tracks the download and AssetBundle state of each of those files.
 * SysContentsDownloadList.CreateFromJsonText parses the list and sorts it by bind file name.
 * ToJsonText writes it back with either the per-file records or the scene list, and the two Create
 * methods split it into builtin and downloadable parts. SysContentsManager builds one
 * SysContentsDownloader per file record, and setting requestDownload, requestCreate or refCount
 * queues that downloader with the manager. The manager's Update then calls the downloader's
 * Update, which starts the download through SysDownloadManager, loads the installed file as an
 * AssetBundle when one is wanted, and counts each held bundle against a shared limit.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRAROTEC
{
	/// <summary>
	/// アセットファイル基本情報.
	/// </summary>
	public class SysContentsFileInfo
	{
		/// <summary>
		/// ファイル名.
		/// </summary>
		public string	filename;
		/// <summary>
		/// MD5.
		/// </summary>
		public string	md5;
		/// <summary>
		/// CRC32.
		/// </summary>
		public string	crc;
	}

	/// <summary>
	/// アセットファイルダウンロードバインドファイル情報.
	/// </summary>
	public class SysContentsBindfileInfo
	{
		/// <summary>
		/// タイプ(バインドファイル).
		/// </summary>
		public enum Type
		{
			/// <summary>
			/// Value 0, so a parsed entry also keeps this type when its "Type" string matches none
			/// of the four names.
			/// </summary>
			AssetFolder,		//!< アセットフォルダ.
			StreamedScene,		//!< ストリームシーン.
			SingleFile,			//!< 単一アセットファイル.
			/// <summary>
			/// RawFile entries are downloaded without the decompress flag and are never turned into
			/// an AssetBundle by SysContentsDownloader.Update.
			/// </summary>
			RawFile,			//!< 生ファイル.
		}
		public Type									type;			//!< タイプ.
		public string								bindFilename;	//!< バインドファイル名.
		public int									pass;			//!< バインドファイルパス.
		public bool									builtin;		//!< ビルトイン.
		public string								fileMatch;		//!< ファイルマッチ.
		public string								idList;			//!< IDリスト.
		public string								category;		//!< カテゴリ.
		public bool									dependency;		//!< 依存関係.

		/// <summary>
		/// Filled from the JSON "AssetFolder" array for AssetFolder, SingleFile and RawFile entries
		/// alike, but SysContentsManager indexes folders only for AssetFolder entries.
		/// </summary>
		public List<string>							assetFolders = new List<string>();		//!< アセットフォルダリスト.
		public List<string>							sceneNames	= new List<string>();		//!< シーンパスリスト.
		/// <summary>
		/// When the manager loads the list, it creates one SysContentsDownloader for each element
		/// here.
		/// </summary>
		public List<SysContentsFileInfo>			fileInfos = new List<SysContentsFileInfo>();  //!< 通常ファイルリスト.

		/// <summary>
		/// Each tag maps to the downloaders of every file in this bind file through
		/// SysContentsManager.GetDownloadersByTag.
		/// </summary>
		public List<string>							tags = new List<string>();				//!< タグリスト.
	}

	/// <summary>
	/// アセットダウンロードファイル情報.
	/// </summary>
	public class SysContentsDownloadList
	{
		/// <summary>
		/// バインドファイル情報.
		/// </summary>
		public List<SysContentsBindfileInfo>		bindfileInfos = new List<SysContentsBindfileInfo>();

		/// <summary>
		/// ストリームシーン.
		/// </summary>
		public List<string>							scenes = new List<string>();

		/// <summary>
		/// ファイル名でソートする.
		/// </summary>
		public void Sort()
		{
			// Orders by bindFilename with culture-sensitive string.Compare. List.Sort is not
			// stable, so entries with equal names may end up in any order.
			this.bindfileInfos.Sort((a, b) => {
				return string.Compare(a.bindFilename, b.bindFilename);
			});
		}

		/// <summary>
		/// jsonでファイル情報を作成する.
		/// </summary>
		/// <param name="jsonText">Json テキスト.</param>
		/// <returns>ファイル情報.</returns>
		public static SysContentsDownloadList CreateFromJsonText(string jsonText)
		{
			SysContentsDownloadList ret = new SysContentsDownloadList();
			SysJsonData jsonData = SysJsonParser.MakeJsonData(jsonText);

			// Scenes is a top-level array; ToJsonText writes it only when per-file info is left
			// out.
			foreach(var v in jsonData["Scenes"].list) {
				ret.scenes.Add(v.stringValue);
			}

			foreach(var v in jsonData ["Datas"].list) {
				var bindInfo = new SysContentsBindfileInfo ();
				// A type string that matches no branch leaves the entry as AssetFolder with no
				// folders or scenes, but its tags, fields and files are still read.
				var type = v ["Type"].stringValue;
				if(type == "AssetFolder") {
					bindInfo.type = SysContentsBindfileInfo.Type.AssetFolder;
					var list = v ["AssetFolder"].list;
					for(int i=0; i<list.Count; ++i) {
						bindInfo.assetFolders.Add(list[i].stringValue);
					}
				}
				else if(type == "StreamedScene") {
					bindInfo.type = SysContentsBindfileInfo.Type.StreamedScene;
					var list = v ["SceneNames"].list;
					for(int i=0; i<list.Count; ++i) {
						bindInfo.sceneNames.Add(list[i].stringValue);
					}
				}
				else if(type == "SingleFile") {
					bindInfo.type = SysContentsBindfileInfo.Type.SingleFile;
					var list = v ["AssetFolder"].list;
					for(int i=0; i<list.Count; ++i) {
						bindInfo.assetFolders.Add(list[i].stringValue);
					}
				}
				else if(type == "RawFile") {
					bindInfo.type = SysContentsBindfileInfo.Type.RawFile;
					var list = v ["AssetFolder"].list;
					for(int i=0; i<list.Count; ++i) {
						bindInfo.assetFolders.Add(list[i].stringValue);
					}
				}
				foreach(var tag in v["Tag"].list) {
					bindInfo.tags.Add(tag.stringValue);
				}

				bindInfo.bindFilename = v ["Filename"].stringValue;
				bindInfo.pass = v["Pass"].intValue;
				bindInfo.builtin = v ["Builtin"].boolValue;
				bindInfo.fileMatch = v ["FileMatch"].stringValue;
				bindInfo.category = v ["Category"].stringValue;
				bindInfo.idList = v ["IDList"].stringValue;
				bindInfo.dependency = v ["Dependency"].boolValue;

				// The checksum key is lowercase "crc", the same key ToJsonText writes.
				foreach(var file in v["FileInfo"].list) {
					bindInfo.fileInfos.Add(new SysContentsFileInfo() {
						filename = file["Filename"].stringValue,
						md5 = file["MD5"].stringValue,
						crc = file["crc"].stringValue,
					});
				}

				ret.bindfileInfos.Add(bindInfo);
			}

			// Because of this sort, bindfileInfos, and with it the manager's downloader list,
			// follows file-name order whatever the order in the JSON.
			ret.Sort();

			return ret;
		}

		/// <summary>
		/// jsonテキストを作成する.
		/// </summary>
		/// <param name="containsFileInfo">ファイル情報を含めるか.</param>
		/// <param name="isEncode">テキストを暗号化するか.</param>
		/// <param name="infos">バインドファイル情報リスト.</param>
		/// <returns>jsonテキスト.</returns>
		public string ToJsonText(bool containsFileInfo, bool isEncode = false, List<SysContentsBindfileInfo> infos = null)
		{
			// A null infos selects the whole list; CreateBuiltinFileList and
			// CreateDownloadFileList pass filtered copies instead.
			if(System.Object.ReferenceEquals(infos, null)) {
				infos = this.bindfileInfos;
			}
			SysJsonData jsonData = new SysJsonData();

			foreach(var bindInfo in infos) {
				SysJsonData dataInfo = new SysJsonData();

				// The four type checks are separate ifs, but type holds one value, so only one
				// branch adds its Type and folder or scene array.
				if(bindInfo.type == SysContentsBindfileInfo.Type.AssetFolder) {
					dataInfo ["Type"] = "AssetFolder";
					foreach(var p in bindInfo.assetFolders) {
						dataInfo ["AssetFolder"].Add(p);
					}
				}

				if(bindInfo.type == SysContentsBindfileInfo.Type.StreamedScene) {
					dataInfo ["Type"] = "StreamedScene";
					foreach(var p in bindInfo.sceneNames) {
						dataInfo ["SceneNames"].Add(p);
					}
				}

				if(bindInfo.type == SysContentsBindfileInfo.Type.SingleFile) {
					dataInfo ["Type"] = "SingleFile";
					foreach(var p in bindInfo.assetFolders) {
						dataInfo ["AssetFolder"].Add(p);
					}
				}

				if(bindInfo.type == SysContentsBindfileInfo.Type.RawFile) {
					dataInfo ["Type"] = "RawFile";
					foreach(var p in bindInfo.assetFolders) {
						dataInfo ["AssetFolder"].Add(p);
					}
				}

				dataInfo ["Filename"].stringValue = bindInfo.bindFilename;
				dataInfo ["Pass"].intValue = bindInfo.pass;
				dataInfo ["Builtin"].boolValue = bindInfo.builtin;
				dataInfo ["FileMatch"].stringValue = bindInfo.fileMatch;
				dataInfo ["Category"].stringValue = bindInfo.category;
				dataInfo ["Dependency"].boolValue = bindInfo.dependency;
				foreach(var tag in bindInfo.tags) {
					dataInfo ["Tag"].Add(tag);
				}

				// With containsFileInfo false, the per-file Filename/MD5/crc records are omitted
				// and only bind-file level data is written.
				if(containsFileInfo) {
					foreach (var file in bindInfo.fileInfos) {
						dataInfo ["FileInfo"].Add(SysJsonData.CreateDictionary()
							.Add("Filename", file.filename)
							.Add("MD5", file.md5)
							.Add("crc", file.crc));
					}
				}

				jsonData ["Datas"].Add (dataInfo);
			}

			// Scenes and FileInfo never appear together: output with file info, such as the two
			// Create methods produce, carries no Scenes array.
			if(!containsFileInfo) {
				foreach(var v in this.scenes) {
					jsonData ["Scenes"].Add(v);
				}
			}

			return SysJsonParser.MakeString(jsonData, isEncode, true);
		}

		/// <summary>
		/// ビルトインファイルリストを生成する.
		/// </summary>
		/// <returns>ビルトインファイルリスト.</returns>
		/// <param name="isEncode">Is encode.</param>
		public string CreateBuiltinFileList(bool isEncode)
		{
			// Keeps only builtin entries; together with CreateDownloadFileList, every entry lands
			// in exactly one of the two lists.
			return ToJsonText(true, isEncode: isEncode, infos: this.bindfileInfos.FindAll(p=>{return p.builtin == true;}));
		}

		/// <summary>
		/// ダウンロードファイルリストを生成する.
		/// </summary>
		/// <returns>ダウンロードファイルリスト.</returns>
		/// <param name="isEncode">Is encode.</param>
		public string CreateDownloadFileList(bool isEncode)
		{
			return ToJsonText(true, isEncode: isEncode, infos: this.bindfileInfos.FindAll(p=>{return p.builtin == false;}));
		}
	}

	/// <summary>
	/// ダウンロード / 展開 / Assetbundle作成の各処理を受け持つ.
	/// </summary>
	public class SysContentsDownloader
	{
		/// <summary>
		/// ダウンロード状態.
		/// </summary>
		public enum State
		{
			None,
			Downloading,	//!< ダウンロード中.
			Downloaded,		//!< ダウンロード及びファイルチェック終了.
			Decompress,		//!< 展開中.
			Decompress2,	//!< 展開中(ファイルから読み込んだ後).
			Created,		//!< アセットバンドル化終了.
			// Other names of the same states, used by the battle and the prototype scene.
			Loaded = Downloaded,
			DONE = Downloaded,
			COMPLETED = Created,
		}
		public SysContentsBindfileInfo	bindfileInfo;	//!< バインドファイル情報.
		public SysContentsFileInfo		fileInfo;		//!< ファイル情報.

		public State		state;			//!< 現在のダウンロード状態.
		public SysDownloadRequest		request;		//!< ダウンロードリクエストクラス.

		public AssetBundle	assetBundle;	//!< アセットバンドル保持用.

		private bool		requestDownload_, requestCreate_;
		private int			refCount_;
		private bool		isActive_;

		/// <summary>
		/// ダウンロード有効フラグ.
		/// </summary>
		public bool requestDownload {
			get {
				return requestDownload_;
			}
			set {
				// Only a real change requeues the downloader. Each change appends it to the
				// manager's active list again, and the manager drops that entry once isActive is
				// false after an Update.
				if(value != requestDownload_) {
					requestDownload_ = value;
					isActive_ = true;
					SysContentsManager.AddActiveDownloader(this);
				}
			}
		}

		/// <summary>
		/// 解凍フラグ.
		/// </summary>
		public bool requestCreate {
			get {
				return requestCreate_;
			}
			set {
				if(value != requestCreate_) {
					requestCreate_ = value;
					isActive_ = true;
					SysContentsManager.AddActiveDownloader(this);
				}
			}
		}

		/// <summary>
		/// Passed to SysDownloadManager.StartDownload. Update also sets it after a failed
		/// AssetBundle load, so the next pass downloads the file again.
		/// </summary>
		public bool forceDownload {
			set; get;
		}

		/// <summary>
		/// 参照カウント.
		/// </summary>
		public int refCount {
			get {
				return refCount_;
			}
			// A count above zero keeps the AssetBundle loaded just as requestCreate does; when
			// both are off, the Created state unloads it.
			set {
				if(value != refCount_) {
					refCount_ = value;
					isActive_ = true;
					SysContentsManager.AddActiveDownloader(this);
				}
			}
		}

		/// <summary>
		/// 動作中フラグ.
		/// </summary>
		public bool isActive {
			// Update clears this when the state machine has nothing more to do, and
			// SysContentsManager then removes the downloader from its active list.
			get {
				return isActive_;
			}
		}

		/// <summary>
		/// 画面に状態を表示する.
		/// </summary>
		public string DumpInfo()
		{
			System.Text.StringBuilder txt = new System.Text.StringBuilder();
			// Only a running download produces text; every other state yields an empty string.
			// progress is multiplied by 100, so 0.375 prints as "37.50%".
			if (this.state == State.Downloading) {
				txt.AppendFormat ("{0}", this.fileInfo.filename);
				if(this.request.decompress) {
					txt.AppendFormat (" 圧縮展開中...\n");
				}
				else {
					txt.AppendFormat (" ダウンロード: {0:F2}%\n", this.request.progress * 100.0f);
				}

			}

			return txt.ToString ();
		}

		/// <summary>
		/// SysContentsManagerがDestroy時に呼び出す.
		/// </summary>
		public void OnDestroy()
		{
			// Each held bundle and each pending memory load was counted with IncAssetBundle, so
			// each one is released with a matching DecAssetBundle.
			if(assetBundle != null) {
				assetBundle.Unload (false);
				assetBundle = null;
				SysContentsManager.DecAssetBundle();
			}
			if(!object.ReferenceEquals(decodeRequest_, null)) {
				decodeRequest_ = null;
				SysContentsManager.DecAssetBundle();
			}
		}

		/// <summary>
		/// ロード済みか.
		/// </summary>
		/// <returns><c>true</c> ロード済み、<c>false</c> ロード未済み.</returns>
		public bool IsFileLoaded()
		{
			// Checks the installed copy under installTargetPath against the MD5 from the list.
			return SysDownloader.IsFileLoaded (SysFileUtil.PathCombine(SysBuildSettingUtil.installTargetPath, this.fileInfo.filename), this.fileInfo.md5);
		}

		/// <summary>
		/// 非同期処理で状態を推移させる.
		/// </summary>
		public void Update()
		{
			// Cases chain with goto, so a downloader whose file is already installed can pass from
			// None to Created in one call. A break or return stops the chain until the next call.
			switch (this.state) {
			case State.None:
				state = State.None;
				// With no request and no reference, the downloader goes idle in None and leaves
				// the manager's active list.
				if (this.requestDownload || this.requestCreate || this.refCount > 0) {
					bool isCompressed = this.bindfileInfo.type != SysContentsBindfileInfo.Type.RawFile;		// rawファイルのみ解凍しない.  
					bool isCopy = isCompressed;
					var filename = this.fileInfo.filename;
					var wfilename = this.fileInfo.filename;
					// A compressed file is fetched under its name plus "x": "chara.unity3d" is
					// requested as "chara.unity3dx", installed as "chara.unity3d", and isCopy is
					// passed as the decompress flag.
					if(isCompressed) {
						filename = filename + "x";
					}
					this.request = SysDownloadManager.StartDownload (
						SysFileUtil.PathCombine (SysContentsManager.getDownloadUrl_(this.fileInfo.md5, this.bindfileInfo.builtin), filename),
						SysFileUtil.PathCombine (SysBuildSettingUtil.installTargetPath, wfilename),
						isCopy,
						this.fileInfo.crc, this.fileInfo.md5,
						this.forceDownload
					);

				} else {
					this.isActive_ = false;
					break;
				}
				goto case State.Downloading;
			case State.Downloading:
				state = State.Downloading;
				this.request.Update ();
				// Until the request reports isDone, the state stays Downloading and the next
				// Update call resumes here.
				if (this.request.isDone) {
					this.request = null;		// Downloaderにもファイル情報があるので不用.
				} else {
					break;
				}
				goto case State.Downloaded;
			case State.Downloaded:
				state = State.Downloaded;
				this.isActive_ = false;
				// 生ファイルはアセットバンドル化しない.
				if (this.bindfileInfo.type == SysContentsBindfileInfo.Type.RawFile) {
					state = State.Created;
					return;
				}
				// A bundle is loaded only when something wants it and the manager's bundle count
				// is below its limit. Otherwise the downloader stays Downloaded and inactive until
				// a setter queues it again.
				if ((this.requestCreate || this.refCount > 0) &&
					!SysContentsManager.isAssetBundleFull) {
						// AssetBundle数でリソース確保.
						this.assetBundle = AssetBundle.CreateFromFile (
							SysDownloader.GetHashedFileName (SysBuildSettingUtil.installTargetPath, this.fileInfo.filename, this.fileInfo.md5));
						// A file that cannot be opened as an AssetBundle is fetched again with
						// forceDownload set, restarting from None within this same call.
						if(assetBundle == null) {
							SysDebug.Log("[AssetBundle] CreateFromFile Fail. {0}", SysFileUtil.PathCombine(SysBuildSettingUtil.installTargetPath, this.fileInfo.filename));
							this.forceDownload = true;		// 強制再ダウンロード.
							this.isActive_ = true;
							goto case State.None;
						}
						SysContentsManager.IncAssetBundle ();
				} else {
					break;
				}
				goto case State.Created;
			case State.Decompress:
				state = State.Decompress;
				if (!this.decodeTask_.isDone) {
					return;
				}
				if (SysContentsManager.isAssetBundleFull) {
					return;
				}
				// The bundle slot is reserved before CreateFromMemory starts; if the request is
				// still pending at destroy time, OnDestroy releases the slot.
				SysContentsManager.IncAssetBundle ();	// AssetBundle数でリソース確保.
				this.decodeRequest_ = AssetBundle.CreateFromMemory (this.decodeTask_.bytes);
				this.decodeTask_ = null;
				goto case State.Decompress2;
			case State.Decompress2:
				state = State.Decompress2;
				if (!this.decodeRequest_.isDone) {
					return;
				}
				this.assetBundle = this.decodeRequest_.assetBundle;
				this.decodeRequest_ = null;
				goto case State.Created;
			case State.Created:
				state = State.Created;
				this.isActive_ = false;
				// A RawFile stays in Created for good and holds no bundle to release.
				if (this.bindfileInfo.type == SysContentsBindfileInfo.Type.RawFile) {
					return;
				}
				// When nothing wants the bundle any more, it is unloaded and the state drops back
				// to Downloaded, so a later request reloads it from disk without downloading.
				if ((!this.requestCreate && this.refCount <= 0)) {
					if (this.assetBundle != null) {
						this.assetBundle.Unload (false);
						SysContentsManager.DecAssetBundle ();	// AssetBundle数でリソース確保.
						this.assetBundle = null;
					}
					this.state = State.Downloaded;
				}
				break;
			}
		}
		private AssetBundleCreateRequest	decodeRequest_;
		private SysFileDecodeTask			decodeTask_;
	}
}
