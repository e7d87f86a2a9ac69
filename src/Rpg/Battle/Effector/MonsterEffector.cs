/*
 * Plays monster-side battle feedback. It uses sounds built from the monster's configured seName, a
 * colour flash on damage, and a disappearance effect pack loaded once in the constructor. Every
 * method is virtual, so a subclass can replace individual reactions.
 */
namespace Rpg.Battle.Effector
{
    using Rpg.Battle.Data;
    using System.Runtime.CompilerServices;
    using DRAROTEC;
    using UnityEngine;

    public class MonsterEffector
    {
        /// <summary>
        /// Looked up once per effector and reused by every EffDisappear call.
        /// </summary>
        private EffectPack disappear;

        public MonsterEffector(Monster monster)
        {
            this.disappear = MonsterBaseData.Instance.GetEffectPack("MN_DISAPPEARANCE");
        }

        /// <summary>
        /// The roar key is "se_mo_roaring_" followed by the seName from the monster's data; with no
        /// seName, nothing plays.
        /// </summary>
        public virtual void EffAngry(BattleMaster battleMaster, Monster monster)
        {
            MonsterProfile profile = monster.Status.Profile;
            string seName = profile.monsterData.option.seName;
            if (!string.IsNullOrEmpty(seName))
            {
                SysAudioPlayer.PlaySE("se_mo_roaring_" + seName);
            }
        }

        /// <summary>
        /// Does nothing in this class, so the start of a capture has no base feedback.
        /// </summary>
        public virtual void EffBeginCapture(BattleMaster battleMaster, Monster monster)
        {
        }

        /// <summary>
        /// The damage amount is not used; only the attribute chooses the flash colour, and any
        /// attribute outside the five cases keeps the light grey default (0.9, 0.9, 0.9).
        /// </summary>
        public virtual void EffDamaged(BattleMaster battleMaster, Monster monster, long damage, AttrDamageType attrDamage)
        {
            Color flashColor = new Color(0.9f, 0.9f, 0.9f);
            switch (attrDamage)
            {
                case AttrDamageType.Fire:
                    flashColor = new Color(1f, 0f, 0f);
                    break;

                case AttrDamageType.Water:
                    flashColor = new Color(0f, 0.78f, 1f);
                    break;

                case AttrDamageType.Wood:
                    flashColor = new Color(0f, 1f, 0f);
                    break;

                case AttrDamageType.Light:
                    flashColor = new Color(1f, 1f, 0f);
                    break;

                case AttrDamageType.Dark:
                    flashColor = new Color(0.35f, 0f, 1f);
                    break;
            }
            monster.View.SetFlashColor(flashColor);
            monster.View.Flash(0.15f);
        }

        /// <summary>
        /// The generic down sound always plays; the monster's own death sound, prefixed
        /// "se_mo_dead_", is added only when seName is non-empty.
        /// </summary>
        public virtual void EffDead(BattleMaster battleMaster, Monster monster)
        {
            MonsterProfile profile = monster.Status.Profile;
            SysAudioPlayer.PlaySE("se_down02");
            string seName = profile.monsterData.option.seName;
            if (!string.IsNullOrEmpty(seName))
            {
                SysAudioPlayer.PlaySE("se_mo_dead_" + seName);
            }
        }

        public virtual void EffDisappear(BattleMaster battleMaster, Monster monster)
        {
            monster.CreateEffect(battleMaster, this.disappear, null, null);
        }
    }
}
