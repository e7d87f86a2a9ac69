/*
 * Builds character models from prefab resources. The name helpers turn a kind id and a model id
 * into a prefab path, and the preload helpers start loads ahead of time. The Create coroutines
 * load a base prefab, instantiate it under a parent and graft part prefabs onto it through
 * SwapSkin and BindSkin, which rebind each skinned mesh's bones by name to the base instance's
 * transforms. The synchronous Create methods drive the same coroutines in a loop and return the
 * first GameObject they yield.
 */
using UnityEngine;
using System.Collections;
using Rpg.Battle.Data;
using DRAROTEC;

namespace Rpg {
    public static class ModelUtils {
        /// <summary>
        /// Kinds 101 to 103 select a part suffix by gender, and the model id is zero-padded to
        /// seven digits: kind 101, model 42, male gives Prefabs/ht_0000042_m00. Any other kind
        /// returns null.
        /// </summary>
        public static string GetModelNameFromId( int kindId, int modelId, bool isMale ) {
            switch( kindId ) {
                case 101:   return string.Format("Prefabs/ht_{0:D7}_{1}", modelId, isMale ? "m00" : "f10");
                case 102:   return string.Format("Prefabs/ht_{0:D7}_{1}", modelId, isMale ? "m01" : "f11");
                case 103:   return string.Format("Prefabs/ht_{0:D7}_{1}", modelId, isMale ? "m02" : "f12");
            };
            return null;
        }

        /// <summary>
        /// Kinds 111 to 117 each select a fixed suffix with no gender choice, so kind 113 with
        /// model 5 gives Prefabs/ht_0000005_hammer00; any other kind returns null.
        /// </summary>
        public static string GetModelNameFromId( int kindId, int modelId) {
            switch( kindId ) {
                case 111:   return string.Format("Prefabs/ht_{0:D7}_{1}", modelId, "sword00");
                case 112:   return string.Format("Prefabs/ht_{0:D7}_{1}", modelId, "lance00");
                case 113:   return string.Format("Prefabs/ht_{0:D7}_{1}", modelId, "hammer00");
                case 114:   return string.Format("Prefabs/ht_{0:D7}_{1}", modelId, "dagger00");
                case 115:   return string.Format("Prefabs/ht_{0:D7}_{1}", modelId, "bow00");
                case 116:   return string.Format("Prefabs/ht_{0:D7}_{1}", modelId, "cannon00");
                case 117:   return string.Format("Prefabs/ht_{0:D7}_{1}", modelId, "rod00");
            };
            return null;
        }

        /// <summary>
        /// Starts a load for each non-empty name and discards the returned requests, so nothing is
        /// instantiated here.
        /// </summary>
        public static void PreloadHunterModel ( string baseModel, string helmet, string armor, string gauntlet, string weapon, bool isAsync = true ) {
            if( !string.IsNullOrEmpty(baseModel) ) { 
                SysResourceLoader.Load(BattleResources.HunterModelPath(baseModel), isAsync, false);
            }
            if( !string.IsNullOrEmpty(helmet) ) { 
                SysResourceLoader.Load(BattleResources.HunterModelPath(helmet), isAsync, false);
            }
            if( !string.IsNullOrEmpty(armor) ) { 
                SysResourceLoader.Load(BattleResources.HunterModelPath(armor), isAsync, false);
            }
            if( !string.IsNullOrEmpty(gauntlet) ) { 
                SysResourceLoader.Load(BattleResources.HunterModelPath(gauntlet), isAsync, false);
            }
            if( !string.IsNullOrEmpty(weapon) ) { 
                SysResourceLoader.Load(BattleResources.HunterModelPath(weapon), isAsync, false);
            }           
        }

        public static void PreloadMonsterModel ( string baseModel, string skin, bool isAsync = true )
        {
            if( !string.IsNullOrEmpty(baseModel) ) { 
                SysResourceLoader.Load(BattleResources.MonsterModelPath(baseModel), isAsync, false);
            }
            if( !string.IsNullOrEmpty(skin) ) { 
                SysResourceLoader.Load(BattleResources.MonsterModelPath(skin), isAsync, false);
            }
        }

        public static GameObject CreateHunterModel( Transform parent, string baseModel, string helmet, string armor, string gauntlet, string weapon, int faceNo, bool isMale )
        {
            // Steps the coroutine on the calling thread without handing control back to the
            // engine. Null yields during loading are stepped over, and the loop stops at the first
            // GameObject, which is the finished model. The result is null when the base model is
            // empty or its prefab did not load.
            GameObject ret = null;

            IEnumerator coroutine = CreateHunterModelAsync(parent, baseModel, helmet, armor, gauntlet, weapon, faceNo, isMale);
            while( coroutine.MoveNext() ) {
                ret = coroutine.Current as GameObject;
                if( ret != null ) {
                    break;
                }
            }
            return ret;
        }

        public static IEnumerator CreateHunterModelAsync ( Transform parent, string baseModel, string helmet, string armor, string gauntlet, string weapon, int faceNo, bool isMale )
        {
            SysResourceRequest request;

            if( string.IsNullOrEmpty(baseModel) ) {
                yield break;
            }

            // The base prefab must load before any part, because the part skins are bound to bones
            // taken from this instance.
            request = SysResourceLoader.Load(BattleResources.HunterModelPath(baseModel), true, false);
            while( request.isBusy ) { yield return null; }
            if( request.prefab == null ) { yield break; }

            GameObject go = request.prefab.InstantiateAsChild( parent );
            Transform root = go.transform;
            // After being placed under parent, the instance's root is given the prefab's own local
            // scale.
            root.localScale = request.prefab.transform.localScale;
            // Bones are gathered once, before any swap, so every part binds to the base instance's
            // hierarchy; only active transforms are included.
            Transform[] bones = go.GetComponentsInChildren<Transform>();

            // Each part is optional, and a part whose prefab fails to load is skipped without
            // stopping the build.
            if( !string.IsNullOrEmpty(helmet) ) {
                request = SysResourceLoader.Load(BattleResources.HunterModelPath(helmet), true, false);
                while( request.isBusy ) { yield return null; }
                if( request.prefab != null ) {
                    SwapSkin(bones, request.prefab, parent);
                }   
            }

            if( !string.IsNullOrEmpty(armor) ) {
                request = SysResourceLoader.Load(BattleResources.HunterModelPath(armor), true, false);
                while( request.isBusy ) { yield return null; }
                if( request.prefab != null ) {
                    SwapSkin(bones, request.prefab, parent);
                }   
            }

            if( !string.IsNullOrEmpty(gauntlet) ) {
                request = SysResourceLoader.Load(BattleResources.HunterModelPath(gauntlet), true, false);
                while( request.isBusy ) { yield return null; }
                if( request.prefab != null ) {
                    SwapSkin(bones, request.prefab, parent);
                }   
            }

            if( !string.IsNullOrEmpty(weapon) ) {
                request = SysResourceLoader.Load(BattleResources.HunterModelPath(weapon), true, false);
                while( request.isBusy ) { yield return null; }
                if( request.prefab != null ) {
                    SwapSkin(bones, request.prefab, parent);
                }   
            }

            // Face numbers below 1 are logged and clamped to 1.
            if(faceNo <= 0)
            {
            	SysDebug.Log("Illegal faceNo is " + faceNo + " to 1");
            	faceNo = 1;
            }
        
            // Selects the face material by gender and a four-digit number: male with face 3 gives
            // tex_ht_0000000_m03_0003.
            string resourcePath = string.Format("tex_ht_0000000_{0}_{1:D4}", isMale ? "m03" : "f13", faceNo);
            request = SysResourceLoader.Load(BattleResources.HunterBaseMaterialPath(resourcePath), true, false);
            while( request.isBusy ) { yield return null; }
            Material swapMaterial = request.asset as Material;

       		if( swapMaterial != null )
       		{
	       		// Only active renderers under the base instance named exactly eye or mouth get the
	       		// face material; if the material did not load, they keep their own.
	       		SkinnedMeshRenderer[] childSkins = go.GetComponentsInChildren<SkinnedMeshRenderer>();
	       		foreach(SkinnedMeshRenderer skin in childSkins)
	       		{
	       			if( skin.name.Equals("eye") || skin.name.Equals("mouth") )
	       			{
	       				skin.material = swapMaterial;
	       			}
	       		}
	       	}

            // This is the only non-null value the coroutine yields, which is how CreateHunterModel
            // detects completion.
            yield return go;
        }

        /// <summary>
        /// Drives the monster coroutine synchronously, like CreateHunterModel, and returns null
        /// when the base model is empty or fails to load.
        /// </summary>
        public static GameObject CreateMonsterModel( Transform parent, string baseModel, string skin, string[] animNames ) {
            GameObject ret = null;

            IEnumerator coroutine = CreateMonsterModelAsync(parent, baseModel, skin, animNames);
            while( coroutine.MoveNext() ) {
                ret = coroutine.Current as GameObject;
                if( ret != null ) {
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Loads the base prefab and then an optional skin prefab bound to the base's bones; unlike
        /// the hunter path, it does not copy the root scale or apply a face material.
        /// </summary>
        public static IEnumerator CreateMonsterModelAsync ( Transform parent, string baseModel, string skin, string[] animNames )
        {
            SysResourceRequest request;

            if( string.IsNullOrEmpty(baseModel) ) {
                yield break;
            }

            request = SysResourceLoader.Load(BattleResources.MonsterModelPath(baseModel), true, false);
            while( request.isBusy ) { yield return null; }
            if( request.prefab == null ) { yield break; }

            GameObject go = request.prefab.InstantiateAsChild( parent );
            Transform[] bones = go.GetComponentsInChildren<Transform>();

            if( !string.IsNullOrEmpty(skin) ) {
                request = SysResourceLoader.Load(BattleResources.MonsterModelPath(skin), true, false);
                while( request.isBusy ) { yield return null; }
                if( request.prefab != null ) {
                    SwapSkin(bones, request.prefab, parent);
                }   
            }

            yield return go;
        }

        /// <summary>
        /// Instantiates a temporary copy of the part prefab and moves each of its skinned meshes,
        /// inactive ones included, out of the copy to parent, then rebinds them to bones. The copy
        /// is destroyed afterwards, and the moved meshes survive because they no longer belong to
        /// it.
        /// </summary>
        public static void SwapSkin( Transform[] bones, GameObject prefab, Transform parent ) {
            if( prefab != null ) {
                GameObject go = GameObject.Instantiate( prefab ) as GameObject;
                SkinnedMeshRenderer[] childSkins = go.GetComponentsInChildren<SkinnedMeshRenderer>(true);
                foreach( SkinnedMeshRenderer skin in childSkins ) {
                    skin.transform.parent = parent;
                    BindSkin(bones, skin, true);
                }
                GameObject.Destroy( go );
            }
        }

        /// <summary>
        /// Collects the bones under root, including inactive ones, then binds by name as in the
        /// overload below.
        /// </summary>
        public static void BindSkin( Transform root, SkinnedMeshRenderer skin, bool swap = false ) {
            Transform[] bindBones = root.GetComponentsInChildren<Transform>(true);
            BindSkin(bindBones, skin, swap);
        }

        /// <summary>
        /// Rebuilds the renderer's bone array by name. For each candidate transform, the first skin
        /// bone with the same name takes it: with skin bones [Hips, Spine], a candidate named Spine
        /// fills slot 1. Skin bones with no same-named candidate become null, and if several
        /// candidates share a name the last one wins.
        /// </summary>
        public static void BindSkin( Transform[] bindBones, SkinnedMeshRenderer skin, bool swap = false ) {
            Transform skinTrans = skin.transform;
            string parentName = skin.name;
            
            Transform[] bones = skin.bones;
            Transform[] bindTrans = new Transform[ bones.Length ];
            
            string[] names = new string[bones.Length];
            for (int i = 0 ; i < bones.Length ; ++i) {
                names[i] = bones[i].name;
            }
            
            for (int i = 0; i < bindBones.Length; ++i) {
                Transform bt = bindBones[i];
                string name = bt.name;
                
                // In swap mode, a candidate with the same name as the renderer's own object is the
                // part being replaced. The renderer moves under that transform's parent at zero
                // local position, the old object is deactivated, and it is not used as a bone.
                if( swap && name == parentName ) {
                    skinTrans.parent = bt.transform.parent;
                    skinTrans.localPosition = Vector3.zero;
                    bt.gameObject.SetActive(false);
                } else {
                    for (int j = 0 ; j < bones.Length ; ++j) {
                        if (names[j] == name) {  
                            bindTrans[j] = bt; 
                            break;
                        }
                    }
                }
            }
            
            skin.bones = bindTrans;
        }

    }
}
