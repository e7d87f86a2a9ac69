/*
 * Creates UI icons by instantiating a prefab from a fixed asset path under a given parent and
 * returning the icon component from the new object. The Release methods destroy the icon's whole
 * GameObject. ReleaseAll works on the singleton instance, destroying the objects held in its
 * per-type stacks and emptying those stacks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Simulation
{
    public class SimObjectPool : SysSingletonBase<SimObjectPool>
    {
        private Transform cachedTransform;

        /// <summary>
        /// GetComponent returns null if the prefab's root lacks SimUICommonIcon, so callers get
        /// null rather than an exception.
        /// </summary>
        public static SimUICommonIcon CreateCommonIcon(Transform parent)
        {
            // The returned icon becomes a child of parent, so it is also destroyed when its parent
            // is destroyed.
            return DRAROTEC.SysGameObjectExtension.InstantiateAsChild(
                SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUICommonIcon.prefab"),
                parent
            ).GetComponent<SimUICommonIcon>();
        }

        /// <summary>
        /// Object.Destroy runs at the end of the current frame, so the icon stays reachable until
        /// then. Passing a null icon throws when icon.gameObject is read.
        /// </summary>
        public static void ReleaseCommonIcon(SimUICommonIcon icon)
        {
            Object.Destroy(icon.gameObject);
        }

        public static SimUIGearIcon CreateGearIcon(Transform parent)
        {
            return DRAROTEC.SysGameObjectExtension.InstantiateAsChild(
                SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab"),
                parent
            ).GetComponent<SimUIGearIcon>();
        }

        public static void ReleaseGearIcon(SimUIGearIcon icon)
        {
            Object.Destroy(icon.gameObject);
        }

        public static SimUIItemIcon CreateItemIcon(Transform parent)
        {
            return DRAROTEC.SysGameObjectExtension.InstantiateAsChild(
                SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIItemIcon.prefab"),
                parent
            ).GetComponent<SimUIItemIcon>();
        }

        public static void ReleaseItemIcon(SimUIItemIcon icon)
        {
            Object.Destroy(icon.gameObject);
        }

        public static SimUIOrbIcon CreateOrbIcon(Transform parent)
        {
            return DRAROTEC.SysGameObjectExtension.InstantiateAsChild(
                SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIOrbIcon.prefab"),
                parent
            ).GetComponent<SimUIOrbIcon>();
        }

        public static void ReleaseOrbIcon(SimUIOrbIcon icon)
        {
            Object.Destroy(icon.gameObject);
        }

        /// <summary>
        /// Gem and soul icons follow the same create pattern, each with its own prefab path.
        /// </summary>
        public static SimUIGemIcon CreateGemIcon(Transform parent)
        {
            return DRAROTEC.SysGameObjectExtension.InstantiateAsChild(
                SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGemIcon.prefab"),
                parent
            ).GetComponent<SimUIGemIcon>();
        }

        public static SimUISoulIcon CreateSoulIcon(Transform parent)
        {
            return DRAROTEC.SysGameObjectExtension.InstantiateAsChild(
                SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUISoulIcon.prefab"),
                parent
            ).GetComponent<SimUISoulIcon>();
        }

        public static void ReleaseGemIcon(SimUIGemIcon icon)
        {
            Object.Destroy(icon.gameObject);
        }

        public static void ReleaseSoulIcon(SimUISoulIcon icon)
        {
            Object.Destroy(icon.gameObject);
        }

        public static SimUIRecipeIcon CreateRecipeIcon(Transform parent)
        {
            return DRAROTEC.SysGameObjectExtension.InstantiateAsChild(
                SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIRecipeIcon.prefab"),
                parent
            ).GetComponent<SimUIRecipeIcon>();
        }

        public static void ReleaseRecipeIcon(SimUIRecipeIcon icon)
        {
            Object.Destroy(icon.gameObject);
        }

        public static SimUICapsuleIcon CreateCapsuleIcon(Transform parent)
        {
            return DRAROTEC.SysGameObjectExtension.InstantiateAsChild(
                SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUICapsuleIcon.prefab"),
                parent
            ).GetComponent<SimUICapsuleIcon>();
        }

        public static void ReleaseCapsuleIcon(SimUICapsuleIcon icon)
        {
            Object.Destroy(icon.gameObject);
        }

        /// <summary>
        /// Requires the singleton instance to exist. For each of the seven stacks, every held
        /// GameObject is destroyed and then the stack is cleared, so later calls start from empty
        /// stacks.
        /// </summary>
        public static void ReleaseAll()
        {
            foreach (SimUICommonIcon it in instance.commonIcons_)
            {
                Object.Destroy(it.gameObject);
            }
            instance.commonIcons_.Clear();
            foreach (SimUIGearIcon it in instance.gearIcons_)
            {
                Object.Destroy(it.gameObject);
            }
            instance.gearIcons_.Clear();
            foreach (SimUIItemIcon it in instance.itemIcons_)
            {
                Object.Destroy(it.gameObject);
            }
            instance.itemIcons_.Clear();
            foreach (SimUIOrbIcon it in instance.orbIcons_)
            {
                Object.Destroy(it.gameObject);
            }
            instance.orbIcons_.Clear();
            foreach (SimUISoulIcon it in instance.soulIcons_)
            {
                Object.Destroy(it.gameObject);
            }
            instance.soulIcons_.Clear();
            foreach (SimUIRecipeIcon it in instance.recipeIcons_)
            {
                Object.Destroy(it.gameObject);
            }
            instance.recipeIcons_.Clear();
            foreach (SimUICapsuleIcon it in instance.capsuleIcons_)
            {
                Object.Destroy(it.gameObject);
            }
            instance.capsuleIcons_.Clear();
        }

        /// <summary>
        /// There is one stack per icon type except gem. These stacks are what ReleaseAll destroys
        /// and empties.
        /// </summary>
        private Stack<SimUICommonIcon> commonIcons_ = new Stack<SimUICommonIcon>();
        private Stack<SimUIGearIcon>   gearIcons_ = new Stack<SimUIGearIcon>();
        private Stack<SimUIItemIcon>   itemIcons_ = new Stack<SimUIItemIcon>();
        private Stack<SimUIOrbIcon>    orbIcons_ = new Stack<SimUIOrbIcon>();
        private Stack<SimUISoulIcon>    soulIcons_ = new Stack<SimUISoulIcon>();
        private Stack<SimUIRecipeIcon>    recipeIcons_ = new Stack<SimUIRecipeIcon>();
        private Stack<SimUICapsuleIcon>   capsuleIcons_ = new Stack<SimUICapsuleIcon>();

        // LifeCycle
        private void Start()
        {
            // Stores this object's transform on the singleton instance as soon as the component
            // starts.
            instance.cachedTransform = transform;
        }
    }
}
