/*
 * Holds one hunter's stats, equipment and action data as plain public fields, with no methods of
 * its own. Every int field starts at 0, object fields start as new instances and array fields as
 * zero-length arrays. A freshly created instance therefore has no null members.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
public class SimJsonHunterData
{
public int gender;
public int face;
public int totalPower;
public int hp;
public int power;
public int defence;
public int hpPlus;
public int hpPlusOrb;
public int hpPlusMoncore;
public int powerPlus;
public int powerPlusOrb;
public int powerPlusMoncore;
public int dmgRedu;
public int critical;
public int criticalPlus;
public int criticalPlusOrb;
public int criticalPlusMoncore;
/// <summary>
/// Attack and defence values repeat for Fire, Water, Wood, Light and Dark, each with a base field
/// and Plus, PlusOrb and PlusMoncore variants. hp, power and critical follow the same Plus, PlusOrb
/// and PlusMoncore pattern.
/// </summary>
public int attackFire;
public int attackWater;
public int attackWood;
public int attackLight;
public int attackDark;
public int attackFirePlus;
public int attackWaterPlus;
public int attackWoodPlus;
public int attackLightPlus;
public int attackDarkPlus;
public int attackFirePlusOrb;
public int attackWaterPlusOrb;
public int attackWoodPlusOrb;
public int attackLightPlusOrb;
public int attackDarkPlusOrb;
public int attackFirePlusMoncore;
public int attackWaterPlusMoncore;
public int attackWoodPlusMoncore;
public int attackLightPlusMoncore;
public int attackDarkPlusMoncore;
public int defenceFire;
public int defenceWater;
public int defenceWood;
public int defenceLight;
public int defenceDark;
public int defenceFirePlus;
public int defenceWaterPlus;
public int defenceWoodPlus;
public int defenceLightPlus;
public int defenceDarkPlus;
public int defenceFirePlusOrb;
public int defenceWaterPlusOrb;
public int defenceWoodPlusOrb;
public int defenceLightPlusOrb;
public int defenceDarkPlusOrb;
public int defenceFirePlusMoncore;
public int defenceWaterPlusMoncore;
public int defenceWoodPlusMoncore;
public int defenceLightPlusMoncore;
public int defenceDarkPlusMoncore;
public int npcAiType;
/// <summary>
/// The four gear slots are single entries, while the four moncore fields beside them are arrays of
/// the same SimJsonGearData type.
/// </summary>
public SimJsonGearData weapon = new SimJsonGearData();
public SimJsonGearData helmet = new SimJsonGearData();
public SimJsonGearData armor = new SimJsonGearData();
public SimJsonGearData gauntlet = new SimJsonGearData();
public SimJsonGearData[] moncoreWeapon = new SimJsonGearData[0];
public SimJsonGearData[] moncoreHelmet = new SimJsonGearData[0];
public SimJsonGearData[] moncoreArmor = new SimJsonGearData[0];
public SimJsonGearData[] moncoreGauntlet = new SimJsonGearData[0];
/// <summary>
/// The action arrays use the element types read by SimJsonHunterActionParamDataSerializer,
/// SimJsonHunterActionComboDataSerializer and SimJsonHunterActionOptionDataSerializer.
/// </summary>
public SimJsonHunterActionParamData[] actionParams = new SimJsonHunterActionParamData[0];
public SimJsonHunterActionComboData[] actionCombos = new SimJsonHunterActionComboData[0];
public SimJsonHunterActionOptionData[] actionOptions = new SimJsonHunterActionOptionData[0];
public SimJsonHunterOptionData option = new SimJsonHunterOptionData();
public SimJsonHunterData()
{
}
}
}
