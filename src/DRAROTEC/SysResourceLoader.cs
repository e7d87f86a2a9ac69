namespace DRAROTEC
{
	/// <summary>
	/// リソース読み込み
	/// Assets load from their asset bundle (SysContentsManager) or, with asset bundles disabled or
	/// for an asset in none, from Resources. With cache the request is shared through
	/// SysResourceRequestPool, so the same path loads once.
	/// </summary>
	public static class SysResourceLoader
	{
		public static SysResourceRequest Load( string path, SysResourceLoadType loadType = SysResourceLoadType.Immediate, bool cache = true )
		{
			if( cache ){
				return SysResourceRequestPool.Get( path, loadType );
			}
			var request = new SysResourceRequest( path, loadType );
			request.AddRef();
			return request;
		}

		public static SysResourceRequest Load( string path, bool isAsync, bool cache = true )
		{
			return Load( path, isAsync ? SysResourceLoadType.Async : SysResourceLoadType.Immediate, cache );
		}

		public static SysResourceRequest LoadImmediate( string path, bool cache = true )
		{
			return Load( path, SysResourceLoadType.Immediate, cache );
		}

		public static SysResourceRequest LoadAsync( string path, bool cache = true )
		{
			return Load( path, SysResourceLoadType.Async, cache );
		}
	}
}
