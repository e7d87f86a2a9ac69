/*
 * Defines SimJsonHunterActionComboParamData, five integer fields, and converts it to and from
 * JSON. Each field is read with GetLong cast to int and written back as long under the same key.
 * SimJsonHunterActionComboDataSerializer calls these methods for each entry of its combos array.
 */
using UnityEngine;
using System.Text;
using DRAROTEC;

namespace Simulation
{
public class SimJsonHunterActionComboParamData
{
public int actionType;
public int needRarity;
public int comboTableMask;
/// <summary>
/// damageRate and addStun start at 100 and keep that value when their key is absent, because
/// deserialization starts from a new instance. For example, {"actionType":2,"needRarity":3} gives
/// damageRate 100, addStun 100 and comboTableMask 0.
/// </summary>
public int damageRate = 100;
public int addStun = 100;
public SimJsonHunterActionComboParamData()
{
}
}
public class SimJsonHunterActionComboParamDataSerializer
{
public SimJsonHunterActionComboParamDataSerializer()
{
}
public static string Serialize(SimJsonHunterActionComboParamData __data)
{
return SerializeJsonData(__data).ToString(true, true);
}
public static SimJsonHunterActionComboParamData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
{
SimJsonHunterActionComboParamData _data = new SimJsonHunterActionComboParamData();
while (true)
{
var token = __reader.GetToken();
if (token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
{
continue;
}
if (token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
{
break;
}
if (token.type == DRAROTEC.SysJsonToken.Type.Invalid)
{
break;
}
// A key not matched by the cases goes to SysJsonUtil.CheckOptionParams with this type's name, and
// the loop reads on.
switch (token.GetString())
{
case "actionType":
_data.actionType = (int)__reader.GetToken().GetLong();
break;
case "needRarity":
_data.needRarity = (int)__reader.GetToken().GetLong();
break;
case "comboTableMask":
_data.comboTableMask = (int)__reader.GetToken().GetLong();
break;
case "damageRate":
_data.damageRate = (int)__reader.GetToken().GetLong();
break;
case "addStun":
_data.addStun = (int)__reader.GetToken().GetLong();
break;
default:
SysJsonUtil.CheckOptionParams("SimJsonHunterActionComboParamData", token.GetString(), __reader);
break;
}
}
return _data;
}
public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonHunterActionComboParamData __data)
{
DRAROTEC.SysJsonData _jd_SerializeData = DRAROTEC.SysJsonData.CreateDictionary();
_jd_SerializeData["actionType"] = (DRAROTEC.SysJsonData)((long)__data.actionType);
_jd_SerializeData["needRarity"] = (DRAROTEC.SysJsonData)((long)__data.needRarity);
_jd_SerializeData["comboTableMask"] = (DRAROTEC.SysJsonData)((long)__data.comboTableMask);
_jd_SerializeData["damageRate"] = (DRAROTEC.SysJsonData)((long)__data.damageRate);
_jd_SerializeData["addStun"] = (DRAROTEC.SysJsonData)((long)__data.addStun);
return _jd_SerializeData;
}
}
}
