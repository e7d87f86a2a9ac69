/*
 * Holds one FactorInfo per value of the enum T, in an array indexed by that value's integer, so
 * each factor's behaviour, effect value and time can be looked up directly.
 */
using UnityEngine;
using System;

namespace Rpg.Battle
{
    //--
    //--　モード管理クラス
    //--
    public class ModeSet<T> where T : struct
    {
        //-- ファクター情報
        public class FactorInfo
        {
            public StateBehaviour<T> behaviour;
            public int effectValue = 0;
            public float effectTime = -1;

            //-- コンストラクタ
            public FactorInfo(StateBehaviour<T> behaviour)
            {
                this.behaviour = behaviour;
            }
        }

        //-- members
        protected FactorInfo[] infos;

        //-- 生成
        public ModeSet(FactorInfo[] infos)
        {
            //-- ファクターセットを作成
            this.infos = new FactorInfo[Enum.GetValues(typeof(T)).Length];

            //-- ファクター情報をセット
            foreach (var info in infos)
            {
                // Each info goes into the slot numbered by its behaviour's Factor; a later info
                // with the same factor replaces the earlier one, and enum values with no info
                // leave a null slot.
                this.infos[Convert.ToInt32(info.behaviour.Factor)] = info;
            }
        }

        //-- 更新
        public void Update(BattleMaster battleMaster, Battler battler)
        {

        }
    }
}
