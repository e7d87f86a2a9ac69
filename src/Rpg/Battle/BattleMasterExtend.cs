/*
 * Pairs dagger hits into single attack judgments, pools battle effects per prefab, and supplies
 * the base battler that runs named activity and state methods. A call to JudgeDaggerAttack with a
 * null key stores the first hit under a new GUID key and returns that key. A second call with the
 * same key adds the second hit, merges the flags and passes one combined attack to
 * BattleMaster.JudgeHunterAttack. ForceJudgeDaggerAttack judges a pack that is still waiting.
 * BattlePoolFactory keeps one effect pool and one fly pool component per prefab on its host
 * object. Battler resolves activity and state entries by name, keeps their arguments and runs a
 * cleanup action before the next entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DRAROTEC;
using Rpg.Battle;
using Rpg.Battle.Data;
using Rpg.Battle.State;
using Rpg.Battle.BuffStatus;

namespace Rpg.Battle
{
    /// <summary>
    /// Gathers the one or two hits of a dagger attack and hands the merged result to the
    /// BattleMaster given at construction.
    /// </summary>
    public class BattleMasterExtend
    {
        BattleMaster battleMaster;

        /// <summary>
        /// Packs whose first hit is recorded but not yet judged, keyed by the GUID string handed to
        /// the caller. An entry leaves the dictionary when the second hit or ForceJudgeDaggerAttack
        /// judges it.
        /// </summary>
        Dictionary<string, WAtkPack> daggerPackDict = new Dictionary<string, WAtkPack>();


        public BattleMasterExtend(BattleMaster battleMaster)
        {
            this.battleMaster = battleMaster;
        }

        /// <summary>
        /// Returns the key the caller must pass back for the second hit. A null key starts a new
        /// pack and returns its fresh key. A stored key completes the pack, judges it and returns
        /// null. Any other key changes nothing and is returned unchanged.
        /// </summary>
        public string JudgeDaggerAttack(
            string key,
            Hunter hunter,
            BiAttackData.HitInfo hitInfo,
            BiAttackData.ComboInfo comboInfo,
            int damageRate,
            int stun,
            int angry,
            int gb,
            int mb,
            int critical,
            int heart,
            bool isDropHeart,
            bool isSpAtk
        )
        {
            if (key == null)
            {
                // A new GUID per pack keeps Add below from meeting a duplicate key, which would
                // throw.
                key = Guid.NewGuid().ToString();
                WAtkPack pack;
                pack.key = key;
                pack.info1 = MakeInfo(hitInfo, comboInfo, damageRate, stun, angry, gb, mb, heart);
                // A null info2 marks a pack with one hit; JudgeHunterDaggerAttack turns it into
                // hitNum 1 if the pack is judged early.
                pack.info2 = null;
                pack.critical = critical;
                pack.heart = heart;
                pack.isDropHeart = isDropHeart ? 1 : 0;
                pack.isSpAtk = isSpAtk ? 1 : 0;
                daggerPackDict.Add(key, pack);
            }
            else
            {
                if(daggerPackDict.ContainsKey(key))
                {
                    // WAtkPack is a struct, so this is a copy. The changes below reach only the
                    // local copy, which is judged and then dropped along with the stored entry.
                    WAtkPack pack = daggerPackDict[key];
                    pack.info2 = MakeInfo(hitInfo, comboInfo, damageRate, stun, angry, gb, mb, heart);
                    // The second hit's critical and heart replace the first hit's values.
                    pack.critical = critical;
                    pack.heart = heart;
                    // The flags are OR-ed, so the merged attack drops a heart or counts as special
                    // if either hit did.
                    pack.isDropHeart = (pack.isDropHeart > 0 || isDropHeart) ? 1 : 0;
                    pack.isSpAtk = (pack.isSpAtk > 0 || isSpAtk) ? 1 : 0;
                    JudgeHunterDaggerAttack(hunter, pack);
                    daggerPackDict.Remove(key);
                    // Returning null tells the caller the pair is finished and that the next hit
                    // must start a new pack.
                    key = null;
                }
            }
            return key;
        }

        /// <summary>
        /// Holds one pending dagger attack: the first hit, an optional second hit, and values
        /// shared by the pair.
        /// </summary>
        [Serializable]
        public struct WAtkPack
        {
            [SerializeField]
            public string key;

            [SerializeField]
            public AtkInfo info1;
            /// <summary>
            /// Stays null until the second hit arrives or the pack is judged without one.
            /// </summary>
            [SerializeField]
            public AtkInfo? info2;

            [SerializeField]
            public int critical;
            [SerializeField]
            public int heart;
            /// <summary>
            /// Stored as 0 or 1 rather than bool; any value above 0 is read as true.
            /// </summary>
            [SerializeField]
            public int isDropHeart;
            [SerializeField]
            public int isSpAtk;


            /// <summary>
            /// Snapshot of one hit's timing, combo data and added gauge values, taken when the hit
            /// is reported.
            /// </summary>
            [Serializable]
            public struct AtkInfo
            {
                [SerializeField]
                public int frame;
                [SerializeField]
                public int rate;
                [SerializeField]
                public int shrinkRate;
                [SerializeField]
                public int downRate;
                [SerializeField]
                public int actionType;
                [SerializeField]
                public int needRarity;
                [SerializeField]
                public int comboTableMask;
                [SerializeField]
                public int damageRate;
                [SerializeField]
                public int addStun;
                [SerializeField]
                public int addAngry;
                [SerializeField]
                public int addGb;
                [SerializeField]
                public int addMb;
                [SerializeField]
                public int addHeart;
                [SerializeField]
                public long damageCap;
            }
        }

        /// <summary>
        /// Copies the hit and combo fields and the per-hit amounts into one AtkInfo. The damage cap
        /// comes from the combo, not from the hit.
        /// </summary>
        public WAtkPack.AtkInfo MakeInfo(
            BiAttackData.HitInfo hitInfo,
            BiAttackData.ComboInfo comboInfo,
            int damageRate,
            int stun,
            int angry,
            int gb,
            int mb,
            int heart
        )
        {
            WAtkPack.AtkInfo info;
            info.frame = hitInfo.frame;
            info.rate = hitInfo.rate;
            info.shrinkRate = hitInfo.shrinkRate;
            info.downRate = hitInfo.downRate;
            // The enum is stored as its int value so that the struct holds only plain fields.
            info.actionType = (int)comboInfo.actionType;
            info.needRarity = comboInfo.needRarity;
            info.comboTableMask = comboInfo.comboTableMask;
            info.damageRate = damageRate;
            info.addStun = stun;
            info.addAngry = angry;
            info.addGb = gb;
            info.addMb = mb;
            info.addHeart = heart;
            info.damageCap = comboInfo.DamageCap;
            return info;
        }

        /// <summary>
        /// Judges whatever pack is stored under key, even one with only its first hit. The caller's
        /// key is set to null before the lookup, so it comes back null whether or not a pack was
        /// found.
        /// </summary>
        public void ForceJudgeDaggerAttack(Hunter hunter, ref string key)
        {
            string temp = key;
            key = null;
            if(daggerPackDict.ContainsKey(temp))
            {
                WAtkPack pack = daggerPackDict[temp];
                JudgeHunterDaggerAttack(hunter, pack);
                daggerPackDict.Remove(temp);
            }
        }


        /// <summary>
        /// Builds the merged attack from a pack and submits it once. The combo data is read fresh
        /// from the hunter's current BiAttackIndex, not from the stored AtkInfo.
        /// </summary>
        void JudgeHunterDaggerAttack(
            Hunter hunter,
            WAtkPack pack
        )
        {
            NeoDaggerAttackState daggerAttackState = hunter.GetComponent<NeoDaggerAttackState>();
            BiAttackData.ComboInfo comboInfo = hunter.Status.BiAttackData.GetCombo(hunter.Status.BiAttackIndex);
            BiAttackData.HitInfo hitInfo = MakeDaggerHitInfo(pack);


            // hitNum is 2 only when a second hit was recorded.
            int hitNum = (pack.info2 == null) ? 1 : 2;
            long damageCap = DaggerDamageCap(pack);
            int damageRate = DaggerDamageRate(daggerAttackState, pack);
            // The rate is split evenly across the hits with integer division. For example, a
            // first-hit damageRate of 151 with two hits gives 75 per hit.
            damageRate /= hitNum;
            int stun = DaggerAddStun(daggerAttackState, pack);
            int angry = DaggerAddAngry(daggerAttackState, pack);
            int gb = DaggerAddGb(pack);
            int mb = DaggerAddMb(pack);
            int critical = pack.critical;
            int heart = pack.heart;
            bool isDropHeart = (pack.isDropHeart > 0);
            bool isSpAtk = (pack.isSpAtk > 0);

            battleMaster.JudgeHunterAttack(
                hunter,
                comboInfo,
                hitInfo,
                hitNum,
                damageCap,
                damageRate,
                stun,
                angry,
                gb,
                mb,
                critical,
                heart,
                isDropHeart,
                isSpAtk,
                false,
                false
            );
        }


        /// <summary>
        /// Adds frame, rate, shrinkRate and downRate from both hits. For example, frames 10 and 12
        /// give 22, and a single-hit pack keeps the first hit's values.
        /// </summary>
        BiAttackData.HitInfo MakeDaggerHitInfo(WAtkPack pack)
        {
            return new BiAttackData.HitInfo()
            {
                frame = DaggerHitFrame(pack),
                rate = DaggerHitRate(pack),
                shrinkRate = DaggerHitShrinkRate(pack),
                downRate = DaggerHitDownRate(pack),
            };
        }

        int DaggerHitFrame(WAtkPack pack)
        {
            int retVal = pack.info1.frame + ((pack.info2 == null) ? 0 : pack.info2.Value.frame);
            return retVal;
        }

        int DaggerHitRate(WAtkPack pack)
        {
            int retVal = pack.info1.rate + ((pack.info2 == null) ? 0 : pack.info2.Value.rate);
            return retVal;
        }

        int DaggerHitShrinkRate(WAtkPack pack)
        {
            int retVal = pack.info1.shrinkRate + ((pack.info2 == null) ? 0 : pack.info2.Value.shrinkRate);
            return retVal;
        }

        int DaggerHitDownRate(WAtkPack pack)
        {
            int retVal = pack.info1.downRate + ((pack.info2 == null) ? 0 : pack.info2.Value.downRate);
            return retVal;
        }

        /// <summary>
        /// This helper and the ones that follow (damage rate, stun, angry, gb, mb, damage cap) read
        /// only info1, so the second hit's values for these fields are never used.
        /// </summary>
        int DaggerDamageRate(NeoDaggerAttackState state, WAtkPack pack)
        {
            int retVal = pack.info1.damageRate;
            return retVal;
        }

        int DaggerAddStun(NeoDaggerAttackState state, WAtkPack pack)
        {
            int retVal = pack.info1.addStun;
            return retVal;
        }

        int DaggerAddAngry(NeoDaggerAttackState state, WAtkPack pack)
        {
            int retVal = pack.info1.addAngry;
            return retVal;
        }

        int DaggerAddGb(WAtkPack pack)
        {
            int retVal = pack.info1.addGb;
            return retVal;
        }

        int DaggerAddMb(WAtkPack pack)
        {
            int retVal = pack.info1.addMb;
            return retVal;
        }

        long DaggerDamageCap(WAtkPack pack)
        {
            long retVal = pack.info1.damageCap;
            return retVal;
        }
    }

    /// <summary>
    /// Lives on a host GameObject and creates pool components on that same object, one per prefab
    /// and kind. Both maps use the prefab's instance ID as the key.
    /// </summary>
    public class BattlePoolFactory : MonoBehaviour
    {
        Dictionary<int, BattleEffectPool> effectPoolMap = new Dictionary<int, BattleEffectPool>();
        Dictionary<int, BattleFlyPool> flyPoolMap = new Dictionary<int, BattleFlyPool>();

        public BattleEffectPool GetEffectPool(GameObject prefab)
        {
            BattleEffectPool pool;
            // GetInstanceID is unique per object for the session, so each prefab maps to exactly
            // one pool.
            int key = prefab.GetInstanceID();

            if (!effectPoolMap.TryGetValue(key, out pool))
            {
                // The first request for a prefab adds a new pool component and caches it. Later
                // requests return the cached pool.
                pool = gameObject.AddComponent<BattleEffectPool>();
                pool.Prefab = prefab;
                effectPoolMap[key] = pool;
            }

            return pool;
        }

        public BattleFlyPool GetFlyPool(GameObject prefab)
        {
            BattleFlyPool pool;
            int key = prefab.GetInstanceID();

            if (!flyPoolMap.TryGetValue(key, out pool))
            {
                pool = gameObject.AddComponent<BattleFlyPool>();
                pool.Prefab = prefab;
                flyPoolMap[key] = pool;
            }

            return pool;
        }

        /// <summary>
        /// Passes a null predicate to every pool, where ClearWithTag passes a filter.
        /// </summary>
        public void ClearAll()
        {
            foreach (BattleEffectPool pool in effectPoolMap.Values)
            {
                pool.Clear(null);
            }

            foreach (BattleFlyPool pool in flyPoolMap.Values)
            {
                pool.Clear(null);
            }
        }

        /// <summary>
        /// Treats tag as a bit mask: a node matches if it shares any bit with it. For example, tag
        /// 6 (binary 110) matches a node with Tag 4 but not one with Tag 1.
        /// </summary>
        public void ClearWithTag(int tag)
        {
            foreach (BattleEffectPool pool in effectPoolMap.Values)
            {
                pool.Clear(node => (node != null) && ((node.Tag & tag) != 0));
            }

            foreach (BattleFlyPool pool in flyPoolMap.Values)
            {
                pool.Clear(node => (node != null) && ((node.Tag & tag) != 0));
            }
        }

        /// <summary>
        /// Purges each pool, then destroys and forgets any pool whose Count drops to zero. The keys
        /// are collected first because a Dictionary cannot be changed while it is being enumerated.
        /// </summary>
        public void Purge()
        {
            List<int> keys = new List<int>();

            foreach (var item in effectPoolMap)
            {
                item.Value.Purge();

                if (item.Value.Count == 0)
                {
                    Destroy(item.Value);
                    keys.Add(item.Key);
                }
            }
            
            foreach (int key in keys)
            {
                effectPoolMap.Remove(key);
            }
            // The same list is emptied and reused for the fly pools.
            keys.Clear();


            foreach (var item in flyPoolMap)
            {
                item.Value.Purge();

                if (item.Value.Count == 0)
                {
                    Destroy(item.Value);
                    keys.Add(item.Key);
                }
            }

            foreach (int key in keys)
            {
                flyPoolMap.Remove(key);
            }
        }

        /// <summary>
        /// Finds or adds the factory on the parent's GameObject, so repeated calls for one host
        /// share one instance.
        /// </summary>
        public static BattlePoolFactory Get(Transform parent)
        {
            GameObject hostObject = parent.gameObject;
            BattlePoolFactory instance = hostObject.GetComponent<BattlePoolFactory>();

            if (instance == null)
            {
                instance = hostObject.AddComponent<BattlePoolFactory>();
            }

            return instance;
        }
    }
    
    /// <summary>
    /// Base for every battle participant. It holds two independent slots, activity and state, each
    /// naming a method set found through TinyBehaviour's GetMethod, and defines the lifecycle calls
    /// that subclasses implement.
    /// </summary>
    public abstract class Battler : TinyBehaviour
    {
        /// <summary>
        /// One running slot: args are passed to the entry and main methods, method is the resolved
        /// set, and cleanup is the action that runs before the next entry into this slot.
        /// </summary>
        protected struct NodeInfo
        {
            public object[] args;
            public TinyMethod method;
            public Action cleanup;
        }

        protected NodeInfo activity;
        protected NodeInfo state;

        public abstract void IssueAction(BattleMaster battleMaster, bool isForce = false);
        public abstract void Update(BattleMaster battleMaster);
        public abstract void InitBattle(BattleMaster battleMaster);
        public abstract void PrepareBattle(BattleMaster battleMaster);
        public abstract void StartBattle(BattleMaster battleMaster);
        public abstract void EndBattle(BattleMaster battleMaster, bool isFinished);
        
        public Battler(int id)
        {
            this.Id = id;
        }


        public string NowActivity
        {
            get { return activity.method.name; }
        }

        public string NowState
        {
            get { return state.method.name; }
        }

        /// <summary>
        /// Recorded from NowState just before every SetState and SetStateSuper, whether or not the
        /// new state name resolves.
        /// </summary>
        public string PrevState { get; private set; }

        public int Id { get; private set; }

        /// <summary>
        /// この自分のバトラーを派生クラスの型で返す
        /// </summary>
        public T Cast<T>()
            where T : Battler
        {
            // In a build where the assert does not stop execution, a wrong T still fails at the
            // cast with InvalidCastException.
            SysDebug.Assert(this is T);
            return (T)this;
        }


        public virtual void SetActivity(BattleMaster battleMaster, string activityName, params object[] args)
        {
            // Starts the lookup at the last entry of components.
            SetNode(battleMaster, activityName, components.Count - 1, args, ref activity);
        }

        public virtual void SetActivitySuper(BattleMaster battleMaster, string activityName, object start, int offset, params object[] args)
        {
            // Finds the component whose target is start, then moves by offset. For example, a
            // match at index 2 with offset -1 gives 1. A missing target gives -1 before the offset
            // is added.
            int index = components.FindIndex(p => p.target == start);
            index += offset;

            SetNode(battleMaster, activityName, index, args, ref activity);
        }

        public virtual void ExecActivity(BattleMaster battleMaster)
        {
            ExecNode(battleMaster, ref activity);
        }


        public virtual void SetState(BattleMaster battleMaster, string stateName, params object[] args)
        {
            PrevState = NowState;
            SetNode(battleMaster, stateName, components.Count - 1, args, ref state);
        }

        public virtual void SetStateSuper(BattleMaster battleMaster, string stateName, object start, int offset, params object[] args)
        {
            PrevState = NowState;

            int index = components.FindIndex(p => p.target == start);
            index += offset;

            SetNode(battleMaster, stateName, index, args, ref state);
        }

        public virtual void ExecState(BattleMaster battleMaster)
        {
            ExecNode(battleMaster, ref state);
        }

        /// <summary>
        /// Enters a slot only when GetMethod finds the named Enter method; otherwise the rest is
        /// skipped. On entry it runs the old cleanup, builds the arguments, calls the option
        /// method, and keeps any Action it returns as the next cleanup.
        /// </summary>
        protected void SetNode(
            BattleMaster battleMaster, 
            string stateName,
            int start,
            object[] args,
            ref NodeInfo nodeInfo
        )
        {
            if (GetMethod(stateName, "Enter", start, ref nodeInfo.method))
            {
                if (nodeInfo.cleanup != null)
                {
                    // The cleanup is taken out and cleared before it runs, so a cleanup that
                    // itself sets a node cannot be run twice or erase a newly set cleanup.
                    var cleanup = nodeInfo.cleanup;
                    nodeInfo.cleanup = null;
                    cleanup();
                }

                object[] ba = new object[] { battleMaster, this };
                // Every call receives battleMaster and this first. For example, args {3} become
                // {battleMaster, this, 3}.
                nodeInfo.args = ba.Concat(args).ToArray();

                if (nodeInfo.method.option != null)
                {
                    var action = nodeInfo.method.option.Invoke(nodeInfo.method.target, nodeInfo.args) as Action;
                    if (action != null)
                    {
                        // If a cleanup was already set while Enter ran, for example by a nested
                        // SetNode, the returned action runs at once instead of replacing it.
                        if (nodeInfo.cleanup == null)
                            nodeInfo.cleanup = action;
                        else
                            action();
                    }
                }
            }
        }

        protected void ExecNode(
            BattleMaster battleMaster,
            ref NodeInfo nodeInfo
        )
        {
            if (nodeInfo.method.main != null)
            {
                // Slot 0 is refreshed on every call. The other arguments stay as they were when
                // the node was entered.
                nodeInfo.args[0] = battleMaster;
                nodeInfo.method.main.Invoke(nodeInfo.method.target, nodeInfo.args);
            }
        }

        /// <summary>
        /// Records the SerialId of the last node. On the next motion change, it fades out each node
        /// that is still active and whose SerialId is at or below that value, so nodes with a
        /// higher SerialId are left alone.
        /// </summary>
        protected void AddPurgeEffectOnChangeMotion(BattlerView view, BattleEffectNode[] nodes)
        {
            if(nodes != null && nodes.Length > 0)
            {
                int ms = nodes[nodes.Length - 1].SerialId;

                view.AddMotionChangeEvent(() =>
                {
                    foreach(BattleEffectNode node in nodes)
                    {
                        if (node != null && node.gameObject != null && node.gameObject.activeSelf && node.SerialId <= ms)
                        {
                            node.FadeOut();
                        }
                    }
                });
            }
        }
    }
}
