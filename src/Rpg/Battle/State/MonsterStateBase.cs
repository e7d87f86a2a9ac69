/*
 * Drives a monster through a chain of animation clips and keeps its status flags in step with the
 * frames of the clip now playing. InitSequentialMotion resets the shared state and makes the first
 * PlaySequentialMotion call, which must then be called once per update. Each call checks whether
 * the current clip has stopped and, if so, starts the next one in the chain _a, _b, optional _b_lp
 * loops, _c, optional _c_lp loops, _d, or the plain clip name on its own when that yields a
 * current state. The phase fields, the three frame trackers and subAction are shared between these
 * calls and UpdateFlipStatus, which writes SubAction, IsGround and IsHitAttack from the current
 * frame. InitTinyMotion and PlayTinyMotion run a shorter chain with no status tracking, and
 * subclasses react to phase changes through OnChangeSequence.
 */
using System;
using UnityEngine;

namespace Rpg.Battle.State
{
    public class MonsterStateBase
    {
        /// <summary>
        /// Phase being played, stored as the int value of a SequentialMotion member; compared with
        /// nextPhase at the end of each play call to detect a transition.
        /// </summary>
        protected int phase;
        /// <summary>
        /// Phase chosen by the current play call; when it differs from phase, OnChangeSequence is
        /// raised and phase catches up.
        /// </summary>
        protected int nextPhase;
        /// <summary>
        /// Count of finished loop-clip plays, shared by the _b_lp and _c_lp loops and reset to 0
        /// when each loop is entered.
        /// </summary>
        protected int loopCount;
        /// <summary>
        /// Reset to 0 when a sequential motion starts and on each repeat of the _c_lp loop; read
        /// through HitCount.
        /// </summary>
        protected int hitCount;
        /// <summary>
        /// Frame window of the current clip during which status.SubAction takes the value held in
        /// subAction.
        /// </summary>
        protected TermInfo actionTermInfo;
        /// <summary>
        /// Frames of the current clip at which IsGround is toggled.
        /// </summary>
        protected FrameInfo flipPosInfo;
        /// <summary>
        /// Frames of the current clip at which IsHitAttack is toggled.
        /// </summary>
        protected FrameInfo flipDamageInfo;
        /// <summary>
        /// Code chosen in the Prepare phase from the action parameters; written to status.SubAction
        /// only inside actionTermInfo's window, with 0 written outside it.
        /// </summary>
        protected int subAction;

        public int HitCount { get { return this.hitCount; } }

        /// <summary>
        /// Phases of the sequential motion; Extra marks the form where the plain clip name plays
        /// alone and the chain is skipped.
        /// </summary>
        protected enum SequentialMotion
        {
            Prepare = 0,
            A,
            B,
            B_lp,
            C,
            C_lp,
            D,
            Extra
        }

        /// <summary>
        /// Half-open frame window within a clip: startFrame is included, endFrame is not.
        /// </summary>
        protected struct TermInfo
        {
            public int startFrame;
            public int endFrame;
          
            /// <summary>
            /// Negative arguments count back from the clip's end: with totalFrame 60, start 5 and
            /// end -5 give a window of 5 to 55, so frames 5 through 54 match and frame 55 does not.
            /// </summary>
            public void Reset(int startFrame, int endFrame, int totalFrame)
            {
                this.startFrame = startFrame < 0 ? totalFrame + startFrame : startFrame;
                this.endFrame = endFrame < 0 ? totalFrame + endFrame : endFrame;
            }

            public void CheckFrame(int frame, Action<int> action)
            {
                if (frame < this.endFrame && frame >= this.startFrame)
                {
                    action(frame);
                }
            }
        }

        /// <summary>
        /// One-shot frame triggers: frames is read as an ascending list and count is a cursor to
        /// the first entry not yet fired, so each listed frame fires at most once per Reset.
        /// </summary>
        protected struct FrameInfo
        {
            public int[] frames;

            public int count;

            public void Reset(int[] frames)
            {
                this.frames = frames;
                this.count = 0;
            }

            /// <summary>
            /// Fires, in order, every listed frame the current frame has reached, then stops at the
            /// first one still ahead. With frames {10, 20}: frame 15 fires 10 and leaves count at
            /// 1; a later frame 25 fires 20. If the frame jumps from 5 to 25 in one call both fire,
            /// so a toggle flips twice and ends unchanged. A null array fires nothing.
            /// </summary>
            public void CheckFrame(int frame, Action<int> action)
            {
                if (this.frames != null)
                {
                    while (this.count < this.frames.Length)
                    {
                        int checkFrame = this.frames[this.count];
                        // Because the loop stops at the first entry still ahead, an entry larger
                        // than those after it holds all of them back until the clip reaches it.
                        if (frame < checkFrame)
                        {
                            break;
                        }

                        action(checkFrame);
                        this.count++;
                    }
                }
            }
        }

        /// <summary>
        /// Clears hitCount and puts both phase fields at Prepare so the first play call runs the
        /// Prepare case, then returns that call's result.
        /// </summary>
        protected bool InitSequentialMotion(BattleMaster battleMaster, Monster monster, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            this.hitCount = 0;
            this.phase = this.nextPhase = (int)SequentialMotion.Prepare;
            return this.PlaySequentialMotion(battleMaster, monster, actionParam);
        }

        /// <summary>
        /// Advances by at most one clip per call and returns false only once the last clip (_d, or
        /// the plain clip in the Extra form) has stopped animating; callers keep calling while it
        /// returns true.
        /// </summary>
        protected bool PlaySequentialMotion(BattleMaster battleMaster, Monster monster, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            MonsterStatus monsterStatus = monster.Status;
            MonsterView monsterView = monster.View;
            bool isActive = true;

            SequentialMotion playPhase = (SequentialMotion)this.phase;
            switch (playPhase)
            {
                // subAction is picked in priority order: a nonzero weakPoint gives 4 or 1
                // depending on CheckHeartChance, otherwise a trapAffect of 0 or more gives 2,
                // otherwise a nonzero counterAction gives 3, else 0. Only the weak-point branch
                // also sets NowWeakPoint and ReactionDamage.
                case SequentialMotion.Prepare:
                    if (actionParam.weakPoint != 0)
                    {
                        monsterStatus.NowWeakPoint = actionParam.weakPoint;
                        monsterStatus.ReactionDamage = monsterStatus.GetMaxLifeWithRate(actionParam.reactionDamageRate, Simulation.SimConfigData.VALUE_RATE_100);

                        this.subAction = monsterStatus.CheckHeartChance() ? 4 : 1;
                    }
                    else if (actionParam.trapAffect >= 0)
                    {
                        this.subAction = 2;
                    }
                    else
                    {
                        if(actionParam.counterAction != 0)
                        {
                            this.subAction = 3;
                        }
                        else
                        {
                            this.subAction = 0;
                        }
                    }
                    // Starting flags: startPos 0 starts the monster grounded and startDamage 0
                    // starts it open to hits; the flip frame lists toggle these from here on.
                    monsterStatus.IsGround = (actionParam.startPos == 0);
                    monsterStatus.IsHitAttack = (actionParam.startDamage == 0);
                    // Tries the plain clip name first, cross-fading over 15 percent of speed (0.15
                    // at speed 1.0). A non-null current state afterwards selects the single-clip
                    // form, which jumps straight to Extra using the A frame data.
                    monster.ChangeMotionCrossFade(battleMaster, actionParam.name, actionParam.effectName, actionParam.speed, (actionParam.speed*0.15f), WrapMode.ClampForever);
                    if (monsterView.CurrentState != null)
                    {
                        this.actionTermInfo.Reset(actionParam.startFrameA, actionParam.endFrameA, monsterView.TotalFrame);
                        this.flipPosInfo.Reset(actionParam.flipPosA);
                        this.flipDamageInfo.Reset(actionParam.flipDamageA);
                        this.nextPhase = (int)SequentialMotion.Extra;
                    }
                    else
                    {
                        // No state for the plain name: the _a clip is started instead and the
                        // chain begins at phase A.
                        monster.ChangeMotionCrossFade(battleMaster, actionParam.name + "_a", actionParam.effectName, actionParam.speed, (actionParam.speed * 0.15f), WrapMode.ClampForever);
                        this.actionTermInfo.Reset(actionParam.startFrameA, actionParam.endFrameA, monsterView.TotalFrame);
                        this.flipPosInfo.Reset(actionParam.flipPosA);
                        this.flipDamageInfo.Reset(actionParam.flipDamageA);
                        this.nextPhase = (int)SequentialMotion.A;
                    }
                    break;
                case SequentialMotion.A:
                    // Each phase waits until its clip has stopped before starting the next one.
                    if (monsterView.IsAnimating == false)
                    {
                        // Runs the window and flip checks against the frame the finished clip
                        // stopped on before the trackers are reset for the next clip, so toggles
                        // listed up to that frame still fire.
                        this.UpdateFlipStatus(monster);
                        monster.ChangeMotion(battleMaster, actionParam.name + "_b", actionParam.effectName, actionParam.speed, WrapMode.ClampForever);
                        this.actionTermInfo.Reset(actionParam.startFrameB, actionParam.endFrameB, monsterView.TotalFrame);
                        this.flipPosInfo.Reset(actionParam.flipPosB);
                        this.flipDamageInfo.Reset(actionParam.flipDamageB);
                        this.nextPhase = (int)SequentialMotion.B;
                    }
                    break;
                case SequentialMotion.B:
                    if (monsterView.IsAnimating == false)
                    {
                        this.UpdateFlipStatus(monster);
                        // A positive loopCount inserts the _b_lp loop; otherwise _c starts
                        // directly, played at speed times timeScale.
                        if (actionParam.loopCount > 0)
                        {
                            monster.ChangeMotion(battleMaster, actionParam.name + "_b_lp", actionParam.effectName, actionParam.speed, WrapMode.ClampForever);
                            this.actionTermInfo.Reset(actionParam.startFrameB, actionParam.endFrameB, monsterView.TotalFrame);
                            this.flipPosInfo.Reset(actionParam.flipPosB);
                            this.flipDamageInfo.Reset(actionParam.flipDamageB);
                            this.loopCount = 0;
                            this.nextPhase = (int)SequentialMotion.B_lp;
                        }
                        else
                        {
                            monster.ChangeMotion(battleMaster, actionParam.name + "_c", actionParam.effectName, actionParam.speed * actionParam.timeScale, WrapMode.ClampForever);
                            this.actionTermInfo.Reset(actionParam.startFrameC, actionParam.endFrameC, monsterView.TotalFrame);
                            this.flipPosInfo.Reset(actionParam.flipPosC);
                            this.flipDamageInfo.Reset(actionParam.flipDamageC);
                            this.nextPhase = (int)SequentialMotion.C;
                        }
                    }
                    break;
                case SequentialMotion.B_lp:
                    if (monsterView.IsAnimating == false)
                    {
                        this.UpdateFlipStatus(monster);
                        // Counts finished loop plays: with loopCount 2, _b_lp plays once on entry,
                        // replays when the count reaches 1, and at count 2 the chain moves to _c,
                        // so the loop clip runs twice in total.
                        this.loopCount++;

                        // A null current state after a loop play also leaves the loop, so the
                        // chain moves on to _c instead of restarting a clip that gave no state.
                        if (monsterView.CurrentState != null && this.loopCount < actionParam.loopCount)
                        {
                            monster.ChangeMotion(battleMaster, actionParam.name + "_b_lp", actionParam.effectName, actionParam.speed, WrapMode.ClampForever);
                            this.actionTermInfo.Reset(actionParam.startFrameB, actionParam.endFrameB, monsterView.TotalFrame);
                            this.flipPosInfo.Reset(actionParam.flipPosB);
                            this.flipDamageInfo.Reset(actionParam.flipDamageB);
                        }
                        else
                        {
                            monster.ChangeMotion(battleMaster, actionParam.name + "_c", actionParam.effectName, actionParam.speed * actionParam.timeScale, WrapMode.ClampForever);
                            this.actionTermInfo.Reset(actionParam.startFrameC, actionParam.endFrameC, monsterView.TotalFrame);
                            this.flipPosInfo.Reset(actionParam.flipPosC);
                            this.flipDamageInfo.Reset(actionParam.flipDamageC);
                            this.nextPhase = (int)SequentialMotion.C;
                        }
                    }
                    break;
                case SequentialMotion.C:
                    if (monsterView.IsAnimating == false)
                    {
                        this.UpdateFlipStatus(monster);
                        // _c_lp repeats loopCountC times at speed times loopTimeScale, counted the
                        // same way as the _b_lp loop.
                        if (actionParam.loopCountC > 0)
                        {
                            monster.ChangeMotion(battleMaster, actionParam.name + "_c_lp", actionParam.effectName, actionParam.speed * actionParam.loopTimeScale, WrapMode.ClampForever);
                            this.actionTermInfo.Reset(actionParam.startFrameC, actionParam.endFrameC, monsterView.TotalFrame);
                            this.flipPosInfo.Reset(actionParam.flipPosC);
                            this.flipDamageInfo.Reset(actionParam.flipDamageC);
                            this.loopCount = 0;
                            this.nextPhase = (int)SequentialMotion.C_lp;
                        }
                        else
                        {
                            monster.ChangeMotion(battleMaster, actionParam.name + "_d", actionParam.effectName, actionParam.speed, WrapMode.ClampForever);
                            this.actionTermInfo.Reset(actionParam.startFrameD, actionParam.endFrameD, monsterView.TotalFrame);
                            this.flipPosInfo.Reset(actionParam.flipPosD);
                            this.flipDamageInfo.Reset(actionParam.flipDamageD);
                            this.nextPhase = (int)SequentialMotion.D;
                        }
                    }
                    break;
                case SequentialMotion.C_lp:
                    if (monsterView.IsAnimating == false)
                    {
                        this.UpdateFlipStatus(monster);
                        this.loopCount++;

                        if (monsterView.CurrentState != null && this.loopCount < actionParam.loopCountC)
                        {
                            monster.ChangeMotion(battleMaster, actionParam.name + "_c_lp", actionParam.effectName, actionParam.speed * actionParam.loopTimeScale, WrapMode.ClampForever);
                            this.actionTermInfo.Reset(actionParam.startFrameC, actionParam.endFrameC, monsterView.TotalFrame);
                            this.flipPosInfo.Reset(actionParam.flipPosC);
                            this.flipDamageInfo.Reset(actionParam.flipDamageC);
                            // hitCount is cleared on each _c_lp repeat; the _b_lp loop does not
                            // clear it.
                            this.hitCount = 0;
                        }
                        else
                        {
                            monster.ChangeMotion(battleMaster, actionParam.name + "_d", actionParam.effectName, actionParam.speed, WrapMode.ClampForever);
                            this.actionTermInfo.Reset(actionParam.startFrameD, actionParam.endFrameD, monsterView.TotalFrame);
                            this.flipPosInfo.Reset(actionParam.flipPosD);
                            this.flipDamageInfo.Reset(actionParam.flipDamageD);
                            this.nextPhase = (int)SequentialMotion.D;
                        }
                    }
                    break;
                case SequentialMotion.D:
                case SequentialMotion.Extra:
                    // Terminal phases: the action stays active only while the last clip is still
                    // animating.
                    isActive = monsterView.IsAnimating;
                    break;
            }
            // OnChangeSequence receives the new phase while the phase field still holds the old
            // one.
            if (this.phase != this.nextPhase)
            {
                this.OnChangeSequence(battleMaster, monster, this.nextPhase);
                this.phase = this.nextPhase;
            }
            // Runs on every call so the status flags follow the current frame of whichever clip is
            // now playing.
            this.UpdateFlipStatus(monster);
            return isActive;
        }

        /// <summary>
        /// Recomputes SubAction from scratch on each call (0 outside the window, subAction inside)
        /// and fires any pending IsGround and IsHitAttack toggles. Skipped while there is no
        /// current animation state, which leaves all three flags as they were.
        /// </summary>
        private void UpdateFlipStatus(Monster monster)
        {
            MonsterStatus status = monster.Status;
            MonsterView view = monster.View;
            if (view.CurrentState != null)
            {
                int frame = view.NowFrame;
                status.SubAction = 0;
                this.actionTermInfo.CheckFrame(frame, checkFrame => { status.SubAction = this.subAction; });
                this.flipPosInfo.CheckFrame(frame, checkFrame => { status.IsGround = !status.IsGround; });
                this.flipDamageInfo.CheckFrame(frame, checkFrame => { status.IsHitAttack = !status.IsHitAttack; });
            }
        }

        /// <summary>
        /// Starts the short chain _a, _b_lp, _c, _d at speed 1.0 with a 0.3 cross-fade. phase is
        /// left at Prepare, which PlayTinyMotion has no case for, so the first call only raises
        /// OnChangeSequence for A and returns true.
        /// </summary>
        protected bool InitTinyMotion(BattleMaster battleMaster, Monster monster, string baseName)
        {
            this.phase = (int)SequentialMotion.Prepare;
            monster.ChangeMotionCrossFade(battleMaster, baseName + "_a", null, 1.0f, 0.3f, WrapMode.ClampForever);
            this.nextPhase = (int)SequentialMotion.A;
            return this.PlayTinyMotion(battleMaster, monster, baseName, false);
        }

        /// <summary>
        /// Advances the short chain without touching status flags or frame trackers. While isLoop
        /// is true _b_lp restarts each time it stops; the chain moves to _c on the first check
        /// where isLoop is false. Returns false once _d has stopped, without raising
        /// OnChangeSequence.
        /// </summary>
        protected bool PlayTinyMotion(BattleMaster battleMaster, Monster monster, string baseName, bool isLoop)
        {
            MonsterView monsterView = monster.View;

            SequentialMotion playPhase = (SequentialMotion)this.phase;

            switch (playPhase)
            {
                case SequentialMotion.A:
                    if (monsterView.IsAnimating == false)
                    {
                        monster.ChangeMotion(battleMaster, baseName + "_b_lp", null, 1.0f, WrapMode.ClampForever);
                        this.nextPhase = (int)SequentialMotion.B_lp;
                    }
                    break;
                case SequentialMotion.B_lp:
                    if (monsterView.IsAnimating == false)
                    {
                        if (isLoop)
                        {
                            monster.ChangeMotion(battleMaster, baseName + "_b_lp", null, 1.0f, WrapMode.ClampForever);
                        }
                        else
                        {
                            monster.ChangeMotion(battleMaster, baseName + "_c", null, 1.0f, WrapMode.ClampForever);
                            this.nextPhase = (int)SequentialMotion.C;
                        }
                    }
                    break;
                case SequentialMotion.C:
                    if (monsterView.IsAnimating == false)
                    {
                        monster.ChangeMotion(battleMaster, baseName + "_d", null, 1.0f, WrapMode.ClampForever);
                        this.nextPhase = (int)SequentialMotion.D;
                    }
                    break;
                case SequentialMotion.D:
                    if (monsterView.IsAnimating == false)
                    {
                        return false;
                    }
                    break;
            }
            if (this.phase != this.nextPhase)
            {
                this.OnChangeSequence(battleMaster, monster, this.nextPhase);
                this.phase = this.nextPhase;
            }

            return true;
        }

        /// <summary>
        /// Receives the new phase on each phase change; does nothing unless overridden.
        /// </summary>
        protected virtual void OnChangeSequence(BattleMaster battleMaster, Monster monster, int phase) { }
    }
    
}
