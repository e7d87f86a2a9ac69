/*
 * Models the responses of three server calls (deck data, equipment data and player data) and three
 * smaller nested records, each with a serializer that reads its fields from a JSON token reader
 * and writes them back out as a JSON dictionary. The three request sequence classes add their
 * optional form fields, then turn the response text into the matching record through the
 * serializer's reader and keep it as their result. Their result-code, message and status getters
 * read that stored record, falling back to -1 or an empty string before one exists. In dummy mode,
 * a sequence runs a local dummy server, which hands back a record built with default field values,
 * and adopts that record as its result.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;

namespace Simulation
{
#region データ
/// <summary>
/// Response record for the deck call. Unlike the other records, msg has no initializer, so it stays
/// null when the response has no "msg" key.
/// </summary>
public class SimJsonGetDeckData
{
	/// <summary>
	/// res, msg and stat are the values that the request sequence's GetResCode, GetErrorMessage and
	/// GetResStatus return.
	/// </summary>
	public int res;
	public string msg;
	public int stat;
	public SimJsonDeckData[] deckData = new SimJsonDeckData[0];
	public int mainDeckNo;
}
public class SimJsonGetDeckDataSerializer
{
	/// <summary>
	/// Builds the dictionary with SerializeJsonData and renders it as text. The reader below parses
	/// keys back into fields, so the two directions share one set of key names.
	/// </summary>
	public static string Serialize(SimJsonGetDeckData __data)
	{
		DRAROTEC.SysJsonData __json = SerializeJsonData(__data);
		return __json.ToString(true, true);
	}
	/// <summary>
	/// Reads tokens until the enclosing ObjectEnd. Each other token is taken as a key, and the
	/// token after it as the value. Fields whose keys never appear keep their initializer values.
	/// </summary>
	public static SimJsonGetDeckData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader) {
		SimJsonGetDeckData __data = new SimJsonGetDeckData();
		for(;;) {
			DRAROTEC.SysJsonToken __token = __reader.GetToken();
			// The opening brace carries no key, so it is skipped rather than matched against the
			// switch.
			if (__token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) {
				continue;
			}
			if (__token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) {
				break;
			}
			// On a reader error the loop stops and the record is returned with only the fields
			// read so far.
			if (__token.type == DRAROTEC.SysJsonToken.Type.ERROR) {
				break;
			}
			switch (__token.GetString()) {
			case "res":
				// The long is narrowed in the default unchecked context, so a value outside int
				// range wraps. For example, 4294967297 becomes 1.
				__data.res = (int) __reader.GetToken().GetLong();
				break;
			case "msg":
				__data.msg = __reader.GetToken().GetString();
				break;
			case "stat":
				__data.stat = (int) __reader.GetToken().GetLong();
				break;
			case "deckData": {
				List<SimJsonDeckData> __list = new List<SimJsonDeckData>();
				// Reads one array: the opening bracket is skipped, and the closing bracket or an
				// error ends it. An error here ends only this list, and the outer loop reads on.
				for(;;) {
					DRAROTEC.SysJsonToken __token2 = __reader.GetToken();
					if (__token2.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) {
						continue;
					}
					if (__token2.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) {
						break;
					}
					if (__token2.type == DRAROTEC.SysJsonToken.Type.ERROR) {
						break;
					}
					// The token just read is dropped, and the element reader continues from the
					// reader's current position, so each element is parsed starting after that
					// token.
					__list.Add(SimJsonDeckDataSerializer.DeserializeJsonReader(__reader));
				}
				// An absent "deckData" key keeps the empty array. A present but empty array gives
				// a zero-length array.
				__data.deckData = __list.ToArray();
				} break;
			case "mainDeckNo":
				__data.mainDeckNo = (int) __reader.GetToken().GetLong();
				break;
			default:
				// Any key not listed above, with this type's name, is passed to a helper along
				// with the reader.
				DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGetDeckData", __token.GetString(), __reader);
				break;
			}
		}
		return __data;
	}
	/// <summary>
	/// Fields are written in declaration order. Ints are widened to long for storage in the
	/// dictionary.
	/// </summary>
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGetDeckData __data) {
		DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
		__json_data["res"] = (long)__data.res;
		__json_data["msg"] = __data.msg;
		__json_data["stat"] = (long)__data.stat;
		// deckData starts as an empty array, so a record that was never filled serializes without it.
		foreach (SimJsonDeckData __x in __data.deckData) {
			__json_data["deckData"].Add(SimJsonDeckDataSerializer.Serialize(__x));
		}
		__json_data["mainDeckNo"] = (long)__data.mainDeckNo;
		return __json_data;
	}
}
/// <summary>
/// Response record for the equipment call. Its strings start empty and its five arrays start with
/// zero elements, so a response missing a key still gives non-null fields.
/// </summary>
public class SimJsonGetEquipData
{
	public int res;
	public string msg = string.Empty;
	public int stat;
	public SimJsonGearData[] gear = new SimJsonGearData[0];
	public SimJsonOrbData[] orb = new SimJsonOrbData[0];
	public SimJsonSoulData[] soul = new SimJsonSoulData[0];
	public SimJsonGemData[] gem = new SimJsonGemData[0];
	public SimJsonOrbRecipeData[] orbRecipe = new SimJsonOrbRecipeData[0];
	/// <summary>
	/// Kept as a long, so unlike the int fields it is read and written without narrowing.
	/// </summary>
	public long tutorialGearUniqueId;
	public string gearMergeMsg = string.Empty;
	public string breedMergeMsg = string.Empty;
	public string skillGetMsg = string.Empty;
}
public class SimJsonGetEquipDataSerializer
{
	public static string Serialize(SimJsonGetEquipData __data)
	{
		DRAROTEC.SysJsonData __json = SerializeJsonData(__data);
		return __json.ToString(true, true);
	}
	/// <summary>
	/// Follows the same token loop as the deck reader, with five array keys that each collect
	/// elements through their own element reader.
	/// </summary>
	public static SimJsonGetEquipData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader) {
		SimJsonGetEquipData __data = new SimJsonGetEquipData();
		for(;;) {
			DRAROTEC.SysJsonToken __token = __reader.GetToken();
			if (__token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) {
				continue;
			}
			if (__token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) {
				break;
			}
			if (__token.type == DRAROTEC.SysJsonToken.Type.ERROR) {
				break;
			}
			switch (__token.GetString()) {
			case "res":
				__data.res = (int) __reader.GetToken().GetLong();
				break;
			case "msg":
				__data.msg = __reader.GetToken().GetString();
				break;
			case "stat":
				__data.stat = (int) __reader.GetToken().GetLong();
				break;
			case "gear": {
				List<SimJsonGearData> __list = new List<SimJsonGearData>();
				for(;;) {
					DRAROTEC.SysJsonToken __token2 = __reader.GetToken();
					if (__token2.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) {
						continue;
					}
					if (__token2.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) {
						break;
					}
					if (__token2.type == DRAROTEC.SysJsonToken.Type.ERROR) {
						break;
					}
					__list.Add(SimJsonGearDataSerializer.DeserializeJsonReader(__reader));
				}
				// The array is replaced as a whole. If a key were repeated, the last occurrence
				// would win.
				__data.gear = __list.ToArray();
				} break;
			case "orb": {
				List<SimJsonOrbData> __list = new List<SimJsonOrbData>();
				for(;;) {
					DRAROTEC.SysJsonToken __token2 = __reader.GetToken();
					if (__token2.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) {
						continue;
					}
					if (__token2.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) {
						break;
					}
					if (__token2.type == DRAROTEC.SysJsonToken.Type.ERROR) {
						break;
					}
					__list.Add(SimJsonOrbDataSerializer.DeserializeJsonReader(__reader));
				}
				__data.orb = __list.ToArray();
				} break;
			case "soul": {
				List<SimJsonSoulData> __list = new List<SimJsonSoulData>();
				for(;;) {
					DRAROTEC.SysJsonToken __token2 = __reader.GetToken();
					if (__token2.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) {
						continue;
					}
					if (__token2.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) {
						break;
					}
					if (__token2.type == DRAROTEC.SysJsonToken.Type.ERROR) {
						break;
					}
					__list.Add(SimJsonSoulDataSerializer.DeserializeJsonReader(__reader));
				}
				__data.soul = __list.ToArray();
				} break;
			case "gem": {
				List<SimJsonGemData> __list = new List<SimJsonGemData>();
				for(;;) {
					DRAROTEC.SysJsonToken __token2 = __reader.GetToken();
					if (__token2.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) {
						continue;
					}
					if (__token2.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) {
						break;
					}
					if (__token2.type == DRAROTEC.SysJsonToken.Type.ERROR) {
						break;
					}
					__list.Add(SimJsonGemDataSerializer.DeserializeJsonReader(__reader));
				}
				__data.gem = __list.ToArray();
				} break;
			case "orbRecipe": {
				List<SimJsonOrbRecipeData> __list = new List<SimJsonOrbRecipeData>();
				for(;;) {
					DRAROTEC.SysJsonToken __token2 = __reader.GetToken();
					if (__token2.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) {
						continue;
					}
					if (__token2.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) {
						break;
					}
					if (__token2.type == DRAROTEC.SysJsonToken.Type.ERROR) {
						break;
					}
					__list.Add(SimJsonOrbRecipeDataSerializer.DeserializeJsonReader(__reader));
				}
				__data.orbRecipe = __list.ToArray();
				} break;
			case "tutorialGearUniqueId":
				__data.tutorialGearUniqueId = __reader.GetToken().GetLong();
				break;
			case "gearMergeMsg":
				__data.gearMergeMsg = __reader.GetToken().GetString();
				break;
			case "breedMergeMsg":
				__data.breedMergeMsg = __reader.GetToken().GetString();
				break;
			case "skillGetMsg":
				__data.skillGetMsg = __reader.GetToken().GetString();
				break;
			default:
				DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGetEquipData", __token.GetString(), __reader);
				break;
			}
		}
		return __data;
	}
	/// <summary>
	/// Each of the five arrays adds to its key only inside its loop, so an empty array leaves that
	/// key out of the output.
	/// </summary>
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGetEquipData __data) {
		DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
		__json_data["res"] = (long)__data.res;
		__json_data["msg"] = __data.msg;
		__json_data["stat"] = (long)__data.stat;
		foreach (SimJsonGearData __x in __data.gear) {
			__json_data["gear"].Add(SimJsonGearDataSerializer.Serialize(__x));
		}
		foreach (SimJsonOrbData __x in __data.orb) {
			__json_data["orb"].Add(SimJsonOrbDataSerializer.Serialize(__x));
		}
		foreach (SimJsonSoulData __x in __data.soul) {
			__json_data["soul"].Add(SimJsonSoulDataSerializer.Serialize(__x));
		}
		foreach (SimJsonGemData __x in __data.gem) {
			__json_data["gem"].Add(SimJsonGemDataSerializer.Serialize(__x));
		}
		foreach (SimJsonOrbRecipeData __x in __data.orbRecipe) {
			__json_data["orbRecipe"].Add(SimJsonOrbRecipeDataSerializer.Serialize(__x));
		}
		__json_data["tutorialGearUniqueId"] = __data.tutorialGearUniqueId;
		__json_data["gearMergeMsg"] = __data.gearMergeMsg;
		__json_data["breedMergeMsg"] = __data.breedMergeMsg;
		__json_data["skillGetMsg"] = __data.skillGetMsg;
		return __json_data;
	}
}
/// <summary>
/// Response record for the player call. player starts as a fresh object, so it is non-null even
/// when the response has no "player" key.
/// </summary>
public class SimJsonGetPlayerData
{
	public int res;
	public string msg = string.Empty;
	public int stat;
	public SimJsonPlayerData player = new SimJsonPlayerData();
}
public class SimJsonGetPlayerDataSerializer
{
	public static string Serialize(SimJsonGetPlayerData __data)
	{
		DRAROTEC.SysJsonData __json = SerializeJsonData(__data);
		return __json.ToString(true, true);
	}
	public static SimJsonGetPlayerData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader) {
		SimJsonGetPlayerData __data = new SimJsonGetPlayerData();
		for(;;) {
			DRAROTEC.SysJsonToken __token = __reader.GetToken();
			if (__token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) {
				continue;
			}
			if (__token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) {
				break;
			}
			if (__token.type == DRAROTEC.SysJsonToken.Type.ERROR) {
				break;
			}
			switch (__token.GetString()) {
			case "res":
				__data.res = (int) __reader.GetToken().GetLong();
				break;
			case "msg":
				__data.msg = __reader.GetToken().GetString();
				break;
			case "stat":
				__data.stat = (int) __reader.GetToken().GetLong();
				break;
			case "player":
				// The nested object is parsed from the same reader and replaces the default
				// instance.
				__data.player = SimJsonPlayerDataSerializer.DeserializeJsonReader(__reader);
				break;
			default:
				DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGetPlayerData", __token.GetString(), __reader);
				break;
			}
		}
		return __data;
	}
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGetPlayerData __data) {
		DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
		__json_data["res"] = (long)__data.res;
		__json_data["msg"] = __data.msg;
		__json_data["stat"] = (long)__data.stat;
		// The nested record goes through its serializer's Serialize, not SerializeJsonData.
		__json_data["player"] = SimJsonPlayerDataSerializer.Serialize(__data.player);
		return __json_data;
	}
}
/// <summary>
/// Pair of int values read and written under the keys "weapon_type" and "open_lv".
/// </summary>
public class SimJsonGimmickOpenData
{
	public int weapon_type;
	public int open_lv;
}
public class SimJsonGimmickOpenDataSerializer
{
	public static string Serialize(SimJsonGimmickOpenData __data)
	{
		DRAROTEC.SysJsonData __json = SerializeJsonData(__data);
		return __json.ToString(true, true);
	}
	public static SimJsonGimmickOpenData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader) {
		SimJsonGimmickOpenData __data = new SimJsonGimmickOpenData();
		for(;;) {
			DRAROTEC.SysJsonToken __token = __reader.GetToken();
			if (__token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) {
				continue;
			}
			if (__token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) {
				break;
			}
			if (__token.type == DRAROTEC.SysJsonToken.Type.ERROR) {
				break;
			}
			switch (__token.GetString()) {
			case "weapon_type":
				__data.weapon_type = (int) __reader.GetToken().GetLong();
				break;
			case "open_lv":
				__data.open_lv = (int) __reader.GetToken().GetLong();
				break;
			default:
				DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGimmickOpenData", __token.GetString(), __reader);
				break;
			}
		}
		return __data;
	}
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGimmickOpenData __data) {
		DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
		__json_data["weapon_type"] = (long)__data.weapon_type;
		__json_data["open_lv"] = (long)__data.open_lv;
		return __json_data;
	}
}
/// <summary>
/// Message record. is_warning is read with GetBool, and the text fields default to empty.
/// </summary>
public class SimJsonGmMessageData
{
	public int id;
	public string title = string.Empty;
	public string message = string.Empty;
	public bool is_warning;
}
public class SimJsonGmMessageDataSerializer
{
	public static string Serialize(SimJsonGmMessageData __data)
	{
		DRAROTEC.SysJsonData __json = SerializeJsonData(__data);
		return __json.ToString(true, true);
	}
	public static SimJsonGmMessageData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader) {
		SimJsonGmMessageData __data = new SimJsonGmMessageData();
		for(;;) {
			DRAROTEC.SysJsonToken __token = __reader.GetToken();
			if (__token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) {
				continue;
			}
			if (__token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) {
				break;
			}
			if (__token.type == DRAROTEC.SysJsonToken.Type.ERROR) {
				break;
			}
			switch (__token.GetString()) {
			case "id":
				__data.id = (int) __reader.GetToken().GetLong();
				break;
			case "title":
				__data.title = __reader.GetToken().GetString();
				break;
			case "message":
				__data.message = __reader.GetToken().GetString();
				break;
			case "is_warning":
				__data.is_warning = __reader.GetToken().GetBool();
				break;
			default:
				DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGmMessageData", __token.GetString(), __reader);
				break;
			}
		}
		return __data;
	}
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGmMessageData __data) {
		DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
		__json_data["id"] = (long)__data.id;
		__json_data["title"] = __data.title;
		__json_data["message"] = __data.message;
		__json_data["is_warning"] = __data.is_warning;
		return __json_data;
	}
}
/// <summary>
/// Eight independent flags. Any flag whose key is absent from the response stays false.
/// </summary>
public class SimJsonGuildAuthorityData
{
	public bool appoint;
	public bool fire;
	public bool transition;
	public bool banish;
	public bool accept;
	public bool comment;
	public bool delete;
	public bool setting;
}
public class SimJsonGuildAuthorityDataSerializer
{
	public static string Serialize(SimJsonGuildAuthorityData __data)
	{
		DRAROTEC.SysJsonData __json = SerializeJsonData(__data);
		return __json.ToString(true, true);
	}
	public static SimJsonGuildAuthorityData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader) {
		SimJsonGuildAuthorityData __data = new SimJsonGuildAuthorityData();
		for(;;) {
			DRAROTEC.SysJsonToken __token = __reader.GetToken();
			if (__token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) {
				continue;
			}
			if (__token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) {
				break;
			}
			if (__token.type == DRAROTEC.SysJsonToken.Type.ERROR) {
				break;
			}
			switch (__token.GetString()) {
			case "appoint":
				__data.appoint = __reader.GetToken().GetBool();
				break;
			case "fire":
				__data.fire = __reader.GetToken().GetBool();
				break;
			case "transition":
				__data.transition = __reader.GetToken().GetBool();
				break;
			case "banish":
				__data.banish = __reader.GetToken().GetBool();
				break;
			case "accept":
				__data.accept = __reader.GetToken().GetBool();
				break;
			case "comment":
				__data.comment = __reader.GetToken().GetBool();
				break;
			case "delete":
				__data.delete = __reader.GetToken().GetBool();
				break;
			case "setting":
				__data.setting = __reader.GetToken().GetBool();
				break;
			default:
				DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGuildAuthorityData", __token.GetString(), __reader);
				break;
			}
		}
		return __data;
	}
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGuildAuthorityData __data) {
		DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
		__json_data["appoint"] = __data.appoint;
		__json_data["fire"] = __data.fire;
		__json_data["transition"] = __data.transition;
		__json_data["banish"] = __data.banish;
		__json_data["accept"] = __data.accept;
		__json_data["comment"] = __data.comment;
		__json_data["delete"] = __data.delete;
		__json_data["setting"] = __data.setting;
		return __json_data;
	}
}
#endregion
#region ダミーサーバー
public class SimSeqDummyServerGetDeckData : DRAROTEC.SimSeqHttpDummyServerBase
{
	SimSeqHttpRequestGetDeckData request_;
	public SimSeqDummyServerGetDeckData(SimSeqHttpRequestGetDeckData request) : base()
	{
		request_ = request;
	}
	/// <summary>
	/// Completes at once with a freshly built record, so res and stat are 0, msg is null and
	/// deckData is empty.
	/// </summary>
	protected override void cmdEntry() {
		SimJsonGetDeckData __data = new SimJsonGetDeckData();
		Done(__data);
	}
}
public class SimSeqDummyServerGetEquipData : DRAROTEC.SimSeqHttpDummyServerBase
{
	SimSeqHttpRequestGetEquipData request_;
	public SimSeqDummyServerGetEquipData(SimSeqHttpRequestGetEquipData request) : base()
	{
		request_ = request;
	}
	/// <summary>
	/// Completes with an equipment record that has all defaults: empty strings and zero-length
	/// arrays.
	/// </summary>
	protected override void cmdEntry() {
		SimJsonGetEquipData __data = new SimJsonGetEquipData();
		Done(__data);
	}
}
public class SimSeqDummyServerGetPlayerData : DRAROTEC.SimSeqHttpDummyServerBase
{
	SimSeqHttpRequestGetPlayerData request_;
	public SimSeqDummyServerGetPlayerData(SimSeqHttpRequestGetPlayerData request) : base()
	{
		request_ = request;
	}
	/// <summary>
	/// Completes with a player record that holds a default nested player object.
	/// </summary>
	protected override void cmdEntry() {
		SimJsonGetPlayerData __data = new SimJsonGetPlayerData();
		Done(__data);
	}
}
#endregion
#region Sequenceクラス
/// <summary>
/// Request sequence for the deck call. It sends questId only if assigned and keeps the parsed
/// response in __jsonResult.
/// </summary>
public class SimSeqHttpRequestGetDeckData : SimSeqHttpRequestBase
{
	int __questId;
	bool __questId__set;
	SimJsonGetDeckData __jsonResult;
	DRAROTEC.SysCommandRequest request_;
	/// <summary>
	/// The setter also records that a value was given. Assigning 0 therefore still sends "0", while
	/// never assigning sends no questId field.
	/// </summary>
	public int questId { set { __questId = value; __questId__set = true; } get { return __questId; } }
	public SimJsonGetDeckData jsonResult { get { return __jsonResult; } }
	protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest) {
		if (__questId__set) {
			httpRequest.AddField("questId", __questId.ToString());
		}
	}
	/// <summary>
	/// Stores the parsed record before returning it, so jsonResult and the result-code getters see
	/// the same object.
	/// </summary>
	protected override object Deserialize(string __jsonText) {
		__jsonResult = SimJsonGetDeckDataSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
		return __jsonResult;
	}
	protected override string url { get { return "/socialsv/game/GetDeckData.do"; } }
	/// <summary>
	/// A two-step phase machine. Call 0 starts the dummy server sequence and waits on it. A later
	/// call, in phase 1, takes its result and finishes.
	/// </summary>
	protected override void cmdDummyServer() {
		switch (phase) {
		case 0:
			WaitSequence(setupDummyServer_(new SimSeqDummyServerGetDeckData(this)));
			phase++;
			break;
		case 1:
			// With the as cast, a result of any other type gives null, and the getters below then
			// report -1 and an empty message.
			__jsonResult = lastRequest.result as SimJsonGetDeckData;
			Done(__jsonResult);
			break;
		}
	}

	/// <summary>
	/// Returns -1 while no record exists, otherwise the response's res. A record whose "res" key
	/// was absent reports 0.
	/// </summary>
	protected override int GetResCode() {
		if (__jsonResult == null)
		{
			return -1;
		}
		return __jsonResult.res;
	}

	/// <summary>
	/// Before a record exists this returns empty. For the deck record, a missing "msg" key yields
	/// null, since that field has no initializer.
	/// </summary>
	protected override string GetErrorMessage() {
		if (__jsonResult == null)
		{
			return string.Empty;
		}
		return __jsonResult.msg;
	}

	protected override int GetResStatus() {
		if (__jsonResult == null)
		{
			return -1;
		}
		return __jsonResult.stat;
	}
}
/// <summary>
/// Request sequence for the equipment call. It has no request parameters of its own.
/// </summary>
public class SimSeqHttpRequestGetEquipData : SimSeqHttpRequestBase
{
	SimJsonGetEquipData __jsonResult;
	DRAROTEC.SysCommandRequest request_;
	public SimJsonGetEquipData jsonResult { get { return __jsonResult; } }
	/// <summary>
	/// No form fields are added, so the request carries only what the base class supplies.
	/// </summary>
	protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest) {
	}
	protected override object Deserialize(string __jsonText) {
		__jsonResult = SimJsonGetEquipDataSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
		return __jsonResult;
	}
	protected override string url { get { return "/socialsv/game/equip/GetEquipData.do"; } }
	protected override void cmdDummyServer() {
		switch (phase) {
		case 0:
			WaitSequence(setupDummyServer_(new SimSeqDummyServerGetEquipData(this)));
			phase++;
			break;
		case 1:
			__jsonResult = lastRequest.result as SimJsonGetEquipData;
			Done(__jsonResult);
			break;
		}
	}

	protected override int GetResCode() {
		if (__jsonResult == null)
		{
			return -1;
		}
		return __jsonResult.res;
	}

	protected override string GetErrorMessage() {
		if (__jsonResult == null)
		{
			return string.Empty;
		}
		return __jsonResult.msg;
	}

	protected override int GetResStatus() {
		if (__jsonResult == null)
		{
			return -1;
		}
		return __jsonResult.stat;
	}
}
/// <summary>
/// Request sequence for the player call. It sends userId only when assigned and otherwise works
/// like the deck sequence.
/// </summary>
public class SimSeqHttpRequestGetPlayerData : SimSeqHttpRequestBase
{
	int __userId;
	bool __userId__set;
	SimJsonGetPlayerData __jsonResult;
	DRAROTEC.SysCommandRequest request_;
	/// <summary>
	/// As with questId, the flag separates an explicit 0, which is sent, from no assignment, which
	/// omits the field.
	/// </summary>
	public int userId { set { __userId = value; __userId__set = true; } get { return __userId; } }
	public SimJsonGetPlayerData jsonResult { get { return __jsonResult; } }
	protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest) {
		if (__userId__set) {
			httpRequest.AddField("userId", __userId.ToString());
		}
	}
	protected override object Deserialize(string __jsonText) {
		__jsonResult = SimJsonGetPlayerDataSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
		return __jsonResult;
	}
	protected override string url { get { return "/socialsv/friend/GetPlayerData.do"; } }
	protected override void cmdDummyServer() {
		switch (phase) {
		case 0:
			// Phase 0 wraps this sequence in a dummy server and waits, and phase 1 adopts its
			// default player record.
			WaitSequence(setupDummyServer_(new SimSeqDummyServerGetPlayerData(this)));
			phase++;
			break;
		case 1:
			__jsonResult = lastRequest.result as SimJsonGetPlayerData;
			Done(__jsonResult);
			break;
		}
	}

	protected override int GetResCode() {
		if (__jsonResult == null)
		{
			return -1;
		}
		return __jsonResult.res;
	}

	protected override string GetErrorMessage() {
		if (__jsonResult == null)
		{
			return string.Empty;
		}
		return __jsonResult.msg;
	}

	protected override int GetResStatus() {
		if (__jsonResult == null)
		{
			return -1;
		}
		return __jsonResult.stat;
	}
}
#endregion
}
