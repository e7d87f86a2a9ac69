/*
 * Loads one asset from a downloaded asset bundle when bundles are enabled and SysContentsManager
 * has a downloader for the path, and from Resources otherwise. The request is polled: isDone,
 * isError and asset each call update_, which advances the Resources load, waits for the downloader
 * or advances the bundle load, and finish_ stores the result once. Users count references with
 * AddRef and UnloadAsset, and reaching zero calls Release.
 */
using UnityEngine;

namespace DRAROTEC
{
	/// <summary>
	/// リソース読み込みリクエスト
	/// Reports isDone once the asset is loaded or the load failed (isError). An asset in an asset
	/// bundle holds a reference on the bundle's downloader until UnloadAsset.
	/// </summary>
	public class SysResourceRequest
	{
		string path_;
		string resourceName_;
		SysContentsDownloader downloader_;
		ResourceRequest resourceRequest_;
		AssetBundleRequest bundleRequest_;
		Object asset_;
		bool isDone_;
		bool isError_;
		int refCount_;

		public SysResourceRequest( string path, SysResourceLoadType loadType )
		{
			path_ = path;
			resourceName_ = ResourceName( path );

			if( !SysBuildSetting.isAssetBundleDisable && SysSingletonBase<SysContentsManager>.instance != null ){
				downloader_ = SysSingletonBase<SysContentsManager>.instance.FindDownloader( path );
			}
			if( downloader_ != null ){
				// With a downloader, even an Immediate load finishes later through a bundle
				// request; the downloader's count is raised here and lowered only in Release.
				downloader_.refCount++;
			}else if( loadType == SysResourceLoadType.Immediate ){
				finish_( Resources.Load( resourceName_ ) );
			}else{
				resourceRequest_ = Resources.LoadAsync( resourceName_ );
			}
			if( loadType == SysResourceLoadType.Immediate ){
				// For an Immediate load this gives update_ an early chance to start the bundle
				// load; a Resources.Load result is already final by now.
				update_();
			}
		}

		/// <summary>
		/// Resources 下のパスにする（"Assets/.../Resources/" より後、拡張子無し）
		/// </summary>
		public static string ResourceName( string path )
		{
			string name = path.Replace( '\\', '/' );
			// Example: "Assets/Game/Resources/Ui/icon.png" becomes "Ui/icon".
			int index = name.LastIndexOf( "/Resources/" );
			if( index >= 0 ){
				name = name.Substring( index + "/Resources/".Length );
			}
			int dot = name.LastIndexOf( '.' );
			// A dot in a folder name is ignored: in "a.b/c" the dot lies left of the last slash,
			// so the name stays as it is.
			if( dot > name.LastIndexOf( '/' ) ){
				name = name.Substring( 0, dot );
			}
			return name;
		}

		public string path { get { return path_; } }

		/// <summary>
		/// 完了したか（失敗も完了）
		/// </summary>
		public bool isDone { get { update_(); return isDone_; } }

		/// <summary>
		/// 読み込み中か
		/// </summary>
		public bool isBusy { get { return !isDone; } }

		/// <summary>
		/// 読み込みに失敗したか
		/// </summary>
		public bool isError { get { update_(); return isError_; } }

		public Object asset { get { update_(); return asset_; } }

		public GameObject prefab { get { return asset as GameObject; } }

		/// <summary>
		/// 参照数（プールが解放の判断に使う）
		/// </summary>
		public int refCount { get { return refCount_; } }

		public void AddRef()
		{
			refCount_++;
		}

		/// <summary>
		/// アセットの参照を手放す。最後の参照でアセットバンドルの参照も外す
		/// </summary>
		public void UnloadAsset()
		{
			if( refCount_ > 0 ){
				refCount_--;
			}
			// Release also runs when refCount_ was already zero, so a request that was never
			// AddRef'd is released by its first UnloadAsset.
			if( refCount_ == 0 ){
				Release();
			}
		}

		/// <summary>
		/// 読み込みを破棄する
		/// </summary>
		public void Release()
		{
			if( downloader_ != null ){
				// Clearing downloader_ after the decrement keeps a second Release from lowering
				// the count again.
				downloader_.refCount--;
				downloader_ = null;
			}
			// isDone_ and isError_ are kept, so a finished request still reports done after
			// Release while asset returns null.
			resourceRequest_ = null;
			bundleRequest_ = null;
			asset_ = null;
		}

		void finish_( Object asset )
		{
			asset_ = asset;
			// A null result counts as a failure, which includes a Resources path that does not
			// exist.
			isError_ = asset == null;
			isDone_ = true;
			if( isError_ ){
				SysDebug.LogError( "[Resource] load failed {0}", path_ );
			}
		}

		void update_()
		{
			if( isDone_ ){
				return;
			}
			if( resourceRequest_ != null ){
				if( resourceRequest_.isDone ){
					finish_( resourceRequest_.asset );
					resourceRequest_ = null;
				}
				return;
			}
			if( bundleRequest_ != null ){
				if( bundleRequest_.isDone ){
					finish_( bundleRequest_.asset );
					bundleRequest_ = null;
				}
				return;
			}
			// Until the downloader reaches Created this does nothing and callers keep polling; a
			// Created downloader with no bundle fails the load at once.
			if( downloader_ != null && downloader_.state == SysContentsDownloader.State.Created ){
				if( downloader_.assetBundle == null ){
					finish_( null );
					return;
				}
				// The bundle is asked for the full path, whereas the Resources branches use
				// resourceName_.
				bundleRequest_ = downloader_.assetBundle.LoadAssetAsync( path_ );
			}
		}
	}
}
