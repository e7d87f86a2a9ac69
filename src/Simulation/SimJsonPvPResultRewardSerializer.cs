/*
 * Converts a PvP result reward, a title plus a nested reward object, between JSON and
 * SimJsonPvPResultReward. The tree path picks title and reward from a parsed SysJsonData and
 * passes the reward's text to SimJsonMultiRewardDataSerializer through a new reader. The token
 * path gives that serializer the shared reader instead. Only title is required on both read paths.
 */
using System.Collections.Generic;

namespace Simulation {
	///
	/// SimJsonPvPResultRewardを外部ファイルに保存/復元するためのシリアライザです.
	///
	public class SimJsonPvPResultRewardSerializer {
		
		#region Public static method.
		
		///
		/// jsonテキストを使って復元.
		///
		/// jsonテキスト
		public static SimJsonPvPResultReward Deserialize(string __jsonText)
		{
			DRAROTEC.SysJsonData jsonData = DRAROTEC.SysJsonData.CreateFromJsonText(__jsonText);

			SimJsonPvPResultReward data = DeserializeJsonData(jsonData);

			return data;
		}
		
		///
		/// jsonテキストにシリアライズ.
		/// まだ、サーバー向けフォーマットを固定しないため、暫定的にここに.
		///
		public static string Serialize(SimJsonPvPResultReward __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		#endregion Public static method.

		#region Private static variable.

		private static Dictionary<string, int> andSerializeMemberTable_ = null;

		#endregion Private static variable.
		
		#region Private static method.
		
		///
		/// jsonテキストを使って復元.
		///
		/// jsonテキスト
		public static SimJsonPvPResultReward DeserializeJsonData(DRAROTEC.SysJsonData __jsonData)
		{
			SimJsonPvPResultReward v_data = new SimJsonPvPResultReward();

			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("title");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonPvPResultReward.title", ref elementData, DRAROTEC.SysJsonType.String, isNecessary: true)) {
					v_data.title = elementData.GetString();
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("reward");
				// reward has no isNecessary, so a missing or non-Dictionary value leaves the
				// reward that SimJsonPvPResultReward constructs by default.
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonPvPResultReward.reward", ref elementData, DRAROTEC.SysJsonType.Dictionary)) {
					// The picked subtree is turned back into text and read with a new reader, so
					// the nested token reader starts at the object's own ObjectBegin.
					v_data.reward = SimJsonMultiRewardDataSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(elementData.ToString()));
				}
			}

			// This runs after both Pickout blocks, so it checks only what is left once title and
			// reward have been taken.
			DRAROTEC.SysJsonUtil.VerifyEmptyObject("SimJsonPvPResultReward", __jsonData);

			return v_data;
		}

		///
		/// DRAROTEC.SysJsonReaderを使って復元.
		///
		/// DRAROTEC.Reader
		public static SimJsonPvPResultReward DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			// Only title is tracked; a missing reward is neither flagged nor logged.
			bool v_foundTitle = false;

			SimJsonPvPResultReward v_data = new SimJsonPvPResultReward();
			while(true) {
				DRAROTEC.SysJsonToken token = __reader.GetToken();
				if(token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) {
					continue;
				}
				if(token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) {
					break;
				}
				if(token.type == DRAROTEC.SysJsonToken.Type.Undefined) {
					break;
				}
				switch(token.GetString()) {
				case "title" : {
					v_foundTitle = true;
					v_data.title = __reader.GetToken().GetString();
				} break;
				case "reward" : {
					// The shared reader goes straight to the nested serializer. It reads the whole
					// reward object and returns with this loop positioned at the next key.
					v_data.reward = SimJsonMultiRewardDataSerializer.DeserializeJsonReader(__reader);
				} break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonPvPResultReward", token.GetString(), __reader);
					break;
				}
			}
			if(v_foundTitle == false) {
				DRAROTEC.SysJsonUtil.LogError("'title' not Found");
			}

			return v_data;
		}

		///
		/// jsonテキストにシリアライズ.
		/// まだ、サーバー向けフォーマットを固定しないため、暫定的にここに.
		///
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonPvPResultReward __data)
		{
			DRAROTEC.SysJsonData jsonData = DRAROTEC.SysJsonData.CreateDictionary();

			jsonData["title"] = __data.title;
			// Stored as a Dictionary, matching what reading expects.
			jsonData["reward"] = SimJsonMultiRewardDataSerializer.SerializeJsonData(__data.reward);

			return jsonData;
		}
		
		#endregion Private static method.
	}
}
