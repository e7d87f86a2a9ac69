/*
 * Defines SimJsonHunterAttackHitInfo, four integer fields, and converts it to and from JSON.
 * SimJsonHunterActionParamDataSerializer uses these methods for each element of hitInfos. Fields
 * are read with GetLong cast to int and written back as long under the same keys.
 */
using UnityEngine;
using System.Text;
using DRAROTEC;

namespace Simulation
{
public class SimJsonHunterAttackHitInfo
{
public int frame;
/// <summary>
/// rate starts at 100 and keeps it when the key is missing, while frame, shrinkRate and downRate
/// default to 0. For example, {"frame":12} yields frame 12 and rate 100.
/// </summary>
public int rate = 100;
public int shrinkRate;
public int downRate;
public SimJsonHunterAttackHitInfo()
{
}
}
public class SimJsonHunterAttackHitInfoSerializer
{
public SimJsonHunterAttackHitInfoSerializer()
{
}
public static string Serialize(SimJsonHunterAttackHitInfo __data)
{
return SerializeJsonData(__data).ToString(true, true);
}
public static SimJsonHunterAttackHitInfo DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
{
SimJsonHunterAttackHitInfo _data = new SimJsonHunterAttackHitInfo();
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
case "frame":
_data.frame = (int)__reader.GetToken().GetLong();
break;
case "rate":
_data.rate = (int)__reader.GetToken().GetLong();
break;
case "shrinkRate":
_data.shrinkRate = (int)__reader.GetToken().GetLong();
break;
case "downRate":
_data.downRate = (int)__reader.GetToken().GetLong();
break;
default:
// Unknown keys go to SysJsonUtil.CheckOptionParams with this type's name.
SysJsonUtil.CheckOptionParams("SimJsonHunterAttackHitInfo", token.GetString(), __reader);
break;
}
}
return _data;
}
public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonHunterAttackHitInfo __data)
{
DRAROTEC.SysJsonData _jd_SerializeData = DRAROTEC.SysJsonData.CreateDictionary();
_jd_SerializeData["frame"] = (DRAROTEC.SysJsonData)((long)__data.frame);
_jd_SerializeData["rate"] = (DRAROTEC.SysJsonData)((long)__data.rate);
_jd_SerializeData["shrinkRate"] = (DRAROTEC.SysJsonData)((long)__data.shrinkRate);
_jd_SerializeData["downRate"] = (DRAROTEC.SysJsonData)((long)__data.downRate);
return _jd_SerializeData;
}
}
}
