/*
 * Converts a SimJsonHomeQuestIcon to and from JSON. Serialize renders the dictionary that
 * SerializeJsonData builds. DeserializeJsonReader fills a new instance from a token stream,
 * reading each key token and then the value token after it. SimJsonHomeSerializer calls it for
 * every questIcon element.
 */
using UnityEngine;
using System.Text;
using DRAROTEC;

namespace Simulation
{
public class SimJsonHomeQuestIconSerializer
{
public SimJsonHomeQuestIconSerializer()
{
}
public static string Serialize(SimJsonHomeQuestIcon __data)
{
return SerializeJsonData(__data).ToString(true, true);
}
public static SimJsonHomeQuestIcon DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
{
SimJsonHomeQuestIcon _data = new SimJsonHomeQuestIcon();
// The loop ends at ObjectEnd or an Invalid token. For example, {"type":3,"hide":true} skips
// ObjectBegin, sets type to 3 and hide to true, then stops, leaving message and monsterId as the
// new instance had them.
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
case "type":
_data.type = (int)__reader.GetToken().GetLong();
break;
case "message":
_data.message = __reader.GetToken().GetString();
break;
case "hide":
_data.hide = __reader.GetToken().GetBool();
break;
case "monsterId":
_data.monsterId = (int)__reader.GetToken().GetLong();
break;
default:
SysJsonUtil.CheckOptionParams("SimJsonHomeQuestIcon", token.GetString(), __reader);
break;
}
}
return _data;
}
public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonHomeQuestIcon __data)
{
DRAROTEC.SysJsonData _jd_SerializeData = DRAROTEC.SysJsonData.CreateDictionary();
_jd_SerializeData["type"] = (DRAROTEC.SysJsonData)((long)__data.type);
_jd_SerializeData["message"] = (DRAROTEC.SysJsonData)__data.message;
_jd_SerializeData["hide"] = (DRAROTEC.SysJsonData)__data.hide;
_jd_SerializeData["monsterId"] = (DRAROTEC.SysJsonData)((long)__data.monsterId);
return _jd_SerializeData;
}
}
}
