/*
 * Defines SimJsonHunterActionComboData, a comboId with an array of combo parameter entries, and
 * its JSON converter. Reading fills combos through SimJsonHunterActionComboParamDataSerializer one
 * element at a time. Writing adds each element's dictionary from that serializer's
 * SerializeJsonData under the combos key.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using DRAROTEC;

namespace Simulation
{
public class SimJsonHunterActionComboData
{
public int comboId;
/// <summary>
/// Starts as an empty array, so an object without a combos key still gives a non-null array to
/// iterate.
/// </summary>
public SimJsonHunterActionComboParamData[] combos = new SimJsonHunterActionComboParamData[0];
public SimJsonHunterActionComboData()
{
}
}
public class SimJsonHunterActionComboDataSerializer
{
public SimJsonHunterActionComboDataSerializer()
{
}
public static string Serialize(SimJsonHunterActionComboData __data)
{
return SerializeJsonData(__data).ToString(true, true);
}
public static SimJsonHunterActionComboData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
{
SimJsonHunterActionComboData _data = new SimJsonHunterActionComboData();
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
switch (token.GetString())
{
case "comboId":
_data.comboId = (int)__reader.GetToken().GetLong();
break;
case "combos":
{
var list = new List<SimJsonHunterActionComboParamData>();
// Skips ArrayBegin and stops at ArrayEnd or Invalid. Any other token starts an element, and the
// nested reader parses the rest of it.
while (true)
{
var elementToken = __reader.GetToken();
if (elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
{
continue;
}
if (elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
{
break;
}
if (elementToken.type == DRAROTEC.SysJsonToken.Type.Invalid)
{
break;
}
list.Add(SimJsonHunterActionComboParamDataSerializer.DeserializeJsonReader(__reader));
}
_data.combos = list.ToArray();
}
break;
default:
SysJsonUtil.CheckOptionParams("SimJsonHunterActionComboData", token.GetString(), __reader);
break;
}
}
return _data;
}
public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonHunterActionComboData __data)
{
DRAROTEC.SysJsonData _jd_SerializeData = DRAROTEC.SysJsonData.CreateDictionary();
_jd_SerializeData["comboId"] = (DRAROTEC.SysJsonData)((long)__data.comboId);
foreach (var iter in __data.combos)
{
_jd_SerializeData["combos"].Add(SimJsonHunterActionComboParamDataSerializer.SerializeJsonData(iter));
}
return _jd_SerializeData;
}
}
}
