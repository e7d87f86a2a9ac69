/*
 * Drives a battle's visual and audio feedback. It turns effect and fly specs into pooled nodes
 * attached to battlers, the field or this object, and runs 2D damage numbers, a cut-in name and a
 * notice board that Awake creates on UI panels. Sound entries and delayed spawns go into a
 * time-ordered queue grouped by cancel key, and Update runs and removes the entries that are due
 * each frame. Memory warnings only set flags, limited by an allowed count and a minimum interval.
 * The next Update then clears the queue, purges every pool and unloads unused assets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rpg.Battle.Data;
using DRAROTEC;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Rpg.Battle
{
    /// <summary>
    /// バトルのエフェクト表現.
    /// </summary>
    public class BattleEffector : MonoBehaviour
    {
        /// <summary>
        /// Minimum number of real seconds between two accepted memory warnings.
        /// OnReceiveMemoryWarning compares it against Time.realtimeSinceStartup, so time scaling
        /// does not affect it.
        /// </summary>
        private const float minPurgeInterval = 1.0F;
        /// <summary>
        /// Bucket for delayed actions queued without a key. AddDelayAction and CancelDelayAction
        /// both map a null or empty key to this value, so calling CancelDelayAction() with no
        /// argument cancels everything queued without a key.
        /// </summary>
        private const string defaultCancelKey = "_default";

        /// <summary>
        /// One queued callback. delayTime holds the absolute Time.time at which it becomes due, not
        /// the length of the delay; AddDelayAction converts one to the other.
        /// </summary>
        public struct DelayAction
        {
            public float delayTime;
            public Action action;
        }

        /// <summary>
        /// Created on the first ShowGearUpEffect call and then reused. Update hides it once its
        /// particles stop, and later calls only reactivate it.
        /// </summary>
        private ScalableParticle gearUpEffect;

        /// <summary>
        /// Scratch buffers filled by CreateEffectHunterAll and CreateEffectMonsterAll. They are
        /// copied with ToArray and cleared before returning, so they are empty between calls; the 4
        /// is only the starting capacity.
        /// </summary>
        private List<BattleEffectNode> hunterNodeList = new List<BattleEffectNode>(4);
        private List<BattleEffectNode> monsterNodeList = new List<BattleEffectNode>(4);

        /// <summary>
        /// Scratch buffer for the public CreateFly overload, emptied the same way after each call.
        /// </summary>
        private List<BattleFlyNode> flyNodeList = new List<BattleFlyNode>(16);

        /// <summary>
        /// The damage numbers, cut-in and notice board views are created in Awake and destroyed in
        /// OnDestroy. The methods that use them assume Awake has already run.
        /// </summary>
        private BattleDamageEffect damageEffect;
        private CombineGearBurstNameView cutinNameView;

        private NoticeBoardView noticeBoard;

        /// <summary>
        /// Pending actions per cancel key. A key's list is emptied but never removed, so every key
        /// that has been used stays in the dictionary.
        /// </summary>
        private Dictionary<string, List<DelayAction>> delayActionDict = new Dictionary<string, List<DelayAction>>();

        public Transform CachedTrans { get; private set; }

        /// <summary>
        /// Passed to the controller of every effect and fly node through SetParameter. Awake sets
        /// it from BattleRules, and it can be changed afterwards.
        /// </summary>
        public int MaxParticleNum { get; set; }

        /// <summary>
        /// Number of memory warnings that may still trigger a purge. Awake sets it to 1, so after
        /// that first purge later warnings are ignored unless another caller raises it.
        /// </summary>
        public int AllowPurgeCount { get; set; }

        /// <summary>
        /// Set by OnReceiveMemoryWarning and reset by the next Update after it has purged. The same
        /// applies to IsNeedUnload below.
        /// </summary>
        public bool IsNeedPurge { get; set; }

        public bool IsNeedUnload { get; set; }

        /// <summary>
        /// Real time of the last accepted purge. Because it starts at 0, a warning during the first
        /// second after startup fails the interval check.
        /// </summary>
        float lastPurgeTime = 0.0F;

        /// <summary>
        /// Incremented once for every effect and fly node created, so SerialId values follow
        /// creation order across both kinds.
        /// </summary>
        private int serialId = 0;

        /// <summary>
        /// Caches the transform and builds the three UI views. CachedTrans is used as the search
        /// root and pool parent by most methods below, so those methods depend on Awake having run.
        /// </summary>
        void Awake()
        {
            this.CachedTrans = this.transform;
            this.MaxParticleNum = BattleRules.Instance.maxParticleNum;
            this.IsNeedPurge = false;
            this.IsNeedUnload = false;

            // The damage effect and cut-in go on the main panel anchored at the center, while the
            // notice board below goes on the panel mapped from RpgUIPanelId.Above, anchored at the
            // top.
            damageEffect = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Center, BattleResources.GetPrefab(BattleResources.CommonModelPath("DamageEffect"))).GetComponent<BattleDamageEffect>();
            cutinNameView = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Center, BattleResources.GetPrefab(BattleResources.CommonModelPath("CombineGearBurstName"))).GetComponent<CombineGearBurstNameView>();

            noticeBoard = SysUIPanelManager.Instantiate2d(RpgUIManager.GetPanelId(RpgUIPanelId.Above), SysUIAnchorType.Top, BattleResources.GetPrefab(BattleResources.CommonModelPath("NoticeBoard"))).GetComponent<NoticeBoardView>();

            this.AllowPurgeCount = 1;
            // The event is accessed through the type, so it is static. OnDestroy removes the
            // handler so a destroyed effector is not called.
            SysNativePlugin.didReceiveMemoryWarning += OnReceiveMemoryWarning;

        }

        /// <summary>
        /// Each frame, Update runs any pending purge and unload, hides the finished gear-up effect,
        /// then runs and removes every due delayed action.
        /// </summary>
        void Update()
        {
            if (this.IsNeedPurge)
            {
                SysDebug.Log("Pool Purge!!!");
                // Queued delayed actions are discarded before the pools are purged, so callbacks
                // queued earlier never run after the purge.
                ClearDelayAction();
                SysResourceRequestPool.PurgeCache();
                // GetComponentsInChildren without arguments returns only active pool factories
                // under this object, this object included.
                foreach (var pf in GetComponentsInChildren<BattlePoolFactory>())
                {
                    pf.Purge();
                }
                this.IsNeedPurge = false;
            }

            if (this.IsNeedUnload)
            {
                SysDebug.Log("Resource Unloaded!!!");
                Resources.UnloadUnusedAssets();
                this.IsNeedUnload = false;
            }

            // The gear-up effect is only hidden, not destroyed, so ShowGearUpEffect can show it
            // again without reloading the prefab.
            if (gearUpEffect != null && gearUpEffect.gameObject.activeSelf && !gearUpEffect.IsPlaying)
            {
                gearUpEffect.gameObject.SetActive(false);
            }



            // ディレイしている処理を実行する.
            float nowTime = Time.time;
            // The key/list pairs are copied first, so an action that queues under a new cancel key
            // during the loop does not change the dictionary while it is being enumerated.
            var keyValueList = delayActionDict.Select(x => new { Key = x.Key, DAList = x.Value }).ToList();
            foreach (var keyValue in keyValueList)
            {
                List<DelayAction> actionList = keyValue.DAList;
                string cancelKey = keyValue.Key;

                // Pairs each due action with its current index. For example, with due times [1.0,
                // 5.0, 0.5] and nowTime 2.0, the result is index 0 and index 2.
                var tupleList = actionList.Select((da, idx) => new { da, idx }).Where(x => x.da.delayTime <= nowTime).ToList();

                // インデックスの大きい要素から実行する.
                tupleList.Reverse();

                // インデックスを指定して削除する.
                foreach (var tuple in tupleList)
                {
                    // Continuing the example, the reversed order runs index 2 and removes it, then
                    // runs index 0 and removes it, leaving [5.0]. Removing the lower index first
                    // would shift index 2 to 1. Actions appended during the loop go at the end and
                    // do not shift these indices.
                    tuple.da.action();
                    actionList.RemoveAt(tuple.idx);
                }

                // The list was changed in place, so this stores the same reference back under its
                // key.
                delayActionDict[cancelKey] = actionList;
            }

        }

        /// <summary>
        /// Destroys the four objects this component instantiated and detaches the memory-warning
        /// handler. Fields are set to null so the null checks stay meaningful if OnDestroy runs
        /// again.
        /// </summary>
        void OnDestroy()
        {
            if (gearUpEffect != null)
            {
                Destroy(gearUpEffect.gameObject);
                gearUpEffect = null;
            }
            if (damageEffect != null)
            {
                Destroy(damageEffect.gameObject);
                damageEffect = null;
            }
            if (cutinNameView != null)
            {
                Destroy(cutinNameView.gameObject);
                cutinNameView = null;
            }
            if (noticeBoard != null)
            {
                Destroy(noticeBoard.gameObject);
                noticeBoard = null;
            }
            SysNativePlugin.didReceiveMemoryWarning -= OnReceiveMemoryWarning;
        }

        /// <summary>
        /// エフェクトをプリロードする
        /// </summary>
        public void PreloadResources(bool isAsync)
        {
            EffectBaseData effBase = EffectBaseData.Instance;
            foreach (var effPack in HunterBaseData.Instance.effectPacks)
            {
                foreach (var effKey in effPack.effects)
                {
                    EffectSpec spec = effBase.GetEffectSpec(BattlerType.Hunter, effKey);
                    if (spec != null)
                    {
                        PreloadPrefab(spec.assetType, spec.asset, isAsync);
                    }
                }
            }
        }
        /// <summary>
        /// foreach over a null array throws, so callers must pass an array, which may be empty.
        /// </summary>
        public void PreloadEffectPackResources(BattlerType battlerType, EffectPack[] effectPacks, bool isAsync)
        {
            foreach (var pack in effectPacks)
            {
                PreloadEffectPackResources(battlerType, pack, isAsync);
            }
        }
        /// <summary>
        /// A pack's effects and flies arrays may each be null, in which case that part is skipped.
        /// Keys with no spec reach PreloadEffectResource or PreloadFlyResource as null and are
        /// ignored there.
        /// </summary>
        public void PreloadEffectPackResources(BattlerType battlerType, EffectPack effectPack, bool isAsync)
        {
            EffectBaseData effBase = EffectBaseData.Instance;
            FlyBaseData flyBase = FlyBaseData.Instance;
            if (effectPack.effects != null)
            {
                foreach (var effKey in effectPack.effects)
                {
                    PreloadEffectResource(effBase.GetEffectSpec(battlerType, effKey), isAsync);
                }
            }
            if (effectPack.flies != null)
            {
                foreach (var flyKey in effectPack.flies)
                {
                    PreloadFlyResource(flyBase.GetFlySpec(battlerType, flyKey), isAsync);
                }
            }
        }
        /// <summary>
        /// Same walk as the effect pack overloads, applied to trigger definitions.
        /// </summary>
        public void PreloadTriggerResources(BattlerType battlerType, Trigger[] triggers, bool isAsync)
        {
            foreach (var trigger in triggers)
            {
                PreloadTriggerResources(battlerType, trigger, isAsync);
            }
        }
        public void PreloadTriggerResources(BattlerType battlerType, Trigger trigger, bool isAsync)
        {
            EffectBaseData effBase = EffectBaseData.Instance;
            FlyBaseData flyBase = FlyBaseData.Instance;
            if (trigger.effects != null)
            {
                foreach (var effKey in trigger.effects)
                {
                    PreloadEffectResource(effBase.GetEffectSpec(battlerType, effKey), isAsync);
                }
            }
            if (trigger.flies != null)
            {
                foreach (var flyKey in trigger.flies)
                {
                    PreloadFlyResource(flyBase.GetFlySpec(battlerType, flyKey), isAsync);
                }
            }
        }
        /// <summary>
        /// A null spec does nothing, and a non-null spec loads only if its assetType is
        /// EffectModel.
        /// </summary>
        public void PreloadEffectResource(EffectSpec spec, bool isAsync)
        {
            if (spec != null)
            {
                PreloadPrefab(spec.assetType, spec.asset, isAsync);
            }
        }
        public void PreloadFlyResource(FlySpec spec, bool isAsync)
        {
            if (spec != null)
            {
                PreloadPrefab(spec.assetType, spec.asset, isAsync);
            }
        }

        /// <summary>
        /// エフェクトを作成する.
        /// </summary>
        public BattleEffectNode[] CreateEffect(IBattleInfo battleInfo, Battler battler, EffectSpec spec, bool autoPurge = true)
        {
            if (spec == null)
            {
                SysDebug.Log("Effect Spec is Null");
                return null;
            }

            // When the context hides other battlers' effects, only effects with priority 0 are
            // shown for anything other than the player's own hunter, monsters included.
            if (BattleContext.Instance.HideHunterEffectExceptSelf && battler != battleInfo.MyOwnHunter && spec.priority > 0)
            {
                return null;
            }

            GameObject prefab = GetPrefab(spec.assetType, spec.asset);
            if (prefab == null)
            {
                SysDebug.Log("Effect Prefab is Null");
                return null;
            }

            BattleEffectNode[] nodes = null;

            switch (spec.parent)
            {
                case TargetObject.Self:
                    if (battler is Hunter) 
                    {
                        // Self places a single node at the battler's join node chosen by
                        // spec.node.
                        nodes = new BattleEffectNode[] { CreateEffect(prefab, GetEffectNode((Hunter)battler, spec.node), spec, autoPurge) };
                    }
                    else if (battler is Monster)
                    {
                        nodes = new BattleEffectNode[] { CreateEffect(prefab, GetEffectNode((Monster)battler, spec.node), spec, autoPurge) };
                    }
                    break;

                case TargetObject.Opponent:
                    if (battler is Hunter)
                    {
                        // Opponent targets the other side: every living monster for a hunter,
                        // every living hunter for a monster.
                        nodes = CreateEffectMonsterAll(battleInfo, prefab, spec, autoPurge);
                    }
                    else if (battler is Monster)
                    {
                        nodes = CreateEffectHunterAll(battleInfo, prefab, spec, autoPurge);
                    }
                    break;

                case TargetObject.HunterAll:
                    nodes = CreateEffectHunterAll(battleInfo, prefab, spec, autoPurge);
                    break;

                case TargetObject.HunterAllWithoutSelf:
                    // For a hunter, its own Id is skipped. Any other battler passes -1, the same
                    // value as the parameter's default.
                    nodes = CreateEffectHunterAll(battleInfo, prefab, spec, autoPurge, (battler is Hunter) ? ((Hunter)battler).Id : -1); 
                    break;

                case TargetObject.MonsterAll:
                        nodes = CreateEffectMonsterAll(battleInfo, prefab, spec, autoPurge);
                    break;

                case TargetObject.MonsterAllWithoutSelf:
                    nodes = CreateEffectMonsterAll(battleInfo, prefab, spec, autoPurge, (battler is Monster) ? ((Monster)battler).Id : -1);
                    break;

                case TargetObject.Field:
                    nodes = new BattleEffectNode[1];
                    // Field attaches a single node to the battle's field root, whoever the battler
                    // is.
                    nodes[0] = CreateEffect(prefab, battleInfo.FieldRoot, spec, autoPurge);
                    break;

                default:

                    break;
            }

            if (nodes == null)
            {
                SysDebug.Log("Effects is Null");
            }

            return nodes;
        }

        public void CreateEffectAtStartTime(IBattleInfo battleInfo, Battler battler, EffectSpec spec, Action<BattleEffectNode[]> modifyAction = null)
        {
            CreateEffectAtStartTimeWithCancelKey(battleInfo, battler, spec, defaultCancelKey, modifyAction);
        }

        public void CreateEffectAtStartTimeWithCancelKey(IBattleInfo battleInfo, Battler battler, EffectSpec spec, string cancelKey, Action<BattleEffectNode[]> modifyAction = null)
        {
            // With a positive startTime, the prefab is preloaded asynchronously now and creation
            // is queued under cancelKey. Zero or a negative value creates the effect immediately.
            if (spec.startTime > 0.0F)
            {
                PreloadPrefab(spec.assetType, spec.asset, true);

                AddDelayAction(spec.startTime, () =>
                {
                    // The spec is resolved against the battle state when the delay ends, so alive
                    // checks and the hide option use the state at that moment.
                    BattleEffectNode[] nodes = CreateEffect(battleInfo, battler, spec);
                    // modifyAction is skipped for null results but still runs for an empty array.
                    if (modifyAction != null && nodes != null)
                    {
                        modifyAction(nodes);
                    }
                }, cancelKey);

            }
            else
            {
                BattleEffectNode[] nodes = CreateEffect(battleInfo, battler, spec);
                if (modifyAction != null && nodes != null)
                {
                    modifyAction(nodes);
                }
            }
        }

        /// <summary>
        /// 飛ぶエフェクトを作成する.
        /// </summary>
        public BattleFlyNode[] CreateFly(IBattleInfo battleInfo, Battler battler, FlySpec spec)
        {
            if (spec == null)
            {
                SysDebug.Log("Fly Spec is Null");
                return null;
            }

            if (BattleContext.Instance.HideHunterEffectExceptSelf && battler != battleInfo.MyOwnHunter && spec.priority > 0)
            {
                return null;
            }

            GameObject prefab = GetPrefab(spec.assetType, spec.asset);
            if (prefab == null)
            {
                SysDebug.Log("Fly Prefab is Null");
                return null;
            }

            switch (spec.parent)
            {
                case TargetObject.Self:
                    if (battler is Hunter)
                    {
                        Hunter hunter = battler.Cast<Hunter>();
                        return CreateFly(battleInfo, battler, prefab, GetEffectNode(hunter, spec.node), spec);
                    }
                    else if (battler is Monster)
                    {
                        Monster monster = battler.Cast<Monster>();
                        return CreateFly(battleInfo, battler, prefab, GetEffectNode(monster, spec.node), spec);
                    }
                    break;

                case TargetObject.Field:
                    return CreateFly(battleInfo, battler, prefab, battleInfo.FieldRoot, spec);

                default:
                    break;
            }

            SysDebug.Log("Fly is Null");
            return null;
        }

        public void CreateFlyAtStartTime(IBattleInfo battleInfo, Battler battler, FlySpec spec, Action<BattleFlyNode[]> modifyAction = null)
        {
            CreateFlyAtStartTimeWithCancelKey(battleInfo, battler, spec, defaultCancelKey, modifyAction);
        }

        public void CreateFlyAtStartTimeWithCancelKey(IBattleInfo battleInfo, Battler battler, FlySpec spec, string cancelKey, Action<BattleFlyNode[]> modifyAction = null)
        {
            // Same deferral rule as CreateEffectAtStartTimeWithCancelKey, but driven by
            // spec.start_time.
            if (spec.start_time > 0.0F)
            {
                PreloadPrefab(spec.assetType, spec.asset, true);

                AddDelayAction(spec.start_time, () =>
                {
                    BattleFlyNode[] nodes = CreateFly(battleInfo, battler, spec);
                    if (modifyAction != null && nodes != null)
                    {
                        modifyAction(nodes);
                    }
                }, cancelKey);

            }
            else
            {
                BattleFlyNode[] nodes = CreateFly(battleInfo, battler, spec);
                if (modifyAction != null && nodes != null)
                {
                    modifyAction(nodes);
                }
            }
        }

        /// <summary>
        /// エフェクトを作成されている全てのプールから全要素を削除する.
        /// </summary>
        public void ClearAll()
        {
            if (CachedTrans != null)
            {
                foreach (var pf in CachedTrans.GetComponentsInChildren<BattlePoolFactory>())
                {
                    pf.ClearAll();
                }
            }
        }

        /// <summary>
        /// エフェクトを作成されている全てのプールから特定のタグの要素を削除する.
        /// 一部のパーティクルを止めたい場合の用途.
        /// </summary>
        public void ClearWithTag(int tag)
        {
            if (CachedTrans != null)
            {
                foreach (var pf in CachedTrans.GetComponentsInChildren<BattlePoolFactory>())
                {
                    pf.ClearWithTag(tag);
                }
            }
        }

        /// <summary>
        /// Returns null without instantiating anything when the prefab is null.
        /// </summary>
        public GameObject CreateScreenEffect(GameObject prefab, Vector3 pos, Vector3 uiOffset)
        {
            GameObject entity = null;
            if (prefab != null)
            {
                entity = SysUIPanelManager.Instantiate3d(SysUIPanelId.Main, prefab, pos, uiOffset);
            }
            return entity;
        }

        public void CreateScreenEffect(GameObject prefab, Vector3 pos, Vector3 uiOffset, float purgeTime)
        {
            GameObject entity = CreateScreenEffect(prefab, pos, uiOffset);
            if (entity != null)
            {
                // The instance is scheduled for destruction purgeTime seconds later. A null prefab
                // does nothing.
                Destroy(entity, purgeTime);
            }
        }

        public void ShowGearUpEffect()
        {
            // The first call loads the prefab and places the instance at the world point of the
            // combo counter. Later calls reuse the same instance at that position. If the prefab
            // is missing, the method returns without creating anything.
            if (gearUpEffect == null)
            {
                GameObject prefab = GetPrefab(AssetType.EffectModel, "eff_btl_combo_plus_01");
                if (prefab == null)
                {
                    return;
                }
                Vector3 comboCountPos = Camera.main.ScreenToWorldPoint(RpgUIManager.comboCtrl.ComboCountPos);
                gearUpEffect = prefab.InstantiateAsChild(this.CachedTrans, comboCountPos).AddComponent<ScalableParticle>();
            }

            gearUpEffect.gameObject.SetActive(true);
        }

        public void CreateMonsterDamageEffect(Hunter hunter, long damage, string message, bool spDamage, bool finish, float exScale = 1.0F)
        {
            BattleRules br = BattleRules.Instance;
            // The final scale is the own/other size times exScale, times the finish size when
            // finish is set. For example, own size 1.2, exScale 1.5 and finish size 2 give 3.6.
            float scale = (hunter.Status.IsMyOwn) ? br.dispMyHunterDamageSize : br.dispOtherHunterDamageSize;
            scale *= exScale;
            
            
            if (finish)
            {
                scale *= br.dispFinishHunterDamageSize;
            }
            int combo = hunter.Status._comboCount;
            // Other players' hunters get no combo count and no message, so only the player's own
            // numbers show these extras.
            if (!hunter.Status.IsMyOwn)
            {
                combo = 0;
                message = null;
            }

            if (spDamage)
            {
                damageEffect.ShowSpDamage(hunter.Status.Profile.posId, damage, hunter.View.MyColor, message, scale);
            }
            else
            {
                damageEffect.ShowDamage(hunter.Status.Profile.posId, damage, hunter.View.MyColor, message, combo, scale);
            }
        }

        public void CreateMonsterMissEffect(Hunter hunter)
        {
            BattleRules br = BattleRules.Instance;
            // The miss and gear burst displays below use only the own/other size, with no exScale
            // or finish multiplier.
            float scale = (hunter.Status.IsMyOwn) ? br.dispMyHunterDamageSize : br.dispOtherHunterDamageSize;
            damageEffect.ShowMiss(hunter.Status.Profile.posId, hunter.View.MyColor, scale);
        }

        public void CreateGearBurstDamageEffect(Hunter hunter, long damage)
        {
            BattleRules br = BattleRules.Instance;
            float scale = (hunter.Status.IsMyOwn) ? br.dispMyHunterDamageSize : br.dispOtherHunterDamageSize;
            damageEffect.ShowGearBurstDamage(hunter.Status.Profile.posId, damage, hunter.View.MyColor, scale);
        }

        public void CreateGearBurstMissEffect(Hunter hunter)
        {
            BattleRules br = BattleRules.Instance;
            float scale = (hunter.Status.IsMyOwn) ? br.dispMyHunterDamageSize : br.dispOtherHunterDamageSize;
            damageEffect.ShowGearBurstMiss(hunter.Status.Profile.posId, hunter.View.MyColor, scale);
        }

        public void CreateGearBurstMissHitEffect(Hunter hunter)
        {
            BattleRules br = BattleRules.Instance;
            float scale = (hunter.Status.IsMyOwn) ? br.dispMyHunterDamageSize : br.dispOtherHunterDamageSize;
            damageEffect.ShowGearBurstMissHit(hunter.Status.Profile.posId, hunter.View.MyColor, scale);
        }

        public void CreateGearBurstInvalidEffect(Hunter hunter)
        {
            BattleRules br = BattleRules.Instance;
            float scale = (hunter.Status.IsMyOwn) ? br.dispMyHunterDamageSize : br.dispOtherHunterDamageSize;
            damageEffect.ShowGearBurstInvalid(hunter.Status.Profile.posId, hunter.View.MyColor, scale);
        }

        public void CutinCombineGearBurst(string gbName)
        {
            cutinNameView.StartCutin(gbName);
        }

        public void EntryNoticeMessage(string message)
        {
            noticeBoard.EntryMessage(message);
        }

        public void PlaySE(string name)
        {
            PlaySEWithCancelKey(name, defaultCancelKey);
        }

        public void PlaySEWithCancelKey(string name, string cancelKey)
        {
            PlaySEWithCancelKey(SEBaseData.Instance.GetSEPack(name), cancelKey);
        }

        public void PlaySE(SEPack sePack)
        {
            PlaySEWithCancelKey(sePack, defaultCancelKey);
        }

        /// <summary>
        /// Each SE entry with a non-empty queue name plays now or after its delay under cancelKey,
        /// and entries with an empty name are skipped. queName is a fresh local on each pass, so
        /// each closure plays its own entry.
        /// </summary>
        public void PlaySEWithCancelKey(SEPack sePack, string cancelKey)
        {
            if (sePack != null && sePack.seDatas != null)
            {
                foreach (var se in sePack.seDatas)
                {
                    string queName = se.queName;
                    if (!string.IsNullOrEmpty(queName))
                    {
                        Action action = () =>
                        {
                            SysAudioPlayer.PlaySE(queName);
                        };
                        if (se.delay > 0.0F)
                        {
                            AddDelayAction(se.delay, action, cancelKey);
                        }
                        else
                        {
                            action(); // 再生する.
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores Time.time + delayTime as the due time. A zero or negative delay runs on the next
        /// Update, because the due time is already at or before the current time. Time.time follows
        /// Time.timeScale, so a time scale of 0 holds every entry back.
        /// </summary>
        public void AddDelayAction(float delayTime, Action action, string cancelKey = null)
        {
            if (string.IsNullOrEmpty(cancelKey))
            {
                cancelKey = defaultCancelKey;
            }

            List<DelayAction> delayList;
            if (!delayActionDict.TryGetValue(cancelKey, out delayList))
            {
                delayList = new List<DelayAction>(8);
                delayActionDict.Add(cancelKey, delayList);
            }

            delayList.Add(new DelayAction() { delayTime = Time.time + delayTime, action = action });
        }

        public void AddDelayActionByFrame(int delayFrame, Action action, string cancelKey = null)
        {
            // Converts frames to seconds at the target frame rate. For example, 30 frames at 60
            // gives 0.5 seconds. When targetFrameRate is 0 or less, the context's DefaultFrameRate
            // is used instead.
            float delayTime = (float)delayFrame / (float)((Application.targetFrameRate > 0) ? Application.targetFrameRate : BattleContext.Instance.DefaultFrameRate);
            AddDelayAction(delayTime, action, cancelKey);
        }

        public void CancelDelayAction(string cancelKey = null)
        {
            if (string.IsNullOrEmpty(cancelKey))
            {
                cancelKey = defaultCancelKey;
            }

            List<DelayAction> delayList;
            if (delayActionDict.TryGetValue(cancelKey, out delayList))
            {
                // Only the list is emptied. The key stays, so later AddDelayAction calls reuse the
                // same list.
                delayList.Clear();
            }
        }

        /// <summary>
        /// Empties every key's list, as Update does before a purge. It also stops any coroutine
        /// started by the name InvokeDelayAction.
        /// </summary>
        public void ClearDelayAction()
        {

            foreach (var list in delayActionDict.Values)
            {
                list.Clear();
            }

            StopCoroutine("InvokeDelayAction");
        }

        /// <summary>
        /// Creates one node per living hunter whose Id differs from withoutId, so the array length
        /// is that count and may be 0. CreateEffectMonsterAll below does the same for monsters.
        /// </summary>
        private BattleEffectNode[] CreateEffectHunterAll(IBattleInfo battleInfo, GameObject prefab, EffectSpec spec, bool autoPurge, int withoutId = -1)
        {
            foreach (var hunter in battleInfo.HunterList) 
            {
                if (hunter.Id != withoutId && hunter.Status.IsAlive)
                {
                    hunterNodeList.Add(CreateEffect(prefab, GetEffectNode(hunter, spec.node), spec, autoPurge));
                }
            }
            var ret = hunterNodeList.ToArray();
            hunterNodeList.Clear();
            return ret;
        }

        private BattleEffectNode[] CreateEffectMonsterAll(IBattleInfo battleInfo, GameObject prefab, EffectSpec spec, bool autoPurge, int withoutId = -1)
        {
            foreach (var monster in battleInfo.MonsterList)
            {
                if (monster.Id != withoutId && monster.Status.IsAlive)
                {
                    monsterNodeList.Add(CreateEffect(prefab, GetEffectNode(monster, spec.node), spec, autoPurge));
                }
            }
            var ret = monsterNodeList.ToArray();
            monsterNodeList.Clear();
            return ret;
        }

        /// <summary>
        /// targetTrans keeps the requested attachment point. For the four Target methods, the node
        /// is instead parented under this object and follows targetTrans, so it does not inherit
        /// that transform's hierarchy.
        /// </summary>
        private BattleEffectNode CreateEffect(GameObject prefab, Transform parent, EffectSpec spec, bool autoPurge)
        {

            Transform targetTrans = parent;
            switch (spec.method)
            {
                case EffectSpec.Method.Target:
                case EffectSpec.Method.TargetStrict:
                case EffectSpec.Method.TargetOnlyOnce:
                case EffectSpec.Method.TargetStrictOnlyOnce:
                    parent = CachedTrans;
                    break;
                default:
                    break;
            }

            // The pool comes from the factory for the chosen parent and is specific to this
            // prefab. Lifetime, fade time and maximum count come from the spec.
            var pool = BattlePoolFactory.Get(parent).GetEffectPool(prefab);
            BattleEffectNode node = pool.CreateEffect(spec.lifeTime, spec.fadeTime, spec.maxNum);
            // OnPurge.Control disables auto-purge even when the caller passed true.
            node.AutoPurge = autoPurge && spec.onPurge != EffectSpec.OnPurge.Control;
            node.SetAnimationSpeed(spec.scale_speed);
            node.Controller.SetParameter(spec.scale_x, spec.scale_speed, this.MaxParticleNum);
            node.SerialId = serialId++;
            node.Tag = 0;

            switch (spec.method)
            {
                case EffectSpec.Method.TargetOnlyOnce:
                case EffectSpec.Method.TargetStrictOnlyOnce:
                    // The OnlyOnce variants set IsOnlyOnce. Every other method resets it to false,
                    // so a reused pooled node does not keep an earlier true value.
                    node.IsOnlyOnce = true;
                    break;
                default:
                    node.IsOnlyOnce = false;
                    break;
            }

            switch (spec.method)
            {
                // Matrix uses the spec's offset, rotation and scale as local transform values
                // under the parent and clears any target. A method not listed in this switch
                // leaves the transform and target as the pool returned them.
                case EffectSpec.Method.Matrix:
                    node.CachedTrans.localPosition = new Vector3(spec.offset_x, spec.offset_y, spec.offset_z);
                    node.CachedTrans.localEulerAngles = new Vector3(spec.rotation_x, spec.rotation_y, spec.rotation_z);
                    node.CachedTrans.localScale = new Vector3(spec.scale_x, spec.scale_y, spec.scale_z);
                    node.TargetNode = null;
                    break;

                case EffectSpec.Method.Position:
                case EffectSpec.Method.Target:
                case EffectSpec.Method.TargetStrict:
                case EffectSpec.Method.TargetOnlyOnce:
                case EffectSpec.Method.TargetStrictOnlyOnce:
                    node.CachedTrans.localPosition = Vector3.zero;
                    node.CachedTrans.localRotation = Quaternion.identity;
                    node.CachedTrans.localScale = new Vector3(spec.scale_x, spec.scale_y, spec.scale_z);
                    node.TargetNode = targetTrans;
                    // Only TargetStrict follows the target's rotation; the other Target and Position
                    // methods use plain world-space offsets.
                    node.NowOffsetUsage = (spec.method == EffectSpec.Method.TargetStrict) ? BattleEffectNode.OffsetUsage.WorldStrict : BattleEffectNode.OffsetUsage.World;
                    node.OffsetPosition = new Vector3(spec.offset_x, spec.offset_y, spec.offset_z);
                    node.OffsetRotation = new Vector3(spec.rotation_x, spec.rotation_y, spec.rotation_z);
                    break;

                // PositionInCam tracks the same target as Position, but its offsets are applied in
                // camera space.
                case EffectSpec.Method.PositionInCam:
                    node.CachedTrans.localPosition = Vector3.zero;
                    node.CachedTrans.localRotation = Quaternion.identity;
                    node.CachedTrans.localScale = new Vector3(spec.scale_x, spec.scale_y, spec.scale_z);
                    node.TargetNode = targetTrans;
                    node.NowOffsetUsage = BattleEffectNode.OffsetUsage.Camera;
                    node.OffsetPosition = new Vector3(spec.offset_x, spec.offset_y, spec.offset_z);
                    node.OffsetRotation = new Vector3(spec.rotation_x, spec.rotation_y, spec.rotation_z);
                    break;
            }

            // Called after all placement fields are set, so it uses the final target and offsets.
            node.TrackTarget();

            return node;
        }

        /// <summary>
        /// Creates one fly per target chosen by spec.target_parent, all starting from parent. Self
        /// treats any battler that is not a Hunter as a Monster. Opponent includes only living
        /// battlers. A value with no case returns an empty array, not null.
        /// </summary>
        public BattleFlyNode[] CreateFly(IBattleInfo battleInfo, Battler battler, GameObject prefab, Transform parent, FlySpec spec)
        {
            switch (spec.target_parent)
            {
                case TargetObject.Self:
                    if (battler is Hunter)
                    {
                        Hunter hunter = battler.Cast<Hunter>();
                        flyNodeList.Add(CreateFly(battleInfo, battler, prefab, parent, GetEffectNode(hunter, spec.target_node), spec));
                    }
                    else
                    {
                        Monster monster = battler.Cast<Monster>();
                        flyNodeList.Add(CreateFly(battleInfo, battler, prefab, parent, GetEffectNode(monster, spec.target_node), spec));
                    }
                    break;

                case TargetObject.Opponent:

                    if (battler is Hunter)
                    {
                        foreach (Monster monster in battleInfo.MonsterList) 
                        {
                            if (monster.Status.IsAlive)
                            {
                                flyNodeList.Add(CreateFly(battleInfo, battler, prefab, parent, GetEffectNode(monster, spec.target_node), spec));
                            }
                        }
                    }
                    else if (battler is Monster)
                    {
                        foreach (Hunter hunter in battleInfo.HunterList)
                        {
                            if (hunter.Status.IsAlive)
                            {
                                flyNodeList.Add(CreateFly(battleInfo, battler, prefab, parent, GetEffectNode(hunter, spec.target_node), spec));
                            }
                        }
                    }
                    break;

                case TargetObject.Field:
                    flyNodeList.Add(CreateFly(battleInfo, battler, prefab, parent, battleInfo.FieldRoot, spec));
                    break;
            }

            var ret = flyNodeList.ToArray();
            flyNodeList.Clear();
            return ret;
        }

        private BattleFlyNode CreateFly(IBattleInfo battleInfo, Battler battler, GameObject prefab, Transform parent, Transform target, FlySpec spec)
        {
            // The fly pool always lives under this object, whatever parent is; parent only anchors
            // the start position.
            var pool = BattlePoolFactory.Get(this.CachedTrans).GetFlyPool(prefab);
            BattleFlyNode node = pool.CreateFly(spec.life_time);
            node.Tangent = spec.tangent;
            node.BindTime = spec.bindTime;
            node.SetAnimationSpeed(spec.scale_speed);
            node.Controller.SetParameter(spec.scale_x, spec.scale_speed, this.MaxParticleNum);
            node.IsReverse = spec.direction == FlySpec.Direction.Reverse;
            node.Tracing = spec.facing == FlySpec.Facing.Tracing;
            node.SerialId = serialId++;
            node.Tag = 0;

            // 向きと大きさ.
            node.Rotation = new Vector3(spec.rotation_x, spec.rotation_y, spec.rotation_z);
            node.CachedTrans.localScale = new Vector3(spec.scale_x, spec.scale_y, spec.scale_z);

            // Start設定.
            node.Parent = parent;
            node.Offset = new Vector3(spec.offset_x, spec.offset_y, spec.offset_z);
            node.IsWorldSpace = spec.space == FlySpec.OffsetSpace.World;
            // The start and target updates get opposite flags derived from IsReverse, so a reverse
            // fly swaps which flag each end receives.
            node.UpdateStartPos(!node.IsReverse);

            // Target設定.
            node.Target = target;
            node.TargetOffset = new Vector3(spec.target_offset_x, spec.target_offset_y, spec.target_offset_z);
            node.IsTargetWorldSpace = spec.target_space == FlySpec.OffsetSpace.World;
            node.UpdateTargetPos(node.IsReverse);

            // Both easings map 0 to 0 and 1 to 1. At a rate of 0.5, EaseIn gives 1 - cos(π/4) ≈
            // 0.293 and EaseOut gives sin(π/4) ≈ 0.707. Any other value leaves interpFunc null.
            switch (spec.interp)
            {
                case FlySpec.Interp.EaseIn:
                    node.interpFunc = (float rate) =>
                    {
                        return 1.0F - Mathf.Cos(rate * Mathf.PI * 0.5F);
                    };
                    break;
                case FlySpec.Interp.EaseOut:
                    node.interpFunc = (float rate) =>
                    {
                        return Mathf.Sin(rate * Mathf.PI * 0.5F);
                    };
                    break;
                default:
                    node.interpFunc = null;
                    break;
            }

            // When the fly finishes, it either spawns the effect pack whose id is action_param, or
            // calls the method named action_param on the battler through SendMessage with an
            // object[] of battleInfo, battler and the target position. TargetPos is read at the
            // moment the callback fires.
            switch (spec.action)
            {
                case FlySpec.Action.SpawnEffect:
                    node.onFinished = () =>
                    {
                        SpawnEffectByFly(battleInfo, battler, node, spec.action_param);
                    };
                    break;
                case FlySpec.Action.InvokeMethod:
                    node.onFinished = () =>
                    {
                        battler.SendMessage(spec.action_param, new object[] { battleInfo, battler, node.TargetPos });
                    };
                    break;
                default:
                    break;
            }

            return node;
        }

        /// <summary>
        /// Looks up the pack in the hunter or monster data according to the battler's type. It
        /// creates each existing effect and gives every resulting node the fly's Tag, so
        /// ClearWithTag can clear them together. A battler of neither type finds no pack and
        /// nothing happens.
        /// </summary>
        private void SpawnEffectByFly(IBattleInfo battleInfo, Battler battler, BattleFlyNode parent, string packId)
        {
            BattlerType type = BattlerType.Hunter;
            EffectPack pack = null;
            if (battler is Hunter)
            {
                pack = HunterBaseData.Instance.GetEffectPack(packId);
            }
            else if (battler is Monster)
            {
                pack = MonsterBaseData.Instance.GetEffectPack(packId);
                type = BattlerType.Monster;
            }

            if (pack != null)
            {
                foreach (int effKey in pack.effects)
                {
                    EffectSpec es = EffectBaseData.Instance.GetEffectSpec(type, effKey);
                    if (es != null)
                    {
                        BattleEffectNode[] nodes = CreateEffect(battleInfo, battler, es);
                        if (nodes != null)
                        {
                            foreach (var node in nodes)
                            {
                                node.Tag = parent.Tag;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Only EffectModel assets are preloaded, and any other asset type is silently ignored.
        /// </summary>
        private void PreloadPrefab(AssetType assetType, string assetName, bool isAsync)
        {
            switch (assetType)
            {
                case AssetType.EffectModel:
                    BattleResources.PreloadPrefab(BattleResources.EffectModelPath(assetName), isAsync);
                    break;
            }
        }

        /// <summary>
        /// Returns null for any asset type other than EffectModel, which CreateEffect and CreateFly
        /// then log as a missing prefab.
        /// </summary>
        private GameObject GetPrefab(AssetType assetType, string assetName)
        {
            switch (assetType)
            {
                case AssetType.EffectModel:
                    return BattleResources.GetPrefab(BattleResources.EffectModelPath(assetName));
            }
            return null;
        }

        /// <summary>
        /// Effectの相対先を取得する.
        /// </summary>
        private Transform GetEffectNode(Hunter hunter, JoinNode joinNode)
        {
            return GetEffectNode(hunter.View, joinNode);
        }

        private Transform GetEffectNode(Monster monster, JoinNode joinNode)
        {
            return GetEffectNode(monster.View, joinNode);
        }

        /// <summary>
        /// The default JoinNode value attaches to the battler's root transform. Other values index
        /// the view's effect nodes by value minus one, so a value of 1 selects index 0.
        /// </summary>
        private Transform GetEffectNode(BattlerView view, JoinNode joinNode)
        {         
            if (joinNode == default(JoinNode))
            {
                return view.CachedTrans;
            }
            return view.GetEffectNode((int)joinNode - 1);
        }

        private IEnumerator InvokeDelayAction(Tuple<Action, float> param)
        {
            // Waits Value2 seconds, then invokes Value1 unless it is null.
            yield return new WaitForSeconds(param.Value2);
            if (param.Value1 != null)
            {
                param.Value1();
            }

            yield break;
        }

        /// <summary>
        /// With AllowPurgeCount at 1 and a first warning at 10 seconds, 10 - 0 &gt; 1 passes, the
        /// count drops to 0 and both flags are set. Later warnings are ignored until the count is
        /// raised again.
        /// </summary>
        private void OnReceiveMemoryWarning()
        {
            if (this.AllowPurgeCount > 0)
            {
                float nowTime = Time.realtimeSinceStartup;
                if (nowTime - this.lastPurgeTime > minPurgeInterval)
                {
                    this.lastPurgeTime = nowTime;
                    this.AllowPurgeCount--;
                    this.IsNeedPurge = true;
                    this.IsNeedUnload = true;
                }
            }
        }
    }
}
