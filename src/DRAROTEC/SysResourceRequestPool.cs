using System.Collections.Generic;

namespace DRAROTEC
{
	/// <summary>
	/// 共有するリソースリクエスト
	/// A pooled request stays after its users unload it until GarbageCollect; PurgeCache drops
	/// every pooled request, in use or not.
	/// </summary>
	public static class SysResourceRequestPool
	{
		static Dictionary<string, SysResourceRequest> requests_ = new Dictionary<string, SysResourceRequest>();

		/// <summary>
		/// パスのリクエストを取得する（無ければ読み込みを始める）
		/// </summary>
		public static SysResourceRequest Get( string path, SysResourceLoadType loadType )
		{
			SysResourceRequest request;
			if( !requests_.TryGetValue( path, out request ) ){
				request = new SysResourceRequest( path, loadType );
				// The pool's own reference keeps the asset until GarbageCollect.
				request.AddRef();
				requests_.Add( path, request );
			}
			request.AddRef();
			return request;
		}

		/// <summary>
		/// 使われていない（プールだけが参照する）リクエストを解放する
		/// </summary>
		public static void GarbageCollect()
		{
			var unused = new List<string>();
			foreach( var pair in requests_ ){
				if( pair.Value.refCount <= 1 && pair.Value.isDone ){
					unused.Add( pair.Key );
				}
			}
			foreach( var path in unused ){
				requests_[ path ].Release();
				requests_.Remove( path );
			}
		}

		/// <summary>
		/// 全てのリクエストを手放す
		/// </summary>
		public static void PurgeCache()
		{
			foreach( var request in requests_.Values ){
				request.UnloadAsset();
			}
			requests_.Clear();
		}
	}
}
