/*
 * Serializable guides for sword magic potions. Each guide pairs a MagicPotionCondId with an
 * integer parameter and an array of invoke rates. The shown code only declares these fields and
 * does not read them.
 */
#pragma warning disable 219

using UnityEngine;
using System;
using DRAROTEC;
using Rpg.Battle;
using Simulation;

namespace Rpg.Battle.Data {
	// 注意：
	// 上のusing句ではなく、この下に【何も書かないこと】！
	// この場所に記述されたusing句はエクスポートで出力されません

#region SwordCustomData

[Serializable]
public class SwordCustomData
{
    public enum MagicPotionCondId
    {
        WaveStart,
        BossWaveStart,
        BelowOwnHp
    }

    [Serializable]
    public class MagicPotionGuide
    {
        public MagicPotionCondId condId;
        public int condParam;
        public int[] invokeRates;
    }

    public MagicPotionGuide[] potionGuides;
}

#endregion
} // SEND
