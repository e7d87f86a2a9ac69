/*
 * Keeps a per-world record of how the quest map was scrolled and scaled, plus the last world
 * viewed, in a singleton that outlives a single map screen. SetTransform stores a position and
 * scale and marks that world as the last one seen. GetTransform returns the stored record. For a
 * newly opened world with no record yet, it instead builds one that scrolls to the new quest's
 * icon. Clear drops everything.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;
namespace Simulation
{
    public class SimQuestMapMemorize : SysSingletonBase<SimQuestMapMemorize>
    {
        /// <summary>
        /// 変形情報
        /// </summary>
        public class MapTransform
        {
            /// <summary>
            /// ワールドID
            /// </summary>
            public int worldId;
            /// <summary>
            /// 位置
            /// </summary>
            public Vector3 position;
            /// <summary>
            /// スケール
            /// </summary>
            public Vector3 scale;
        }
        /// <summary>
        /// 情報
        /// </summary>
        private Dictionary<int, MapTransform> mapTransforms_ = new Dictionary<int, MapTransform>();
        /// <summary>
        /// 最後に見たワールドのID
        /// </summary>
        private int lastWorldId_;
        /// <summary>
        /// 取得
        /// </summary>
        /// <param name="worldId">ワールドID</param>
        public MapTransform GetTransform(int worldId)
        {
            MapTransform transform;
            mapTransforms_.TryGetValue(worldId, out transform);
            // The fallback applies only to the world flagged as newly opened; any other world
            // without a record returns null.
            if (transform == null && worldId == SimParamManager.jsonQuestList.newWorldId)
            {
                // ワールドが解放されて、まだ新規クエスト一覧表示をしていない場合
                // 新規クエストの位置に飛ばす
                SimUIQuestIconRoot newQuestIcon = SimUIManager.questMap.questMap.normalIcons.Find(p => p.questId == SimParamManager.jsonQuestList.newQuestId);
                if (newQuestIcon != null)
                {
                    var position = Vector3.zero;
                    var p = newQuestIcon.transform.localPosition;
                    // Scrolls vertically so the icon sits mid-view. For example, an icon at y=300
                    // with a view height of 800 gives y = -300 - 400 = -700, with x and z left at
                    // 0. This reads the live map, so the map must already exist.
                    position.y = -p.y - SimUIManager.questMap.questMap.pinchView.viewRect.height / 2;
                    //
                    transform = new MapTransform() {worldId=worldId, position=position, scale=Vector3.one};
                }
            }
            return transform;
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="worldId">ワールドID</param>
        /// <param name="position">位置</param>
        /// <param name="scale">スケール</param>
        public void SetTransform(int worldId, Vector3 position, Vector3 scale)
        {
            // Replaces any earlier record for the world, so only the most recent position and
            // scale are kept.
            mapTransforms_[worldId] = new MapTransform() {worldId=worldId, position=position, scale=scale};
            this.lastWorldId_ = worldId;
        }
        /// <summary>
        /// 最後に見たワールドのIDを取得
        /// </summary>
        public int GetLastWorldId()
        {
            // Until something is saved, or after Clear, this falls back to the newly opened world
            // id and caches it.
            if (lastWorldId_ == 0)
            {
                lastWorldId_ = SimParamManager.jsonQuestList.newWorldId;
            }
            return lastWorldId_;
        }
        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            lastWorldId_ = 0;
            mapTransforms_.Clear();
        }
    }
}
