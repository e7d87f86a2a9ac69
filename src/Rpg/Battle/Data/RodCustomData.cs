/*
 * Serializable settings for rod-type custom behaviour. It holds one OptionInfo block and an array
 * of SkillSelectGuide entries. Each guide pairs a SkillSelectCondId with an integer parameter and
 * a list of genre ids. No shown code reads these values.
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

#region RodCustomData

[Serializable]
public class RodCustomData
{
    public enum SkillSelectCondId
    {
        ActiveMonsterAura,
        ActiveHunterCondition,
        BelowAliveHunter,
        DebuffMonsterStatus,
        DebuffHunterStatus,
        EnchantHunterStatus,
        MultiBuffHunterStatus,
        BelowHunterHp
    }

    [Serializable]
    public class OptionInfo
    {
        public string skillSelectName;
        public HunterStatus.Capability capability;
        /// <summary>
        /// Field initializers give skillSelectSpeed 1 and cancelFrame 60 to any instance built
        /// without explicit values.
        /// </summary>
        public float skillSelectSpeed = 1f;
        public bool isEnablePreSelect;
        public int cancelFrame = 60;
    }

    [Serializable]
    public class SkillSelectGuide
    {
        public SkillSelectCondId condId;
        public int condParam;
        public int[] genreIds;
    }

    public OptionInfo optionInfo;
    public SkillSelectGuide[] skillGuides;
}

#endregion
} // SEND
