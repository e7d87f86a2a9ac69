/*
 * Loads prefabs through SysResourceLoader and builds the asset paths passed to it from bare asset
 * names. The instance is a lazily created singleton table, while every loading and path helper is
 * static and needs no instance. The cut-in views pair CommonModelPath with GetPrefab in this way.
 */
using UnityEngine;
using System.Collections.Generic;

using DRAROTEC;

using System.IO;

namespace Rpg.Battle.Data {

	public class BattleResources : LocalDatabase.Table {
		
		public enum AssetType {
			FieldModel,
			HunterModel,
			MonsterModel,
			EffectModel,
			Effect2D,
		}

		public enum Label {
			None,
			GuardEffect,
			JustGuardEffect,
		}

		private static BattleResources instance;

		public static BattleResources Instance {
			get {
				if ( instance == null )
					instance = LocalDatabase.CreateTable<BattleResources>();
				return instance;
			}
		}
		public static void ClearInstance() { instance = null; }

		/// <summary>
		/// Starts a load and discards the request; a null or empty path does nothing.
		/// </summary>
		public static void PreloadPrefab( string path, bool isAsync ) {
			if ( string.IsNullOrEmpty( path ) ) return;
			SysResourceLoader.Load( path, isAsync, false );
		}

		public static GameObject GetPrefab( string path ) {
			if ( string.IsNullOrEmpty( path ) ) return null;
			// Synchronous load; a null or empty path returns null without calling the loader.
			var request = SysResourceLoader.Load( path, false, false );
			return request.prefab;
		}

		/// <summary>
		/// Iterator to be stepped: it yields null while the request is busy, then the prefab as its
		/// last value. An empty path ends it with no values at all.
		/// </summary>
		public static IEnumerator<GameObject> GetPrefabAsync( string path ) {
			if ( string.IsNullOrEmpty( path ) ) yield break;
			var request = SysResourceLoader.Load( path, true, false );
			while ( request.isBusy ) yield return null;
			yield return request.prefab;
		}
		
		public static string CommonModelPath( string assetName ) {
			return string.Format( "Assets/Battle Assets/Interfaces/Prefabs/{0}.prefab", assetName );
		}
		
		public static string SimModelPath( string assetName ) {
			return string.Format( "Assets/Sim Assets/Interfaces/Prefabs/{0}.prefab", assetName );
		}

		/// <summary>
		/// Field models share the common interface folder.
		/// </summary>
		public static string FieldModelPath( string assetName ) {
			return CommonModelPath( assetName );
		}

		public static string HunterBaseMaterialPath( string assetName ) {
			return string.Format( "Assets/DLC/FaceMaterials/{0}.mat", assetName );
		}

		public static string HunterModelPath( string assetName ) {
			return string.Format( "Assets/DLC/Hunters/{0}.prefab", assetName );
		}

		public static string MonsterBaseModelPath( string assetName ) {
			// Strips any folder and extension first, so "Models/m01.prefab" becomes "m01".
			assetName = Path.GetFileNameWithoutExtension( assetName );
			return string.Format( "Assets/DLC/Monsters/BaseModels/Prefabs/{0}.prefab", assetName );
		}

		public static string MonsterModelPath( string assetName ) {
			return string.Format( "Assets/DLC/Monsters/{0}.prefab", assetName );
		}

		public static string MonsterAnimClipPath( string assetName ) {
			return string.Format( "Assets/DLC/Monsters/BaseModels/Clips/{0}.anim", assetName );
		}

		public static string EffectModelPath( string assetName ) {
			return string.Format( "Assets/DLC/Effects/btl/Prefabs/{0}.prefab", assetName );
		}

		/// <summary>
		/// UIModelPath and Effect2dPath build the same path as CommonModelPath.
		/// </summary>
		public static string UIModelPath( string assetName ) {
			return string.Format( "Assets/Battle Assets/Interfaces/Prefabs/{0}.prefab", assetName );
		}

		public static string Effect2dPath( string assetName ) {
			return string.Format( "Assets/Battle Assets/Interfaces/Prefabs/{0}.prefab", assetName );
		}

		/// <summary>
		/// The texture paths get no extension appended, unlike the prefab paths.
		/// </summary>
		public static string BGTexturePath( string assetName ) {
			return string.Format( "Assets/DLC/2DTextures/BackGrounds/{0}", assetName );
		}

		public static string ItemIconPath( string assetName ) {
			return string.Format( "Assets/DLC/2DTextures/Item_Icon_s/{0}", assetName );
		}

		public static string GearBurstMonster2dPath( string assetName ) {
			return string.Format( "Assets/DLC/2DTextures/Monster_Icon_Large/{0}", assetName );
		}
	}
}
