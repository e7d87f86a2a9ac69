/*
 * Holds static lists of asset paths and sound group names for the simulation, the first battle and
 * regular battles, plus two methods that release assets when moving between simulation and battle.
 * Each release method acts only when asset bundles are enabled. It clears requestCreate on every
 * downloader tagged for the side being left but not for the side being entered, then does the same
 * for the single files listed for the old side and absent from the new one. Linq's Except gives
 * that set difference, so assets shared by both sides stay loaded, and it also drops duplicates.
 */
using System.Linq;

namespace Simulation
{
	/// <summary>
	/// SimAssetBudleUtil.
	/// </summary>
	public class SimAssetBudleUtil
	{
		/// <summary>
		/// SimAssetFiles
		/// </summary>
		public static string[] SimAssetFiles =
		{
		};

		/// <summary>
		/// SimSingleFiles
		/// </summary>
		public static string[] SimSingleFiles =
		{
		};

		/// <summary>
		/// SimPreloadSingleFiles
		/// </summary>
		public static string[] SimPreloadSingleFiles = new string[0];

		/// <summary>
		/// SimSoundFiles
		/// </summary>
		public static string[] SimSoundFiles =
		{
			"Sim",
			"Bgm",
		};

		/// <summary>
		/// FirstBattleAssetFiles
		/// </summary>
		public static string[] FirstBattleAssetFiles =
		{
		};

		/// <summary>
		/// FirstBattleSingleFiles
		/// </summary>
		public static string[] FirstBattleSingleFiles =
		{
			"Assets/DLC/Monsters/mo_0070000_trex00/mo_0070000_trex00.prefab",
			"Assets/DLC/Monsters/mo_0600000_drgn00/mo_0600000_drgn00.prefab",
			"Assets/DLC/Monsters/mo_0690000_arma00/mo_0690000_arma00.prefab",
			"Assets/DLC/Hunters/Prefabs/ht_0560090_m00.prefab",
			"Assets/DLC/Hunters/Prefabs/ht_0560090_m01.prefab",
			"Assets/DLC/Hunters/Prefabs/ht_0560090_m02.prefab",
			"Assets/DLC/Hunters/Prefabs/ht_0560090_dagger00.prefab",
			"Assets/DLC/2DTextures/Monster_Icon_Large/mo_0560090_L.png",
			"Assets/DLC/2DTextures/Monster_Icon/mo_0010000.png",
			"Assets/DLC/2DTextures/Monster_Icon/mo_0560090.png",
			"Assets/DLC/2DTextures/BackGrounds/tex_btl_bg_001.psd",
		};

		/// <summary>
		/// FirstBattleSoundFiles
		/// </summary>
		public static string[] FirstBattleSoundFiles =
		{
			"Battle",
			"Bgm",
		};

		/// <summary>
		/// FirstBattlePreloadSingleFiles
		/// </summary>
		public static string[] FirstBattlePreloadSingleFiles = new string[0];

		/// <summary>
		/// BattleAssetFiles
		/// </summary>
		public static string[] BattleAssetFiles =
		{
		};

		/// <summary>
		/// BattleSingleFiles
		/// </summary>
		public static string[] BattleSingleFiles =
		{
		};

		/// <summary>
		/// BattleSoundFiles
		/// </summary>
		public static string[] BattleSoundFiles =
		{
			"Battle",
			"Bgm",
		};

		/// <summary>
		/// BattlePreloadSingleFiles
		/// </summary>
		public static string[] BattlePreloadSingleFiles = new string[0];

		/// <summary>
		/// 戦闘に無関係なアセットをreleaseする.
		/// </summary>
		public static void ReleaseUnuseAssetForBattle()
		{
			if (!DRAROTEC.SysBuildSetting.isAssetBundleDisable)
			{
				// ※SimAssetFilesはこれまでと同じように解放しないこと
				var releaseSimAsset = DRAROTEC.SysContentsManager.GetDownloadersByTag("Simulation").Except(DRAROTEC.SysContentsManager.GetDownloadersByTag("Battle"));
				foreach (var downloader in releaseSimAsset)
				{
					// Only requestCreate is cleared; the downloaders stay registered.
					downloader.requestCreate = false;
				}

				// E.g. if SimSingleFiles held A and B and BattleSingleFiles held B, only A would
				// be released.
				var releaseSimSingle = SimSingleFiles.Except(BattleSingleFiles);
				foreach (var file in releaseSimSingle)
				{
					// FindDownloader's result is used directly, so every listed file needs a
					// registered downloader.
					SysSingletonBase<DRAROTEC.SysContentsManager>.instance.FindDownloader(file).requestCreate = false;
				}
			}
		}

		/// <summary>
		/// シミュレーションに無関係なアセットをreleaseする.
		/// </summary>
		public static void ReleaseUnuseAssetForSim()
		{
			if (!DRAROTEC.SysBuildSetting.isAssetBundleDisable)
			{
				// ※SimAssetFilesはこれまでと同じように解放しないこと
				var releaseBattleAsset = DRAROTEC.SysContentsManager.GetDownloadersByTag("Battle").Except(DRAROTEC.SysContentsManager.GetDownloadersByTag("Simulation"));
				foreach (var downloader in releaseBattleAsset)
				{
					downloader.requestCreate = false;
				}

				var releaseBattleSingle = BattleSingleFiles.Except(SimSingleFiles);
				foreach (var file in releaseBattleSingle)
				{
					SysSingletonBase<DRAROTEC.SysContentsManager>.instance.FindDownloader(file).requestCreate = false;
				}
			}
		}
	}
}
