/*
 * Runs a monster's guard action, which spawns a child effect during the sequential motion and
 * hands it over as a damage-absorbing substitute. Enter stores the absorb amount and starts the
 * base class's sequential motion. Each update acts by phase: phases 4 and 5 create the effect
 * once, and phase 6 passes it to the Substitute condition flag. The exit action purges the effect
 * only if it was never handed over.
 */
using Rpg.Battle.Command;
using Rpg.Battle.Data;
using System;
using UnityEngine;
using Simulation;

namespace Rpg.Battle.State
{
    public class ChildGuardState : MonsterStateBase
    {
        /// <summary>
        /// Effect held between the update that creates it and the update that hands it over, or
        /// until the exit action purges it.
        /// </summary>
        private BattleEffectNode effectNode;
        private long abortDamage;

        /// <summary>
        /// 子供ガードのパッケージエンター。
        /// </summary>
        ///
        /// <param name="battleMaster">バトルマスター。</param>
        /// <param name="monster">モンスター。</param>
        /// <param name="actionParam">モンスター行動定義。</param>
        ///
        public Action OnChildGuardEnter(BattleMaster battleMaster, Monster monster, SimJsonMonsterActionParamData actionParam)
        {
            var status = monster.Status;
            status.NowCapability = MonsterStatus.Capability.Attack;

            // The amount comes from extraParam1 via GetMaxLifeWithRate, and phase 6 passes it to
            // the Substitute flag.
            abortDamage = monster.Status.GetMaxLifeWithRate(actionParam.extraParam1, 100L);

            InitSequentialMotion(battleMaster, monster, actionParam);

            // Covers leaving the state before phase 6. The effect is still owned here, so it is
            // purged rather than left behind.
            return () =>
            {
                if (effectNode != null)
                {
                    effectNode.Purge();
                    effectNode = null;
                }
            };
        }

        /// <summary>
        /// 子供ガードを更新します。
        /// </summary>
        ///
        /// <param name="battleMaster">バトルマスター。</param>
        /// <param name="monster">モンスター。</param>
        /// <param name="actionParam">モンスター行動定義。</param>
        ///
        public void OnChildGuard(BattleMaster battleMaster, Monster monster, SimJsonMonsterActionParamData actionParam)
        {
            var view = monster.View;

            if (view.CurrentState != null)
            {
                switch (phase)
                {
                    case 4:
                    case 5:
                        // Phases 4 and 5 can run over many updates; the null check creates the
                        // effect only once. The first node CreateEffect returns is the one kept.
                        if (effectNode == null)
                        {
                            EffectSpec spec = EffectBaseData.Instance.GetEffectSpec(BattlerType.Monster, "EF_MON_GDRG00_CHILD");
                            effectNode = battleMaster.Effector.CreateEffect(battleMaster, monster, spec, true)[0];

                            if (effectNode.Animations.Length > 0)
                            {
                                effectNode.Animations[0].Play("mo_1160000_hold");
                            }
                        }
                        break;

                    case 6:
                        if (effectNode != null)
                        {
                            // After this hand-over the condition flag owns the node. Clearing
                            // TargetNode and the field stops the exit action from purging it.
                            monster.ConditionFlag.Activate(Monster.ConditionFlagFactor.Substitute, abortDamage, 0L, effectNode);

                            effectNode.TargetNode = null;
                            effectNode = null;
                        }
                        break;
                }
            }

            // The motion advances on every update, even when CurrentState is null, and the state
            // ends when the sequence reports it is done.
            if (PlaySequentialMotion(battleMaster, monster, actionParam) == false)
            {
                monster.SetState(battleMaster, "OnIdle");
            }
        }
    }
}
