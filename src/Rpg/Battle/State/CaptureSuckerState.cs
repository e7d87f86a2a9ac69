/*
 * Drives a monster's capture-and-drain attack on a single hunter through four entry points: start,
 * success, abort and failure. OnCaptureSucker sends the monster into the generic "OnCapture"
 * state, naming this sucker state as the one to continue with. The success Enter stores the
 * thresholds and counts from actionParam in fields, and the success update reads and changes them
 * on each later call, so Enter must run first. The success update drains the hunter once per
 * finished "_e" motion until the count runs out or the monster takes enough damage to switch to
 * the abort pair. Every path ends in "OnIdle".
 */
using Rpg.Battle.Data;
using UnityEngine;
using Simulation;

namespace Rpg.Battle.State
{
    public class CaptureSuckerState
    {
        /// <summary>
        /// Step counter shared by the success and abort updates. Each Enter resets it to 0, and
        /// case 0 sets it to 1 once its work is done. Any non-zero value falls to the default
        /// branch, which waits for the current motion to end and then goes idle.
        /// </summary>
        protected int phase;
        /// <summary>
        /// Damage total since capture began that makes the success update switch to the abort
        /// state.
        /// </summary>
        private long abortDamage;
        private int damageRate;
        private int suckDamageRate;
        /// <summary>
        /// Drains left. The success update decrements it once per drain.
        /// </summary>
        private int suckCount;

        /// <summary>
        /// 吸引の開始を宣言します。
        /// </summary>
        ///
        /// <param name="battleMaster">バトルマスター。</param>
        /// <param name="monster">モンスター。</param>
        /// <param name="actionParam">モンスター行動定義。</param>
        ///
        public void OnCaptureSucker( BattleMaster battleMaster, Monster monster, SimJsonMonsterActionParamData actionParam )
        {
            // The capture flow is shared, so the sucker-specific state name and actionParam travel
            // as arguments to "OnCapture".
            monster.SetState( battleMaster, "OnCapture", new object[] {
                "OnCaptureSucker", actionParam
            } );
        }

        /// <summary>
        /// 吸引成功のパッケージエンター。
        /// </summary>
        ///
        /// <param name="battleMaster">バトルマスター。</param>
        /// <param name="monster">モンスター。</param>
        /// <param name="targets">ターゲット。</param>
        /// <param name="actionParam">モンスター行動定義。</param>
        ///
        public System.Action OnCaptureSuckerSuccessEnter( BattleMaster battleMaster, Monster monster, Hunter[] targets, SimJsonMonsterActionParamData actionParam )
        {
            var status = monster.Status;
            var hunter = targets[0];

            /* カウンタをクリアしておきます。 */
            status.CommonStatus.DamageCount = 0L;

            phase = 0;
            // Computed by GetMaxLifeWithRate from extraParam1 against a base of 100; phase 0
            // compares it with DamageCount on each update.
            abortDamage = monster.Status.GetMaxLifeWithRate( actionParam.extraParam1, 100L );
            damageRate = actionParam.extraParam2;
            suckDamageRate = actionParam.extraParam4;
            suckCount = actionParam.extraParam5;
            // The "_e" motion is one drain cycle, and the update applies a drain each time it
            // finishes.
            monster.ChangeMotion( battleMaster, actionParam.name + "_e", actionParam.effectName, actionParam.speed, WrapMode.ClampForever );
            hunter.SetState( battleMaster, "OnCaptured", new object[] {
                monster, BattlerView.EffectNodeId.EffectNode06
            } );

            // Runs when the success state is left. The IsCaptured check limits "OnCapturedEscape"
            // to a hunter who is still held.
            return () => {
                if ( hunter.Status.IsCaptured == true )
                {
                    hunter.SetState( battleMaster, "OnCapturedEscape" );
                }
            };
        }

        /// <summary>
        /// 吸引成功させます。
        /// </summary>
        ///
        /// <param name="battleMaster">バトルマスター。</param>
        /// <param name="monster">モンスター。</param>
        /// <param name="targets">ターゲット。</param>
        /// <param name="actionParam">モンスター行動定義。</param>
        ///
        public void OnCaptureSuckerSuccess( BattleMaster battleMaster, Monster monster, Hunter[] targets, SimJsonMonsterActionParamData actionParam )
        {
            var status = monster.Status;
            var view = monster.View;
            var hunter = targets[0];

            // With no animation state to observe, the update cannot time anything and ends the
            // attack at once.
            if (view.CurrentState != null)
            {
                switch ( phase )
                {
                    default:
                        if ( view.IsAnimating )
                        {
                            return;
                        }
                        monster.SetState( battleMaster, "OnIdle" );
                        break;

                    case 0:
                        /* 一定以上ダメージを受けた場合 */
                        if ( status.CommonStatus.DamageCount >= abortDamage )
                        {
                            monster.SetState( battleMaster, "OnCaptureSuckerAbort", new object[] {
                                hunter, actionParam
                            } );
                            break;
                        }

                        if ( view.IsAnimating )
                        {
                            break;
                        }

                        /* 吸引ダメージによる体力回復する。 */
                        long value = hunter.Status.GetMaxLifeWithRate( suckDamageRate, 100 );
                        battleMaster.JudgeHunterDamage( monster, hunter, DamageType.Normal, value );
                        battleMaster.JudgeMonsterHeal( hunter, value );

                        // Pre-decrement, so extraParam5 of 3 drains after each of three "_e" plays
                        // and then moves to "_f". A value of 0 or 1 still gives exactly one drain
                        // before finishing.
                        if ( --suckCount > 0 )
                        {
                            monster.ChangeMotion( battleMaster, actionParam.name + "_e", actionParam.effectName, actionParam.speed, WrapMode.ClampForever );
                        }
                        else
                        {
                            monster.ChangeMotion( battleMaster, actionParam.name + "_f", actionParam.effectName, actionParam.speed, WrapMode.ClampForever );
                            hunter.SetState( battleMaster, "OnCapturedDamage", new object[] {
                                monster, damageRate
                            } );
                            // From here the default branch waits for "_f" to finish and then
                            // returns to idle.
                            phase = 1;
                        }
                        break;
                }
            }
            else
            {
                monster.SetState( battleMaster, "OnIdle" );
            }
        }

        /// <summary>
        /// Frees the hunter as soon as the abort begins and plays the "_g" motion. Resetting phase
        /// lets the abort update, which shares the field, start from its first step.
        /// </summary>
        public void OnCaptureSuckerAbortEnter( BattleMaster battleMaster, Monster monster, Hunter hunter, SimJsonMonsterActionParamData actionParam )
        {
            phase = 0;
            monster.ChangeMotion( battleMaster, actionParam.name + "_g", actionParam.effectName, actionParam.speed, WrapMode.ClampForever );
            hunter.SetState( battleMaster, "OnCapturedEscape" );
        }

        public void OnCaptureSuckerAbort( BattleMaster battleMaster, Monster monster, Hunter hunter, SimJsonMonsterActionParamData actionParam )
        {
            var view = monster.View;

            if (view.CurrentState != null)
            {
                switch ( phase )
                {
                    default:
                        if ( view.IsAnimating )
                        {
                            return;
                        }
                        monster.SetState( battleMaster, "OnIdle" );
                        break;

                    case 0:
                        // Once "_g" ends, the monster blends into "_h" over 0.2 and phase becomes
                        // 1. The default branch then waits for "_h" before going idle.
                        if ( view.IsAnimating == false )
                        {
                            monster.ChangeMotionCrossFade( battleMaster, actionParam.name + "_h", actionParam.effectName, actionParam.speed, 0.2f, WrapMode.ClampForever );
                            phase = 1;
                        }
                        break;
                }
            }
            else
            {
                monster.SetState( battleMaster, "OnIdle" );
            }
        }

        /// <summary>
        /// The failure pair plays "_d" once, and OnCaptureSuckerFailure returns to idle when it
        /// stops animating.
        /// </summary>
        public void OnCaptureSuckerFailureEnter( BattleMaster battleMaster, Monster monster, SimJsonMonsterActionParamData actionParam )
        {
            monster.ChangeMotion( battleMaster, actionParam.name + "_d", actionParam.effectName, actionParam.speed, WrapMode.ClampForever );
        }

        public void OnCaptureSuckerFailure( BattleMaster battleMaster, Monster monster, SimJsonMonsterActionParamData actionParam )
        {
            var view = monster.View;
            if (view.IsAnimating)
            {
                return;
            }
            monster.SetState( battleMaster, "OnIdle" );
        }
    }
}
