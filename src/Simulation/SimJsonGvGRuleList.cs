/*
 * Models a response that carries res, stat and msg along with three reward lists, two bonus lists
 * and a regulation list, and provides its JSON conversion plus a request sequence with an optional
 * type field. Every list key is parsed by the same array loop, which collects elements through the
 * matching element serializer until the array closes. The request fills __jsonResult either by
 * parsing the reply text or, in dummy mode, by waiting on a dummy server and adopting its
 * default-filled reply. The status accessors read from that object.
 */
using System;
using System.Collections.Generic;


namespace Simulation
{
	public class SimJsonGvGRuleList
	{
		public int res = 0;
		public int stat = 0;
		public string msg = string.Empty;
		/// <summary>
		/// All six lists start as zero-length arrays rather than null, so callers and the
		/// serializer can iterate them even when the reply lacks the key.
		/// </summary>
		public SimJsonGvGRewardData[] guildReward = new SimJsonGvGRewardData[0];
		public SimJsonGvGRewardData[] hunterReward = new SimJsonGvGRewardData[0];
		public SimJsonGvGRewardData[] mvpReward = new SimJsonGvGRewardData[0];
		public SimJsonGvGBonusData[] equipBonus = new SimJsonGvGBonusData[0];
		public SimJsonGvGBonusData[] monsterBonus = new SimJsonGvGBonusData[0];
		public SimJsonGvGRegulationData[] regulation = new SimJsonGvGRegulationData[0];

	}

	
	// Serializer.
	public class SimJsonGvGRuleListSerializer
	{
		public static string Serialize(SimJsonGvGRuleList __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonGvGRuleList DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			var data = new SimJsonGvGRuleList();
			for (;;)
			{
				var tk = __reader.GetToken();
				if (tk.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				else if (tk.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				else if (tk.type == DRAROTEC.SysJsonToken.Type.Error)
				{
					break;
				}

				// If a key appears twice, it is parsed twice and the later value wins, because
				// each list case builds a fresh list before assigning it.
				switch (tk.GetString())
				{
					case "res":
						data.res = (int)__reader.GetToken().GetLong();
						break;
					case "msg":
						data.msg = __reader.GetToken().GetString();
						break;
					case "stat":
						data.stat = (int)__reader.GetToken().GetLong();
						break;
					case "guildReward":
						{
							var __list = new List<SimJsonGvGRewardData>();
							// ArrayBegin is skipped, ArrayEnd or an Error token ends the list, and
							// any other token starts one element parse. Tracing [{...}]:
							// ArrayBegin is skipped, ObjectBegin starts the first element, the
							// nested reader stops at its ObjectEnd, and ArrayEnd then closes a
							// one-element list.
							for (;;)
							{
								var elementToken = __reader.GetToken();
								if (elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
								{
									continue;
								}
								else if (elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
								{
									break;
								}
								else if (elementToken.type == DRAROTEC.SysJsonToken.Type.Error)
								{
									break;
								}
								
								// elementToken has already taken the element's opening token, so
								// the nested deserializer starts at the element's first key and
								// returns after its ObjectEnd.
								__list.Add(SimJsonGvGRewardDataSerializer.DeserializeJsonReader(__reader));
							}
							data.guildReward = __list.ToArray();
						}
						break;
					case "hunterReward":
						{
							var __list = new List<SimJsonGvGRewardData>();
							for (;;)
							{
								var elementToken = __reader.GetToken();
								if (elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
								{
									continue;
								}
								else if (elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
								{
									break;
								}
								else if (elementToken.type == DRAROTEC.SysJsonToken.Type.Error)
								{
									break;
								}
								
								__list.Add(SimJsonGvGRewardDataSerializer.DeserializeJsonReader(__reader));
							}
							data.hunterReward = __list.ToArray();
						}
						break;
					case "mvpReward":
						{
							var __list = new List<SimJsonGvGRewardData>();
							for (;;)
							{
								var elementToken = __reader.GetToken();
								if (elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
								{
									continue;
								}
								else if (elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
								{
									break;
								}
								else if (elementToken.type == DRAROTEC.SysJsonToken.Type.Error)
								{
									break;
								}
								
								__list.Add(SimJsonGvGRewardDataSerializer.DeserializeJsonReader(__reader));
							}
							data.mvpReward = __list.ToArray();
						}
						break;
					// Both bonus lists share one element type and serializer, inside the same loop
					// shape as the reward lists.
					case "equipBonus":
						{
							var __list = new List<SimJsonGvGBonusData>();
							for (;;)
							{
								var elementToken = __reader.GetToken();
								if (elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
								{
									continue;
								}
								else if (elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
								{
									break;
								}
								else if (elementToken.type == DRAROTEC.SysJsonToken.Type.Error)
								{
									break;
								}
								
								__list.Add(SimJsonGvGBonusDataSerializer.DeserializeJsonReader(__reader));
							}
							data.equipBonus = __list.ToArray();
						}
						break;
					case "monsterBonus":
						{
							var __list = new List<SimJsonGvGBonusData>();
							for (;;)
							{
								var elementToken = __reader.GetToken();
								if (elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
								{
									continue;
								}
								else if (elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
								{
									break;
								}
								else if (elementToken.type == DRAROTEC.SysJsonToken.Type.Error)
								{
									break;
								}
								
								__list.Add(SimJsonGvGBonusDataSerializer.DeserializeJsonReader(__reader));
							}
							data.monsterBonus = __list.ToArray();
						}
						break;
					// Regulation entries have their own element serializer but use the same array
					// loop.
					case "regulation":
						{
							var __list = new List<SimJsonGvGRegulationData>();
							for (;;)
							{
								var elementToken = __reader.GetToken();
								if (elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
								{
									continue;
								}
								else if (elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
								{
									break;
								}
								else if (elementToken.type == DRAROTEC.SysJsonToken.Type.Error)
								{
									break;
								}
								
								__list.Add(SimJsonGvGRegulationDataSerializer.DeserializeJsonReader(__reader));
							}
							data.regulation = __list.ToArray();
						}
						break;
					default:
						// Keys outside the nine handled above go to CheckOptionParams with the
						// reader, labelled with this type's name.
						DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGvGRuleList", tk.GetString(), __reader);
						break;
				}
			}
			return data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGvGRuleList __data)
		{
			var result = DRAROTEC.SysJsonData.CreateDictionary();
			result["res"] = __data.res;
			result["msg"] = __data.msg;
			result["stat"] = __data.stat;
			// A list is written only when it has items, since its key is first touched inside the
			// loop; an empty list leaves no key in the output.
			foreach (var __item in __data.guildReward)
			{
				result["guildReward"].Add(SimJsonGvGRewardDataSerializer.Serialize(__item));
			}
			foreach (var __item in __data.hunterReward)
			{
				result["hunterReward"].Add(SimJsonGvGRewardDataSerializer.Serialize(__item));
			}
			foreach (var __item in __data.mvpReward)
			{
				result["mvpReward"].Add(SimJsonGvGRewardDataSerializer.Serialize(__item));
			}
			foreach (var __item in __data.equipBonus)
			{
				result["equipBonus"].Add(SimJsonGvGBonusDataSerializer.Serialize(__item));
			}
			foreach (var __item in __data.monsterBonus)
			{
				result["monsterBonus"].Add(SimJsonGvGBonusDataSerializer.Serialize(__item));
			}
			foreach (var __item in __data.regulation)
			{
				result["regulation"].Add(SimJsonGvGRegulationDataSerializer.Serialize(__item));
			}
			return result;
		}
 }

    public class SimSeqDummyServerGvGRuleList : DRAROTEC.SimSeqHttpDummyServerBase 
    {
        private SimSeqHttpRequestGvGRuleList request_;
        public SimSeqDummyServerGvGRuleList(SimSeqHttpRequestGvGRuleList request)
        {
            request_ = request;
        }
        protected override void cmdEntry()
        {
            // The dummy reply is a fresh instance, so every list is empty and res and stat are 0.
            var json = new SimJsonGvGRuleList();
			Done(json);
        }
    }


    public class SimSeqHttpRequestGvGRuleList : SimSeqHttpRequestBase
    {
		/// <summary>type</summary>
        public int type { get { return __type; } set { __type = value; __type__set = true; } }
        private int __type;
        private bool __type__set = false;

        /// HTTPリクエストで使用するUrlPath
        protected override string url { get { return "/socialsv/game/gvg/GvGRuleList.do"; } }
        /// <summary>
        /// type is sent once its setter has run, even with 0; otherwise the request has no fields.
        /// </summary>
        protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
        {
            if (__type__set)
			{
				httpRequest.AddField("type", __type.ToString());
			}
        }
        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonGvGRuleListSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
            return __jsonResult;
        }
        /// <summary>
        /// Phase 0 waits on the dummy server sequence and advances; this method must run again in
        /// phase 1 to adopt that result and finish.
        /// </summary>
        protected override void cmdDummyServer()
        {
            switch (phase)
            {
                case 0:
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerGvGRuleList(this)));
                    ++phase;
                    break;
                case 1:
                    // When the dummy result is not a SimJsonGvGRuleList, the as-cast stores null
                    // and jsonResult returns null.
                    __jsonResult = (lastRequest.result as SimJsonGvGRuleList);
                    Done(__jsonResult);
                    break;
            }
        }

		private	DRAROTEC.SysCommandRequest	request_;

        public SimJsonGvGRuleList jsonResult { get { return __jsonResult; } }
        private SimJsonGvGRuleList				__jsonResult;

        /// <summary>
        /// APIの処理から取得できるresを返します。
        /// </summary>
        protected override int GetResCode()
        {
            // -1 signals that no response object exists yet.
            if (__jsonResult == null)
            {
                return -1;
            }
            return __jsonResult.res;
        }

        /// <summary>
        /// APIの処理から取得できるmsgを返します。
        /// </summary>
        protected override string GetErrorMessage()
        {
            // Returns an empty string rather than null when no response exists, so callers can use
            // the message directly.
            if (__jsonResult == null)
            {
                return string.Empty;
            }
            return __jsonResult.msg;
        }

        /// <summary>
        /// APIの処理から取得できるstatを返します。
        /// </summary>
        protected override int GetResStatus()
        {
            if (__jsonResult == null)
            {
                return -1;
            }
            return __jsonResult.stat;
        }
    }
}
