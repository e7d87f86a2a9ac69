/*
 * Carries the result of a gacha purchase and converts it to and from DRAROTEC JSON. The reader
 * walks tokens and treats each one other than ObjectBegin, ObjectEnd and End as a key, reading its
 * value from the next token. Keys absent from the input leave the field defaults of 0, false, an
 * empty string or an empty array. Nested capsule and reward arrays are handed element by element
 * to their own serializers, and the writer emits the same keys into a dictionary node.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonGachaPurchase
	{
		/// <summary>
		/// SimSeqHttpRequestGachaPurchase reads res, stat and msg as the result code, status and
		/// error message.
		/// </summary>
		public int res;
		public int stat;
		public string msg = string.Empty;
		public SimJsonGachaCapsuleData[] capsule = new SimJsonGachaCapsuleData[0];
		public int effect;
		public int nextTutorialId;
		public bool canBoxGachaRetry;
		public bool changeBoxFlg;
		public bool endOfBox;
		public int boxStep;
		public SimJsonMultiRewardData[] reward = new SimJsonMultiRewardData[0];
	}
}

namespace Simulation
{
	public class SimJsonGachaPurchaseSerializer
	{

		public static string Serialize( SimJsonGachaPurchase __data )
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonGachaPurchase DeserializeJsonReader( SysJsonReader __reader ) {
			var data = new SimJsonGachaPurchase();

			while(true)
			{
				var token = __reader.GetToken();

				if(token.type == SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				else if(token.type == SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				else if(token.type == SysJsonToken.Type.End)
				{
					break;
				}

				switch(token.GetString())
				{
				case "res":
					// The value arrives as a long and is narrowed with an explicit cast. In an
					// unchecked context, 4294967297 keeps only its low 32 bits and becomes 1.
					data.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					data.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					data.stat = (int)__reader.GetToken().GetLong();
					break;
				case "capsule":
					var list_capsule = new System.Collections.Generic.List<SimJsonGachaCapsuleData>();
					while(true)
					{
						var token_capsule = __reader.GetToken();
						if(token_capsule.type == SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						else if(token_capsule.type == SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						else if(token_capsule.type == SysJsonToken.Type.End)
						{
							break;
						}

						list_capsule.Add(SimJsonGachaCapsuleDataSerializer.DeserializeJsonReader(__reader));
					}
					// A capsule key in the input replaces the default array outright, and an empty
					// JSON array still yields a fresh empty array.
					data.capsule = list_capsule.ToArray();
					break;
				case "effect":
					data.effect = (int)__reader.GetToken().GetLong();
					break;
				case "nextTutorialId":
					data.nextTutorialId = (int)__reader.GetToken().GetLong();
					break;
				case "canBoxGachaRetry":
					data.canBoxGachaRetry = __reader.GetToken().GetBool();
					break;
				case "changeBoxFlg":
					data.changeBoxFlg = __reader.GetToken().GetBool();
					break;
				case "endOfBox":
					data.endOfBox = __reader.GetToken().GetBool();
					break;
				case "boxStep":
					data.boxStep = (int)__reader.GetToken().GetLong();
					break;
				case "reward":
					var list_reward = new System.Collections.Generic.List<SimJsonMultiRewardData>();
					while(true)
					{
						var token_reward = __reader.GetToken();
						if(token_reward.type == SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						else if(token_reward.type == SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						else if(token_reward.type == SysJsonToken.Type.End)
						{
							break;
						}

						list_reward.Add(SimJsonMultiRewardDataSerializer.DeserializeJsonReader(__reader));
					}
					data.reward = list_reward.ToArray();
					break;
				default:
					// Any key not listed above is passed, together with the type name, to
					// CheckOptionParams, and the loop then continues with the next token.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGachaPurchase", token.GetString(), __reader);
					break;
				}
			}
			return data;
		}

		/// <summary>
		/// Ints are widened to long, the same form the reader reads back. An empty capsule or
		/// reward array never touches its key, and a null one makes foreach throw.
		/// </summary>
		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonGachaPurchase __data ) {
			var jdata = DRAROTEC.SysJsonData.CreateDictionary();
			jdata["res"] = (long)__data.res;
			jdata["msg"] = __data.msg;
			jdata["stat"] = (long)__data.stat;
			foreach(var value in __data.capsule)
			{
				jdata["capsule"].Add(SimJsonGachaCapsuleDataSerializer.Serialize(value));
			}
			jdata["effect"] = (long)__data.effect;
			jdata["nextTutorialId"] = (long)__data.nextTutorialId;
			jdata["canBoxGachaRetry"] = __data.canBoxGachaRetry;
			jdata["changeBoxFlg"] = __data.changeBoxFlg;
			jdata["endOfBox"] = __data.endOfBox;
			jdata["boxStep"] = (long)__data.boxStep;
			foreach(var value in __data.reward)
			{
				jdata["reward"].Add(SimJsonMultiRewardDataSerializer.Serialize(value));
			}
			return jdata;
		}
	}
}
