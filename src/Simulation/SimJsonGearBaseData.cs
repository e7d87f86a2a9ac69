/*
 * Declares the static description of one gear: identity and display texts, cost, rarity and type,
 * stat values, orb-slot settings, lists of related ids, and a time range in startTime and endTime.
 * It holds data only and has no methods beyond its empty constructor. The awake array holds
 * SimJsonGearAwakeBaseData records.
 */
namespace Simulation
{
    /// <summary>
    /// Every string starts empty, every array zero-length, and sellReward as a new object, so a
    /// fresh instance has no null members.
    /// </summary>
    public class SimJsonGearBaseData
    {
        public int id;
        public string name = string.Empty;
        public int cost;
        public int rarity;
        public int type;
        public string attackType = string.Empty;
        public string typeText = string.Empty;
        public int gearBurstId;
        public string gearBurstName = string.Empty;
        public string gearBurstBattleName = string.Empty;
        public SimJsonGearAwakeBaseData[] awake = new SimJsonGearAwakeBaseData[0];
        public SimJsonGearEvolutionBaseData[] evolution = new SimJsonGearEvolutionBaseData[0];
        public int exceedLimitMax;
        public int monsterId;
        public int classis;
        public int familia;
        public int purpose;
        public int exp;
        public int price;
        public int breedExp;
        /// <summary>
        /// Power, critical, hp and the element values are floats, while most other numbers are int
        /// and the two times are long.
        /// </summary>
        public float power;
        public float critical;
        public float hp;
        public float fire;
        public float water;
        public float wood;
        public float light;
        public float dark;
        public int growth;
        public int medal;
        public int affectId;
        public SimJsonRewardData sellReward = new SimJsonRewardData();
        public string text = string.Empty;
        public int orbSlot;
        public SimJsonOrbSlotInfoBaseData[] orbSlotInfo = new SimJsonOrbSlotInfoBaseData[0];
        public int orbSlotStrRate;
        public int orbSlotExRate;
        public int[] potentialIds = new int[0];
        public int[] gvgPotentialIds = new int[0];
        public int orbSlotLevelupId;
        public int modelId;
        public int[] redirect = new int[0];
        public string classisText = string.Empty;
        public string familiaText = string.Empty;
        public int skillLvup;
        public int[] sameMonsterIds = new int[0];
        public int[] sameMonsterOrbIds = new int[0];
        public int categoryId;
        public int gearExAffect;
        public long startTime;
        public long endTime;

        public SimJsonGearBaseData()
        { }
    }
}
