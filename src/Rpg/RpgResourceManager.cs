using UnityEngine;
using System;

namespace Rpg
{
    /// <summary>
    /// リソースの種類
    /// </summary>
    [Serializable]
    internal class RpgResourceHolder
    {
        /// <summary>
        /// 種類
        /// </summary>
        public RpgResourceType type;

        /// <summary>
        /// リソース
        /// </summary>
        public RpgResource[] resources = new RpgResource[0];
    }

    /// <summary>
    /// プレハブ設定
    /// </summary>
    [Serializable]
    internal class RpgResource
    {
        /// <summary>
        /// ID
        /// </summary>
        public int id;

        /// <summary>
        /// プレハブ
        /// </summary>
        public GameObject prefab;
    }

    internal class RpgResourceManager : SysSingletonBase<RpgResourceManager>
    {
        /// <summary>
        /// リソース一覧
        /// </summary>
        public RpgResourceHolder[] resourceHolders = new RpgResourceHolder[0];

        /// <summary>
        /// プレハブの取得
        /// 種類だけの引数
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static GameObject GetPrefab(RpgResourceType type)
        {
            // With only a type, the entry with id 0 is returned.
            return GetPrefab(type, 0);
        }

        /// <summary>
        /// プレハブの取得
        /// 種類, ID を指定
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static GameObject GetPrefab(RpgResourceType type, object id)
        {
            // Only the first holder with a matching type is used; later duplicates are ignored.
            var resInfo = Array.Find(instance.resourceHolders, a => { return (a.type == type); });

            // Returns null rather than throwing when the type or id is not configured.
            if (resInfo == null)
            {
                return null;
            }

            // The id is unboxed to int, so it must be a boxed int; a long or enum value throws an
            // invalid cast.
            var res = Array.Find(resInfo.resources, a => { return a.id == (int)id; });

            if (res == null)
            {
                return null;
            }

            return res.prefab;
        }
    }
}
