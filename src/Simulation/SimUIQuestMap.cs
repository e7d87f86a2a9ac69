/*
 * Sets up one world's quest map from the quest list and base data, and tracks the opening action
 * and the potato marker. Setup rebuilds the icon set and marks each quest open or closed. It also
 * picks the quest being opened and the icon the potato stands on, and looks up the road and fogs
 * for that opening. The caller plays the action with questClearIcon, the road, the fogs and
 * PlacePotato, then calls FinishiClearAction to settle the end state. AddSelfIcon puts the
 * player's name on the potato's icon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// クエストマップ（ワールドごとのマップ画像プレハブに付く）
    /// Holds the quest icons placed on the map, and the road and fogs that open toward each quest.
    /// </summary>
    public class SimUIQuestMap : MonoBehaviour
    {
        /// <summary>
        /// クエスト開放演出：開放されるクエストへ伸びる道と、晴れる霧
        /// </summary>
        [Serializable]
        public class ClearAction
        {
            /// <summary>
            /// Matched against the opened quest's id in Setup, and the first matching entry wins.
            /// </summary>
            public int questId;
            public UIProgressBar road;
            public SimUIQuestFog[] fogs = new SimUIQuestFog[0];
        }

        [SerializeField]
        private SimUIPinchView _pinchView;
        /// <summary>
        /// マップ上のクエストアイコン（道順）
        /// </summary>
        [SerializeField]
        private SimUIQuestIconRoot[] _icons = new SimUIQuestIconRoot[0];
        [SerializeField]
        private ClearAction[] _clearActions = new ClearAction[0];

        /// <summary>
        /// Every non-gacha icon, in _icons order; rebuilt on each Setup.
        /// </summary>
        private List<SimUIQuestIconRoot> normalIcons_ = new List<SimUIQuestIconRoot>();
        /// <summary>
        /// The last gacha-type icon seen in Setup, or null if there is none.
        /// </summary>
        private SimUIQuestIconRoot gachaIcon_;
        private SimUIQuestIconRoot questClearIcon_;
        private SimUIQuestFog[] questClearFogs_;
        private UIProgressBar questClearRoad_;
        private SimUIQuestIconRoot potatoIcon_;
        private SimUIQuestIconRoot potatoIconTo_;

        public SimUIPinchView pinchView { get { return _pinchView; } }
        public List<SimUIQuestIconRoot> normalIcons { get { return normalIcons_; } }
        public SimUIQuestIconRoot gachaIcon { get { return gachaIcon_; } }
        /// <summary>
        /// 開放演出するクエストのアイコン（演出がなければ null）
        /// </summary>
        public SimUIQuestIconRoot questClearIcon { get { return questClearIcon_; } }
        public SimUIQuestFog[] questClearFogs { get { return questClearFogs_; } }
        public UIProgressBar questClearRoad { get { return questClearRoad_; } }
        public Vector3 clearRoadCenter { get { return questClearRoad_.transform.localPosition; } }
        /// <summary>
        /// じゃがいもの居るアイコンと、開放演出で歩いていく先のアイコン
        /// </summary>
        public SimUIQuestIconRoot potatoIcon { get { return potatoIcon_; } }
        public SimUIQuestIconRoot potatoIconTo { get { return potatoIconTo_; } }

        /// <summary>
        /// Sets up every icon from the quest list. A quest that the list holds is open; the newest
        /// one (newQuestId) gets the opening action when the map starts from a quest clear or its
        /// world is new, and stays closed until FinishiClearAction.
        /// </summary>
        public void Setup(SimJsonQuestList questList, SimJsonGameBaseData gameBaseData, SimQuestMapStartType startType)
        {
            // Everything derived from the previous Setup is cleared first, so a call with no
            // opening leaves the clear fields null.
            normalIcons_.Clear();
            gachaIcon_ = null;
            questClearIcon_ = null;
            questClearFogs_ = null;
            questClearRoad_ = null;
            potatoIcon_ = null;
            potatoIconTo_ = null;

            // A quest-clear start always allows the opening. Otherwise the world holding
            // newQuestId must be flagged new.
            bool clearing = startType == SimQuestMapStartType.QuestClear;
            foreach (SimJsonWorldData world in questList.world)
            {
                // For example, a world flagged isNew whose quests include newQuestId turns
                // clearing on even when the map was opened another way.
                if (world.isNew && Array.Exists(world.quest, p => p.questId == questList.newQuestId))
                {
                    clearing = true;
                }
            }

            // The map holds an icon for each quest of its world in the base data; one the prefab lacks is added here.
            var icons = new List<SimUIQuestIconRoot>(_icons);
            // The world id comes from SimUIManager.questMap, not from questList. With no matching
            // world, no icons are added.
            SimJsonWorldBaseData worldBase = Array.Find(gameBaseData.worldBase, p => p.worldId == SimUIManager.questMap.worldId);
            foreach (SimJsonQuestBaseData quest in worldBase != null ? worldBase.questBase : new SimJsonQuestBaseData[0])
            {
                if (!icons.Exists(p => p.questId == quest.questId))
                {
                    // An added icon sits directly under this transform, is named SimQuestIconRoot
                    // plus the id, and comes after the prefab's icons in the order.
                    var root = new GameObject("SimQuestIconRoot" + quest.questId).AddComponent<SimUIQuestIconRoot>();
                    root.transform.parent = transform;
                    root.questId = quest.questId;
                    icons.Add(root);
                }
            }
            // Written back so that later Setup calls find the added icons and do not add them
            // again.
            _icons = icons.ToArray();

            foreach (SimUIQuestIconRoot icon in _icons)
            {
                SimJsonQuestSimpleData questData = findQuest_(questList, icon.questId);
                // Open means the quest list holds the quest in any world. A closed quest gets a
                // new record holding only its id.
                bool isOpen = questData != null;
                if (questData == null)
                {
                    questData = new SimJsonQuestSimpleData() { questId = icon.questId };
                }
                SimJsonQuestBaseData questBaseData = SimBaseDataUtil.GetQuestBaseData(icon.questId);
                // A quest missing from the regular base data is looked up among the gacha quests.
                // If neither has it, null goes to SetupIcon.
                if (questBaseData == null)
                {
                    questBaseData = Array.Find(gameBaseData.gachaQuestData, p => p.questId == icon.questId);
                }

                // The third SetupIcon argument is open and not opening; the fourth is open and not
                // cleared. For example, an open newQuestId with clearing on is passed false for
                // the third and true for the fourth unless it is already cleared.
                bool opening = clearing && isOpen && icon.questId == questList.newQuestId;
                icon.SetupIcon(questData, questBaseData, isOpen && !opening, isOpen && !questData.clear);

                if (icon.iconType == SimQuestIconType.Gacha)
                {
                    // Only one gacha icon is kept, so a later gacha icon replaces an earlier one.
                    gachaIcon_ = icon;
                }
                else
                {
                    normalIcons_.Add(icon);
                }

                if (opening)
                {
                    // The opening icon is both the clear target and the place the potato walks to.
                    questClearIcon_ = icon;
                    potatoIconTo_ = icon;
                }
                else if (isOpen && questClearIcon_ == null && icon.iconType != SimQuestIconType.Gacha)
                {
                    // The potato stands on the last open quest before the one being opened.
                    potatoIcon_ = icon;
                }
            }

            if (questClearIcon_ != null)
            {
                // With no entry in _clearActions, the road and fogs stay null and the action has
                // nothing to animate there.
                ClearAction action = Array.Find(_clearActions, p => p.questId == questClearIcon_.questId);
                if (action != null)
                {
                    questClearRoad_ = action.road;
                    // An empty fogs array becomes null, so callers need only a null test.
                    questClearFogs_ = (action.fogs != null && action.fogs.Length > 0) ? action.fogs : null;
                    if (questClearRoad_ != null)
                    {
                        // The road starts empty, and FinishiClearAction later sets it full.
                        questClearRoad_.value = 0;
                    }
                    if (questClearFogs_ != null)
                    {
                        foreach (SimUIQuestFog fog in questClearFogs_)
                        {
                            fog.Setup();
                        }
                    }
                }
                // When no open non-gacha icon comes before the opened one, for example when it is
                // first in _icons, the potato starts on the opened icon and does not walk.
                if (potatoIcon_ == null)
                {
                    potatoIcon_ = questClearIcon_;
                    potatoIconTo_ = null;
                }
            }
            else
            {
                // With no opening there is no walk target, and potatoIcon stays on the last open
                // non-gacha icon.
                potatoIconTo_ = null;
            }

            foreach (SimJsonWorldFriendData friend in questList.friend)
            {
                // Friends are added only to non-gacha icons. A friend on a quest that is not on
                // this map is skipped.
                SimUIQuestIconRoot icon = normalIcons_.Find(p => p.questId == friend.questId);
                if (icon != null)
                {
                    icon.AddFriend(friend);
                }
            }
        }

        /// <summary>
        /// 開放演出の終了（道は伸び切り、霧は晴れ、じゃがいもは開放先に居る）
        /// </summary>
        public void FinishiClearAction()
        {
            // Sets the end state whether or not the action ran to the end: the road is full and
            // the fogs are hidden.
            if (questClearRoad_ != null)
            {
                questClearRoad_.value = 1;
            }
            if (questClearFogs_ != null)
            {
                foreach (SimUIQuestFog fog in questClearFogs_)
                {
                    fog.gameObject.SetActive(false);
                }
            }
            // The potato moves only if there was a walk target. All clear fields are then nulled,
            // so a second call changes nothing.
            if (potatoIconTo_ != null)
            {
                potatoIcon_ = potatoIconTo_;
            }
            potatoIconTo_ = null;
            questClearIcon_ = null;
            questClearRoad_ = null;
            questClearFogs_ = null;
        }

        /// <summary>
        /// 自分のアイコンをじゃがいもの居るクエストに付ける
        /// </summary>
        public void AddSelfIcon()
        {
            // With no open non-gacha quest and no opening there is no potato icon, and nothing is
            // added.
            if (potatoIcon_ == null)
            {
                return;
            }
            potatoIcon_.AddFriend(new SimJsonWorldFriendData() { name = SimParamManager.jsonHome.userParam.name });
        }

        /// <summary>
        /// じゃがいもを from のアイコン位置から to のアイコン位置へ rate (0..1) だけ進めて置く。
        /// root は from のアイコンの子。
        /// </summary>
        public void PlacePotato(GameObject root, GameObject potato, SimUIQuestIconRoot from, SimUIQuestIconRoot to = null, float rate = 0)
        {
            Vector3 position = from.potatoPosition;
            if (to != null)
            {
                // The target is to's potato position in from's local space: the offset between the
                // two icons plus to's own potato offset. For example, from at (0,0) with potato
                // offset (0,10) and to at (100,50) with offset (0,10) gives a target of (100,60),
                // and rate 0.5 places the root at (50,35).
                Vector3 target = to.transform.localPosition - from.transform.localPosition + to.potatoPosition;
                position = Vector3.Lerp(position, target, rate);
            }
            root.transform.localPosition = position;
            // Rotation and scale always come from from, even partway towards to.
            potato.transform.localRotation = Quaternion.Euler(from.potatoRotation);
            potato.transform.localScale = from.potatoScale;
        }

        SimJsonQuestSimpleData findQuest_(SimJsonQuestList questList, int questId)
        {
            // Worlds are searched in list order, and the first world holding the id wins.
            foreach (SimJsonWorldData world in questList.world)
            {
                SimJsonQuestSimpleData questData = Array.Find(world.quest, p => p.questId == questId);
                if (questData != null)
                {
                    return questData;
                }
            }
            return null;
        }
    }
}
