/*
 * Names the two sources an asset bundle can be loaded from.
 */
namespace DRAROTEC
{
	public enum SysAssetBundleLoadFrom
	{
		StreamingAssets,
		DownloadServer
	}
}
