/*
 * Defines SimJsonHunterActionOptionData, a float and an int, and converts it to and from JSON with
 * the same key-then-value token loop as the other serializers. The float is read as a double and
 * narrowed, then written back widened.
 */
using UnityEngine;
using System.Text;
using DRAROTEC;

namespace Simulation
{
public class SimJsonHunterActionOptionData
{
public float optionParam;
/// <summary>
/// Stays 100 when spDamageRate is missing from the input.
/// </summary>
public int spDamageRate = 100;
public SimJsonHunterActionOptionData()
{
}
}
public class SimJsonHunterActionOptionDataSerializer
{
public SimJsonHunterActionOptionDataSerializer()
{
}
public static string Serialize(SimJsonHunterActionOptionData __data)
{
return SerializeJsonData(__data).ToString(true, true);
}
public static SimJsonHunterActionOptionData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
{
SimJsonHunterActionOptionData _data = new SimJsonHunterActionOptionData();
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
case "optionParam":
// Narrowing to float rounds. For example, 0.1 read as a double becomes the nearest float, which
// SerializeJsonData writes back as about 0.10000000149.
_data.optionParam = (float)__reader.GetToken().GetDouble();
break;
case "spDamageRate":
_data.spDamageRate = (int)__reader.GetToken().GetLong();
break;
default:
SysJsonUtil.CheckOptionParams("SimJsonHunterActionOptionData", token.GetString(), __reader);
break;
}
}
return _data;
}
public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonHunterActionOptionData __data)
{
DRAROTEC.SysJsonData _jd_SerializeData = DRAROTEC.SysJsonData.CreateDictionary();
_jd_SerializeData["optionParam"] = (DRAROTEC.SysJsonData)((double)__data.optionParam);
_jd_SerializeData["spDamageRate"] = (DRAROTEC.SysJsonData)((long)__data.spDamageRate);
return _jd_SerializeData;
}
}
}
