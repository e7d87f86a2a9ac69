/*
 * Wraps a WWW download so several users of the same file share one request, counted by reference.
 * The load methods look up an existing proxy by the file name parsed from the URL, otherwise start
 * a request and register the new proxy with the manager, and in both cases raise the count. The
 * manager calls Update each frame, which copies the final state out of the WWW and disposes it
 * once it is done or failed; the properties read the live WWW until then and the copies
 * afterwards. IsDestroyed unloads the bundle and reports true only once the count is zero and the
 * request has ended.
 */
using UnityEngine;
using DRAROTEC;

namespace DRAROTEC
{
	/// WWWクラスのプロクシー。
	/// WWWクラスはDestroy不能なため、強制削除対応が難しい。
	/// このクラスは破棄されていない場合にリソースを破棄する。
	public class SysWWWProxy
	{
		private WWW www_;
		private bool isDone_;
		private string error_;
		private AssetBundle assetBundle_;
		private float progress_;
		private string filename_;
		/// <summary>
		/// Starts true and can only turn false: a single Unload call passing false makes the final
		/// bundle unload keep its loaded objects.
		/// </summary>
		private bool unloadAllLoadedObjects_ = true;

		/// <summary>
		/// Each load call adds one and each Unload subtracts one; the proxy is kept while this is
		/// above zero.
		/// </summary>
		private int refCount_;

		private SysWWWProxy()
		{
		}

		public bool isDone { get{ return (www_ != null ) ? www_.isDone : isDone_; } }
		public string error { get{ return (www_ != null ) ? www_.error : error_; } }
		public AssetBundle assetBundle { get{ return (www_ != null ) ? www_.assetBundle : assetBundle_; } }
		public float progress { get{ return (www_ != null ) ? www_.progress : progress_; } }
		public string filename { get{ return filename_;} }

		public static SysWWWProxy LoadFromCacheOrDownload( string url, int version)
		{
			// Proxies are matched by file name only, so two URLs ending in the same name share one
			// proxy, and the version of a later call is ignored on reuse.
			string filename = ParseFilename( url );
			SysWWWProxy proxy = SysWWWProxyManager.instance.GetProxy( filename );
			if( proxy == null )
			{
				proxy = new SysWWWProxy();
				proxy.www_ = WWW.LoadFromCacheOrDownload( url, version );
				proxy.filename_ = filename;
				SysWWWProxyManager.instance.Store( proxy );
				Log("[WWW]Create Proxy. URL=" + url + ", filename=" + filename );
			}
			else
			{
				Log("[Proxy]Reuse URL=" + url + ", filename=" + filename );
			}

			proxy.refCount_++;

			return proxy;
		}

		/// 使用方法はLoadFromCacheOrDownloadとほぼ同じ。
		public static SysWWWProxy Load( string url )
		{
			string filename = ParseFilename( url );

			SysWWWProxy proxy = SysWWWProxyManager.instance.GetProxy( filename );
			if( proxy == null )
			{
				proxy = new SysWWWProxy();
				proxy.www_ = new WWW( url );
				proxy.filename_ = filename;
				SysWWWProxyManager.instance.Store( proxy );
				Log("[WWW]Create Proxy. URL=" + url + ", filename=" + filename );
			}
			else
			{
				Log("[WWW]Reuse Proxy. URL=" + url + ", filename=" + filename );
			}

			proxy.refCount_++;

			return proxy;
		}

		public void Unload( bool unloadAllLoadedObjects )
		{
			refCount_--;
			unloadAllLoadedObjects_ = unloadAllLoadedObjects_ && unloadAllLoadedObjects;
		}


		/// 更新
		public void Update()
		{
			if( www_ == null ) 
			{
				return; // progressはチェックしない。
			}

			// A request that fails before finishing is copied with isDone false, so afterwards
			// callers see the error but never see it done.
			if( www_.isDone || !string.IsNullOrEmpty( www_.error ) )
			{
				// avoid www assetBundle
				isDone_ = www_.isDone;
				error_ = www_.error;
				assetBundle_ = www_.isDone ? www_.assetBundle : null; // null以外だから当てるのは無いはず。
				progress_ = www_.progress;

				www_.Dispose(); //avoid memory leak
				www_ = null;
			}
		}

		/// 破棄可能なときtrue
		public bool IsDestroyed()
		{
			// 全ての使用者が破棄している場合
			if( refCount_ > 0 ) 
			{
				return false;
			}

			// WWWが終了していない場合
			if( www_ != null )
			{
				// A request still running is not released even with no users; Update clears www_
				// once it ends.
				return false;
			}

			// アセットと関わりがある物を解放
			if( assetBundle_ != null )
			{
				// with unloadAllLoadedObjects if HitBox.unity3d is unloaded, then --> Object's module (Collider2D) is not loaded
				assetBundle_.Unload( unloadAllLoadedObjects_ ); 
				GameObject.Destroy( assetBundle_ );
				assetBundle_ = null;
			}

			// True tells the manager to drop this proxy, so a later load of the same file starts a
			// new request.
			return true;
		}

		/// urlからファイル名を取得する。　ダウンロードするために使用するものなので、完全なファイル名にしたい。　
		/// WWW.pathは?とかも取るのでダメ。
		public static string ParseFilename( string url )
		{
			// new Uri throws for a relative or malformed URL; LocalPath leaves out the query and
			// fragment, so a URL whose path is /data/a.unity3d gives a.unity3d whatever query it
			// carries.
			System.Uri uri = new System.Uri( url );
			string path = uri.LocalPath;
			int idx = path.LastIndexOf( '/' );
			if( idx < 0 ) return path;
			return path.Substring( idx + 1 );
		}

		static void Log( string msg )
		{
		}
	}
}
