/*
 * Defines SimJsonHunterActionParamData, which has integer, string and float fields plus an array
 * of hit entries, and converts it to and from JSON. Reading runs the key-then-value loop and
 * builds hitInfos by handing the reader to SimJsonHunterAttackHitInfoSerializer for each element.
 * Writing adds each hit entry's dictionary from that serializer's SerializeJsonData.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using DRAROTEC;

namespace Simulation
{
public class SimJsonHunterActionParamData
{
public int actionType;
public int buttonNo;
public int inputType;
public int specialType;
/// <summary>
/// name starts empty and hitInfos starts with zero length, so an input without those keys still
/// leaves them non-null.
/// </summary>
public string name = string.Empty;
public float speed;
public int cancelFrame;
public SimJsonHunterAttackHitInfo[] hitInfos = new SimJsonHunterAttackHitInfo[0];
public SimJsonHunterActionParamData()
{
}
}
public class SimJsonHunterActionParamDataSerializer
{
public SimJsonHunterActionParamDataSerializer()
{
}
public static string Serialize(SimJsonHunterActionParamData __data)
{
return SerializeJsonData(__data).ToString(true, true);
}
public static SimJsonHunterActionParamData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
{
SimJsonHunterActionParamData _data = new SimJsonHunterActionParamData();
while (true)
{
// Stops at ObjectEnd or Invalid. ObjectBegin is skipped, so the method works whether or not the
// caller already consumed the object's opening token.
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
case "actionType":
_data.actionType = (int)__reader.GetToken().GetLong();
break;
case "buttonNo":
_data.buttonNo = (int)__reader.GetToken().GetLong();
break;
case "inputType":
_data.inputType = (int)__reader.GetToken().GetLong();
break;
case "specialType":
_data.specialType = (int)__reader.GetToken().GetLong();
break;
case "name":
_data.name = __reader.GetToken().GetString();
break;
case "speed":
// speed is read as a double and narrowed to float, then written back widened to double, so a value
// written and read again keeps its float value.
_data.speed = (float)__reader.GetToken().GetDouble();
break;
case "cancelFrame":
_data.cancelFrame = (int)__reader.GetToken().GetLong();
break;
case "hitInfos":
{
var list = new List<SimJsonHunterAttackHitInfo>();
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
list.Add(SimJsonHunterAttackHitInfoSerializer.DeserializeJsonReader(__reader));
}
// ToArray replaces the default array, so hitInfos holds exactly the parsed elements, zero of them
// for [].
_data.hitInfos = list.ToArray();
}
break;
default:
SysJsonUtil.CheckOptionParams("SimJsonHunterActionParamData", token.GetString(), __reader);
break;
}
}
return _data;
}
public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonHunterActionParamData __data)
{
DRAROTEC.SysJsonData _jd_SerializeData = DRAROTEC.SysJsonData.CreateDictionary();
_jd_SerializeData["actionType"] = (DRAROTEC.SysJsonData)((long)__data.actionType);
_jd_SerializeData["buttonNo"] = (DRAROTEC.SysJsonData)((long)__data.buttonNo);
_jd_SerializeData["inputType"] = (DRAROTEC.SysJsonData)((long)__data.inputType);
_jd_SerializeData["specialType"] = (DRAROTEC.SysJsonData)((long)__data.specialType);
_jd_SerializeData["name"] = (DRAROTEC.SysJsonData)__data.name;
_jd_SerializeData["speed"] = (DRAROTEC.SysJsonData)((double)__data.speed);
_jd_SerializeData["cancelFrame"] = (DRAROTEC.SysJsonData)((long)__data.cancelFrame);
foreach (var iter in __data.hitInfos)
{
_jd_SerializeData["hitInfos"].Add(SimJsonHunterAttackHitInfoSerializer.SerializeJsonData(iter));
}
return _jd_SerializeData;
}
}
}
