namespace Simulation
{
	/// <summary>
	/// Converts the first-meeting bonus block to and from the DRAROTEC JSON tree; the reward part is
	/// delegated to the reward serializer.
	/// </summary>
	public class SimJsonFirstFaceBonusDataSerializer
	{
		/// <summary>
		/// シリアライズ(文字列)
		/// </summary>
		public static string Serialize( SimJsonFirstFaceBonusData __data)
		{
			// The two flags are passed straight to the DRAROTEC JSON writer.
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// 逆シリアライズ
		/// </summary>
		public static SimJsonFirstFaceBonusData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader)
		{
			SimJsonFirstFaceBonusData obj = new SimJsonFirstFaceBonusData();
			// Reads key/value pairs until the closing brace or the end of input, so a truncated
			// reply returns whatever fields were filled so far.
			while (true)
			{
				DRAROTEC.SysJsonToken tk = __reader.GetToken();
				if(tk.type==DRAROTEC.SysJsonToken.Type.ObjectBegin)
				{
					// The opening brace carries no key, so it is skipped and the next token is
					// read as a key.
					continue;
				}
				else if(tk.type==DRAROTEC.SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				else if(tk.type==DRAROTEC.SysJsonToken.Type.None)
				{
					// End of input with no closing brace also stops the loop instead of spinning
					// on an empty token.
					break;
				}
				switch(tk.GetString())
				{
					//	Item
				case "reward":
					// The reward reader consumes its own nested object from the shared reader, so
					// the loop resumes at the next key.
					obj.reward = SimJsonRewardDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "firstFaceNum":
					// The number is read as a long and narrowed to int; values outside the int
					// range wrap silently.
					obj.firstFaceNum = (int)__reader.GetToken().GetLong();
					break;
				default:
					// Unknown keys go to CheckOptionParams with the type name, so the reader stays
					// in step with the stream.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonFirstFaceBonusData",tk.GetString(),__reader);
					break;
				}
			}
			return obj;
		}

		/// <summary>
		/// シリアライズ
		/// </summary>
		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonFirstFaceBonusData __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			
			//	フィールド
			json["reward"] = SimJsonRewardDataSerializer.SerializeJsonData(__data.reward);
			json["firstFaceNum"] = (DRAROTEC.SysJsonData)(long)__data.firstFaceNum;
			
			return json;
		}
		
	}
}
