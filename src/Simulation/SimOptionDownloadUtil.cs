/*
 * Stores the current asset version in global save data once the optional download completes.
 * IsComplete stays true only while that value matches, so a new asset version resets it.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimOptionDownloadUtil
	{
		public static void Complete()
		{
			SysGlobalSaveData.SetString("CompleteDownload", SysBuildSetting.assetVersion);
			SysGlobalSaveData.Save();
		}

		public static bool IsComplete()
		{
			return (SysGlobalSaveData.GetString("CompleteDownload") == SysBuildSetting.assetVersion);
		}

		public static void ClearComplete()
		{
			SysGlobalSaveData.SetString("CompleteDownload", string.Empty);
			SysGlobalSaveData.Save();
		}

		public static bool IsConfirmed { get; set; }
	}
}
