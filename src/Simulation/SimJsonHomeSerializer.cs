/*
 * Reads and writes SimJsonHome. DeserializeJsonReader walks the reader token by token: scalar keys
 * take the next token, nested object keys hand the same reader to that type's serializer, and
 * array keys collect elements until ArrayEnd, each built by its own serializer. SerializeJsonData
 * fills a dictionary key by key, and Serialize renders that dictionary as text. Every nested call
 * shares one reader, so each call must stop exactly at the end of its own object or array for the
 * parent to resume at the next key.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using DRAROTEC;

namespace Simulation
{
public class SimJsonHomeSerializer
{
public SimJsonHomeSerializer()
{
}
public static string Serialize(SimJsonHome __data)
{
return SerializeJsonData(__data).ToString(true, true);
}
public static SimJsonHome DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
{
// Keys missing from the input leave whatever the new SimJsonHome starts with, and nothing is reset
// or validated after the loop.
SimJsonHome _data = new SimJsonHome();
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
// Every token that is not an object boundary or Invalid is taken as a key name, and the matching
// case reads the value. So key order in the input does not matter, and a repeated key overwrites
// the earlier value.
switch (token.GetString())
{
case "res":
// Integers come through GetLong and are narrowed to int by the cast.
_data.res = (int)__reader.GetToken().GetLong();
break;
case "msg":
_data.msg = __reader.GetToken().GetString();
break;
case "stat":
_data.stat = (int)__reader.GetToken().GetLong();
break;
case "systemInfo":
// The nested deserializer reads on from the same reader, skips the object's ObjectBegin and
// returns after its ObjectEnd, so the outer loop resumes at the next key.
_data.systemInfo = SimJsonSystemInfoSerializer.DeserializeJsonReader(__reader);
break;
case "userParam":
_data.userParam = SimJsonUserParamSerializer.DeserializeJsonReader(__reader);
break;
case "member":
_data.member = (int)__reader.GetToken().GetLong();
break;
case "friendList":
{
var list = new List<SimJsonPlayerData>();
// The first token is the array's ArrayBegin and is skipped. Each later token is either ArrayEnd,
// which ends the list, or the first token of an element. For two elements the tokens run
// ArrayBegin, ObjectBegin … ObjectEnd, ObjectBegin … ObjectEnd, ArrayEnd, giving a list of 2.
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
// elementToken has already consumed the element's ObjectBegin. The nested loop only skips an
// ObjectBegin when it sees one, so it still reads the fields up to ObjectEnd.
list.Add(SimJsonPlayerDataSerializer.DeserializeJsonReader(__reader));
}
// An empty array [] yields a zero-length array, not null.
_data.friendList = list.ToArray();
}
break;
case "banners":
{
var list = new List<SimJsonBannerData>();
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
list.Add(SimJsonBannerDataSerializer.DeserializeJsonReader(__reader));
}
_data.banners = list.ToArray();
}
break;
case "tickers":
{
var list = new List<string>();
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
// Unlike the object arrays, a string element is a single token, so elementToken itself holds the
// value.
list.Add(elementToken.GetString());
}
_data.tickers = list.ToArray();
}
break;
case "loginBonus":
_data.loginBonus = SimJsonLoginBonusDataSerializer.DeserializeJsonReader(__reader);
break;
case "premiumBonus":
{
var list = new List<SimJsonMultiRewardData>();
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
list.Add(SimJsonMultiRewardDataSerializer.DeserializeJsonReader(__reader));
}
_data.premiumBonus = list.ToArray();
}
break;
case "rentalBonus":
_data.rentalBonus = SimJsonRentalBonusDataSerializer.DeserializeJsonReader(__reader);
break;
case "menuLimit":
{
var list = new List<SimJsonMenuLimitData>();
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
list.Add(SimJsonMenuLimitDataSerializer.DeserializeJsonReader(__reader));
}
_data.menuLimit = list.ToArray();
}
break;
case "eventMissionOpenScenario":
_data.eventMissionOpenScenario = __reader.GetToken().GetString();
break;
case "info":
_data.info = __reader.GetToken().GetBool();
break;
case "infoScenario":
_data.infoScenario = __reader.GetToken().GetString();
break;
case "sendDebugLog":
_data.sendDebugLog = __reader.GetToken().GetBool();
break;
case "sendDebugNum":
_data.sendDebugNum = (int)__reader.GetToken().GetLong();
break;
case "premiumPackButton":
_data.premiumPackButton = __reader.GetToken().GetBool();
break;
case "premiumPackMultiBonus":
_data.premiumPackMultiBonus = __reader.GetToken().GetBool();
break;
case "gmMessageList":
{
var list = new List<SimJsonGmMessageData>();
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
list.Add(SimJsonGmMessageDataSerializer.DeserializeJsonReader(__reader));
}
_data.gmMessageList = list.ToArray();
}
break;
case "guildMemberNum":
_data.guildMemberNum = (int)__reader.GetToken().GetLong();
break;
case "guildMemberMax":
_data.guildMemberMax = (int)__reader.GetToken().GetLong();
break;
case "gvgResultData":
_data.gvgResultData = SimJsonGvGResultDataSerializer.DeserializeJsonReader(__reader);
break;
// Each element is parsed by SimJsonHomeQuestIconSerializer with the same element loop as
// friendList.
case "questIcon":
{
var list = new List<SimJsonHomeQuestIcon>();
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
list.Add(SimJsonHomeQuestIconSerializer.DeserializeJsonReader(__reader));
}
_data.questIcon = list.ToArray();
}
break;
case "contestResult":
_data.contestResult = SimJsonContestResultDataSerializer.DeserializeJsonReader(__reader);
break;
case "exploreIconStatus":
_data.exploreIconStatus = (int)__reader.GetToken().GetLong();
break;
default:
// Any key not listed above goes to SysJsonUtil.CheckOptionParams with the type name and the
// reader, and the loop then continues with the next token.
SysJsonUtil.CheckOptionParams("SimJsonHome", token.GetString(), __reader);
break;
}
}
return _data;
}
public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonHome __data)
{
// Writes each field under the same key name that DeserializeJsonReader reads, so the two must stay
// in step: a new field needs a case there and a line here.
DRAROTEC.SysJsonData _jd_SerializeData = DRAROTEC.SysJsonData.CreateDictionary();
// int fields are widened to long before conversion, matching the GetLong used when reading.
_jd_SerializeData["res"] = (DRAROTEC.SysJsonData)((long)__data.res);
_jd_SerializeData["msg"] = (DRAROTEC.SysJsonData)__data.msg;
_jd_SerializeData["stat"] = (DRAROTEC.SysJsonData)((long)__data.stat);
_jd_SerializeData["systemInfo"] = (DRAROTEC.SysJsonData)SimJsonSystemInfoSerializer.Serialize(__data.systemInfo);
_jd_SerializeData["userParam"] = (DRAROTEC.SysJsonData)SimJsonUserParamSerializer.Serialize(__data.userParam);
_jd_SerializeData["member"] = (DRAROTEC.SysJsonData)((long)__data.member);
// Array fields are written element by element with Add under their key, in array order.
foreach (var iter in __data.friendList)
{
_jd_SerializeData["friendList"].Add((DRAROTEC.SysJsonData)SimJsonPlayerDataSerializer.Serialize(iter));
}
foreach (var iter in __data.banners)
{
_jd_SerializeData["banners"].Add((DRAROTEC.SysJsonData)SimJsonBannerDataSerializer.Serialize(iter));
}
foreach (var iter in __data.tickers)
{
_jd_SerializeData["tickers"].Add((DRAROTEC.SysJsonData)iter);
}
_jd_SerializeData["loginBonus"] = (DRAROTEC.SysJsonData)SimJsonLoginBonusDataSerializer.Serialize(__data.loginBonus);
foreach (var iter in __data.premiumBonus)
{
_jd_SerializeData["premiumBonus"].Add((DRAROTEC.SysJsonData)SimJsonMultiRewardDataSerializer.Serialize(iter));
}
_jd_SerializeData["rentalBonus"] = (DRAROTEC.SysJsonData)SimJsonRentalBonusDataSerializer.Serialize(__data.rentalBonus);
foreach (var iter in __data.menuLimit)
{
_jd_SerializeData["menuLimit"].Add((DRAROTEC.SysJsonData)SimJsonMenuLimitDataSerializer.Serialize(iter));
}
_jd_SerializeData["eventMissionOpenScenario"] = (DRAROTEC.SysJsonData)__data.eventMissionOpenScenario;
_jd_SerializeData["info"] = (DRAROTEC.SysJsonData)__data.info;
_jd_SerializeData["infoScenario"] = (DRAROTEC.SysJsonData)__data.infoScenario;
_jd_SerializeData["sendDebugLog"] = (DRAROTEC.SysJsonData)__data.sendDebugLog;
_jd_SerializeData["sendDebugNum"] = (DRAROTEC.SysJsonData)((long)__data.sendDebugNum);
_jd_SerializeData["premiumPackButton"] = (DRAROTEC.SysJsonData)__data.premiumPackButton;
_jd_SerializeData["premiumPackMultiBonus"] = (DRAROTEC.SysJsonData)__data.premiumPackMultiBonus;
foreach (var iter in __data.gmMessageList)
{
_jd_SerializeData["gmMessageList"].Add((DRAROTEC.SysJsonData)SimJsonGmMessageDataSerializer.Serialize(iter));
}
_jd_SerializeData["guildMemberNum"] = (DRAROTEC.SysJsonData)((long)__data.guildMemberNum);
_jd_SerializeData["guildMemberMax"] = (DRAROTEC.SysJsonData)((long)__data.guildMemberMax);
_jd_SerializeData["gvgResultData"] = (DRAROTEC.SysJsonData)SimJsonGvGResultDataSerializer.Serialize(__data.gvgResultData);
foreach (var iter in __data.questIcon)
{
_jd_SerializeData["questIcon"].Add((DRAROTEC.SysJsonData)SimJsonHomeQuestIconSerializer.Serialize(iter));
}
_jd_SerializeData["contestResult"] = (DRAROTEC.SysJsonData)SimJsonContestResultDataSerializer.Serialize(__data.contestResult);
_jd_SerializeData["exploreIconStatus"] = (DRAROTEC.SysJsonData)((long)__data.exploreIconStatus);
return _jd_SerializeData;
}
}
}
