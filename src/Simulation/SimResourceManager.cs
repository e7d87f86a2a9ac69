/*
 * Keeps a fixed list of asset paths resident for the simulation: loading starts one asynchronous
 * SysResourceLoader request per path, callers poll isLoaded until every request has finished, and
 * prefabs or other assets are then looked up by their exact path. The static members forward to
 * the singleton instance, so all callers share one infos_ array. That array is null whenever
 * nothing is loaded, which makes lookups report through SysDebug.VerifyNotNull and return null.
 * Unloading releases each request and clears the array, and it also runs when the singleton is
 * destroyed.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimResourceManager : SysSingletonBase<SimResourceManager>
	{
		#region static method
		/// <summary>
		/// Each static wrapper forwards to the shared instance supplied by SysSingletonBase, so
		/// callers never hold a reference to the manager.
		/// </summary>
		static public void LoadResidentFile() { instance.loadResidentFile_(); }
		static public void UnloadResidentFile() { instance.unloadResidentFile_(); }
		/// <summary>
		/// Stays false until LoadResidentFile has been called and every request it started reports
		/// done.
		/// </summary>
		static public bool isLoaded { get { return instance.isLoaded_; } }
		static public GameObject GetPrefab(string filename) { return instance.getPrefab_(filename); }
		static public UnityEngine.Object GetAsset(string filename) { return instance.getAsset_(filename); }
		#endregion

		/// <summary>
		/// Pairs one resident path with its load request; lookups compare against filename, so it
		/// must keep the exact path used to load.
		/// </summary>
		public class ResourceInfo
		{
			public string filename;
			public DRAROTEC.SysResourceRequest request;
		}
		/// <summary>
		/// Null means not loaded; otherwise it holds one entry per _residentFilenames entry, in the
		/// same order.
		/// </summary>
		ResourceInfo[]	infos_;
	
		/// <summary>
		/// A caller must pass a path exactly as written here, because GetPrefab and GetAsset
		/// compare whole strings with ==.
		/// </summary>
		readonly string[] _residentFilenames = new string[]
		{
			"Assets/DLC/Bg/SimBg.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimEmptyMessage.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimEmptyMessageRoom.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellBanner.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellShopBanner.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellQuestBanner.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellMedalBanner.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellEventBanner.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaMenuSubNormalGacha.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaMedalExchangeCell.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIOrbIcon.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGemIcon.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUISoulIcon.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIItemIcon.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUICapsuleIcon.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIRecipeIcon.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUICommonIcon.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/QuestMap/SimQuestIcon.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/QuestMap/SimQuestIconFriend.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/QuestMap/SimQuestIconGacha.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/QuestMap/SimQuestIconRoot.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/QuestMap/SimQuestMapRoad.prefab",
			"Assets/Common Assets/Interfaces/Prefabs/Loading/Model_Loading.prefab",
			"Assets/DLC/FaceMaterials/tex_ht_0000000_m03.mat",
			"Assets/DLC/FaceMaterials/tex_ht_0000000_f13.mat",
			"Assets/DLC/Hunters/BaseModels_sim/Prefabs/ht_0000000_bow_sim.prefab",
			"Assets/DLC/Hunters/BaseModels_sim/Prefabs/ht_0000000_dagger_sim.prefab",
			"Assets/DLC/Hunters/BaseModels_sim/Prefabs/ht_0000000_hammer_sim.prefab",
			"Assets/DLC/Hunters/BaseModels_sim/Prefabs/ht_0000000_lance_sim.prefab",
			"Assets/DLC/Hunters/BaseModels_sim/Prefabs/ht_0000000_sword_sim.prefab",
			"Assets/DLC/Hunters/BaseModels_sim/Prefabs/ht_0000000_cannon_sim.prefab",
			"Assets/DLC/Hunters/BaseModels_sim/Prefabs/ht_0000000_rod_sim.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_01_swd.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_01_dgr.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_01_dgr.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_01_bow.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_01_cnn.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_01_hmr.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_01_lnc.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_01_shld.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_01_head.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_01_body.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_01_arm_l.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_01_arm_r.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_01_leg.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_01_leg.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_01_rod.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_02_swd.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_02_dgr.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_02_dgr.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_02_bow.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_02_hmr.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_02_lnc.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_02_shld.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_02_head.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_02_body.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_02_arm_l.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_02_arm_r.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_02_leg.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_02_leg.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_02_cnn.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_02_rod.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimGearContinuationEff_04.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimGearContinuationEff_05.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimSoulContinuationEff_04.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimSoulContinuationEff_05.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Result/SimSupportEffect.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Result/SimGearBonusEffect.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Result/SimPremiumEffect.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_fire_lv01.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_fire_lv02.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_fire_lv03.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_fire_lv04.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_fire_lv05.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_water_lv01.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_water_lv02.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_water_lv03.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_water_lv04.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_water_lv05.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_wood_lv01.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_wood_lv02.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_wood_lv03.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_wood_lv04.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_wood_lv05.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_light_lv01.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_light_lv02.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_light_lv03.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_light_lv04.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_light_lv05.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_dark_lv01.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_dark_lv02.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_dark_lv03.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_dark_lv04.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_dark_lv05.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_none_lv01.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_none_lv02.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_none_lv03.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_none_lv04.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_none_lv05.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_blue_aura_01.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_blue_aura_02.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_blue_aura_home_01.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_blue_aura_home_02.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_blue_aura_only_01.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_blue_aura_only_02.prefab",
			"Assets/DLC/Effects/sim/Prefabs/eff_sim_blue_aura_head_only_01.prefab",
		};

		private void loadResidentFile_()
		{
			// The null check makes a second call a no-op while loaded; to reload, call
			// UnloadResidentFile first.
			if (infos_ == null)
			{
				infos_ = new ResourceInfo[_residentFilenames.Length];
				for (int i = 0; i < _residentFilenames.Length; ++i)
				{
					// The load is asynchronous, so the request may still be pending when this
					// method returns; isLoaded is how callers learn it has finished.
					infos_[i] = new ResourceInfo
					{
						filename = _residentFilenames[i],
						request = DRAROTEC.SysResourceLoader.Load(_residentFilenames[i], DRAROTEC.SysResourceLoadType.Async, false)
					};
				}
			}
		}

		private void unloadResidentFile_()
		{
			if (infos_ != null)
			{
				foreach (ResourceInfo info in infos_)
				{
					// Every request is released before infos_ is cleared; after that isLoaded is
					// false and any lookup returns null.
					info.request.UnloadAsset();
				}
				infos_ = null;
			}
		}

		private bool isLoaded_ { get 
		{
			if (infos_ == null)
			{
				return false;
			}
			else
			{
				// Exists is true if any request is unfinished, and negating it gives true only
				// when all are done; with three requests where one is pending, Exists is true and
				// isLoaded is false.
				return Array.Exists(infos_, p => p.request.isDone == false) == false;
			}
		}}

		GameObject getPrefab_(string filename)
		{
			// Runs when LoadResidentFile has not been called or the files were unloaded;
			// VerifyNotNull returns false for null and reports the path through the format string.
			if( DRAROTEC.SysDebug.VerifyNotNull( infos_, "{0} not found", filename ) == false )
			{
				return null;
			}
			// Matching uses == on strings, which is exact and case-sensitive, so a path differing
			// only in letter case or separators is not found.
			ResourceInfo info = infos_.Find(p => p.filename == filename);
			if (DRAROTEC.SysDebug.VerifyNotNull(info, "{0} not found", filename) == false)
			{
				return null;
			}
			// The request's isDone is not checked here, so callers should wait for isLoaded before
			// asking for a prefab.
			return info.request.prefab;
		}
		/// <summary>
		/// Follows the same lookup and failure path as getPrefab_, but returns the request's asset
		/// as a plain UnityEngine.Object, for entries that are not prefabs, such as the .mat
		/// materials in the list.
		/// </summary>
		UnityEngine.Object getAsset_(string filename)
		{
			if (DRAROTEC.SysDebug.VerifyNotNull(infos_, "{0} not found", filename) == false)
			{
				return null;
			}
			ResourceInfo info = infos_.Find(p => p.filename == filename);
			if (DRAROTEC.SysDebug.VerifyNotNull(info, "{0} not found", filename) == false)
			{
				return null;
			}
			return info.request.asset;
		}

		/// <summary>
		/// Destroying the singleton releases any resident requests still held, so they do not
		/// outlive the manager.
		/// </summary>
		protected override void OnSingletonDestroy()
		{
			unloadResidentFile_();
		}
	}
}
