/*
 * Drives every pending loader once per frame from one scene object: textures first, then pictures,
 * hunter models and monster models. The lists are static, so loaders can register and unregister
 * whether or not the manager instance exists. Nothing advances until an instance is running
 * Update.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// 読み込み待ちのテクスチャ・絵・ハンター・モンスターのモデルを毎フレーム進める（シーンに常駐）
	/// Loaders register on Awake and unregister on OnDestroy; registering works before the
	/// manager exists, the lists being shared.
	/// </summary>
	public class SimResourceLoadManager : SysSingletonBase<SimResourceLoadManager>
	{
		/// <summary>
		/// Static, so registrations persist across manager instances and belong to no particular
		/// one.
		/// </summary>
		static List<SimTextureLoaderUpdator> textureLoaders_ = new List<SimTextureLoaderUpdator>();
		static List<SimPictureLoaderUpdator> pictureLoaders_ = new List<SimPictureLoaderUpdator>();
		static List<SimHunterModelUpdator> hunterModels_ = new List<SimHunterModelUpdator>();
		static List<SimMonsterModelUpdator> monsterModels_ = new List<SimMonsterModelUpdator>();

		/// <summary>
		/// List.Add accepts duplicates, so registering twice updates that loader twice per frame.
		/// Remove drops only the first match.
		/// </summary>
		public static void RegistTextureLoader(SimTextureLoaderUpdator updator) { textureLoaders_.Add(updator); }
		public static void UnRegistTextureLoader(SimTextureLoaderUpdator updator) { textureLoaders_.Remove(updator); }
		public static void RegistPictureLoader(SimPictureLoaderUpdator updator) { pictureLoaders_.Add(updator); }
		public static void UnRegistPictureLoader(SimPictureLoaderUpdator updator) { pictureLoaders_.Remove(updator); }
		public static void RegistHunterModel(SimHunterModelUpdator updator) { hunterModels_.Add(updator); }
		public static void UnRegistHunterModel(SimHunterModelUpdator updator) { hunterModels_.Remove(updator); }
		public static void RegistMonsterModel(SimMonsterModelUpdator updator) { monsterModels_.Add(updator); }
		public static void UnRegistMonsterModel(SimMonsterModelUpdator updator) { monsterModels_.Remove(updator); }

		/// <summary>
		/// Each call takes a new array snapshot of each list, so a loader registered during this
		/// pass is first updated on the next frame.
		/// </summary>
		void Update()
		{
			// Copies, because a loader that finishes may destroy itself and unregister meanwhile.
			foreach (SimTextureLoaderUpdator updator in textureLoaders_.ToArray()) { updator.UpdateLoading(); }
			foreach (SimPictureLoaderUpdator updator in pictureLoaders_.ToArray()) { updator.UpdateLoading(); }
			foreach (SimHunterModelUpdator updator in hunterModels_.ToArray()) { updator.UpdateLoading(); }
			foreach (SimMonsterModelUpdator updator in monsterModels_.ToArray()) { updator.UpdateLoading(); }
		}
	}
}
