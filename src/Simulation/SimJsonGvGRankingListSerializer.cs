/*
 * Converts the guild battle ranking response between JSON and SimJsonGvGRankingList, and drives
 * the HTTP request that fetches it. SimSeqHttpRequestGvGRankingList sends an optional side field
 * to its URL. On a real reply, its Deserialize override runs the serializer's token loop and keeps
 * the result. In dummy mode it waits on SimSeqDummyServerGvGRankingList and takes lastRequest's
 * result instead. The result code, message and status reported to the base class are all read from
 * that stored result, so they keep their fallback values until one of those two paths has stored
 * it.
 */
using DRAROTEC;
using System.Collections.Generic;
using System;

namespace Simulation
{
    //ギルド対戦ランキング
    public class SimJsonGvGRankingListSerializer {
                private static Dictionary<string, int> fieldIndex;

        
        /// <summary>
        /// Builds the dictionary with SerializeJsonData, then renders it with SysJsonData.ToString,
        /// passing both flags as true.
        /// </summary>
        public static string Serialize(SimJsonGvGRankingList __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        
        /// <summary>
        /// Reads one object from the reader's current position. An opening brace is skipped, and
        /// every other token is taken as a key whose value is fetched with one more GetToken. The
        /// loop ends at the closing brace; an Unknown token also stops it and returns the fields
        /// read so far. Keys that never appear leave the object's default values in place.
        /// </summary>
        public static SimJsonGvGRankingList DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonGvGRankingList result = new SimJsonGvGRankingList();

            while (true) {
                SysJsonToken token = __reader.GetToken();

                if (token.type == SysJsonToken.Type.ObjectBegin) {
                    continue;
                } else if (token.type == SysJsonToken.Type.ObjectEnd) {
                    break;
                } else if (token.type == SysJsonToken.Type.Unknown) {
                    break;
                }

                switch(token.GetString())
                {
                case "res":
                    // The number arrives as a long and is narrowed to int.
                    result.res = ((int)__reader.GetToken().GetLong());
                    break;
                case "msg":
                    result.msg = __reader.GetToken().GetString();
                    break;
                case "stat":
                    result.stat = ((int)__reader.GetToken().GetLong());
                    break;
                case "player":
                    // Skips the opening bracket and stops at the closing one or an Unknown token.
                    // Any other token is taken as the start of one element. That token is already
                    // consumed here, so the nested player reader continues from the element's
                    // contents.
                    List<SimJsonPlayerData> __valueplayer = new List<SimJsonPlayerData>();

                    while (true) {
                        SysJsonToken __token = __reader.GetToken();

                        if (__token.type == SysJsonToken.Type.ArrayBegin) {
                            continue;
                        } else if (__token.type == SysJsonToken.Type.ArrayEnd) {
                            break;
                        } else if (__token.type == SysJsonToken.Type.Unknown) {
                            break;
                        }

                        __valueplayer.Add(SimJsonPlayerDataSerializer.DeserializeJsonReader(__reader));
                    }

                    
                    // Replaces the whole player array; an empty JSON array gives a zero-length
                    // array, not null.
                    result.player = __valueplayer.ToArray();
                    break;
                default:
                    // Keys this type does not know are passed, with the type name and the reader,
                    // to SysJsonUtil.CheckOptionParams. The loop then resumes with whatever token
                    // the reader yields next.
                    SysJsonUtil.CheckOptionParams("SimJsonGvGRankingList", token.GetString(), __reader);
                    break;
                }
            }

            return result;
        }

        
        public static SysJsonData SerializeJsonData(SimJsonGvGRankingList __data)
        {
            SysJsonData result = SysJsonData.CreateDictionary();

            result["res"] = (SysJsonData) __data.res;
            result["msg"] = (SysJsonData) __data.msg;
            result["stat"] = (SysJsonData) __data.stat;
            // Each player is turned into text by SimJsonPlayerDataSerializer.Serialize and cast to
            // SysJsonData before being appended. For an empty array the body never runs and
            // nothing is added under "player".
            foreach(var playerData in __data.player)
            {
                result["player"].Add((SysJsonData)SimJsonPlayerDataSerializer.Serialize(playerData));
            }

            return result;
        }

        
    }

    /// <summary>
    /// ダミーサーバーのリクエストインスタンス
    /// </summary>
    public class SimSeqDummyServerGvGRankingList : SimSeqHttpDummyServerBase
    {
        private SimSeqHttpRequestGvGRankingList request_;

        public SimSeqDummyServerGvGRankingList(SimSeqHttpRequestGvGRankingList request)
        {
            request_ = request;
        }

        /// <summary>
        /// Every dummy request gets a newly constructed SimJsonGvGRankingList, so the caller sees
        /// that type's default field values.
        /// </summary>
        protected override void cmdEntry()
        {
            // リクエストの内容を元にレスポンスを組み立てる
            SimJsonGvGRankingList response = new SimJsonGvGRankingList();

			Done(response);
		}
    }
    
    /// <summary>
    /// ギルド対戦ランキング リクエスト
    /// </summary>
    //ギルド対戦ランキング
    public class SimSeqHttpRequestGvGRankingList : SimSeqHttpRequestBase
    {
        /// <summary>
        /// Paired with __side__set, so setupField_ can tell a side deliberately set to 0 from one
        /// never assigned.
        /// </summary>
        private int __side;
        private bool __side__set;
        private SimJsonGvGRankingList            __jsonResult;
        private SysCommandRequest request_;
        
        //----アクセサ群ここから----
        public int side {
            get { return __side; }
            set {
                __side = value;
                __side__set = true;
            }
        }
        
        public SimJsonGvGRankingList jsonResult {
            get { return __jsonResult; }
        }
        
        //----アクセサ群ここまで----
        protected override string url
        {
            get { return "/socialsv/game/gvg/GvGRankingList.do"; }
        }

        protected override void setupField_(SysHttpRequest httpRequest)
        {
            // Only a side assigned through the property is sent; an untouched request adds no side
            // field at all.
            if (__side__set)
            {
                httpRequest.AddField("side", __side.ToString());
            }
        }

        protected override object Deserialize(string __jsonText)
        {
            // Keeps the parsed object so jsonResult and the Get* overrides below report it.
            __jsonResult = SimJsonGvGRankingListSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
            return __jsonResult;
        }
        
		protected override void cmdDummyServer() {
			// Phase 0 starts the dummy server for this request and waits on it, then advances
			// phase so a later call takes case 1.
			switch (phase) {
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerGvGRankingList(this)));
				++phase;
				break;

			case 1:
				// The as cast yields null when lastRequest.result is not a SimJsonGvGRankingList;
				// the Get* overrides then fall back to -1 and an empty message.
				__jsonResult = lastRequest.result as SimJsonGvGRankingList;
				Done(__jsonResult);
				break;
			}
		}

        protected override int GetResCode()
        {
            // -1 means no result is stored yet, either because neither Deserialize nor the dummy
            // path has run, or because the dummy cast gave null.
            if (__jsonResult != null)
            {
                return __jsonResult.res;
            }

            return -1;
        }

        protected override string GetErrorMessage()
        {
            if (__jsonResult != null)
            {
                return __jsonResult.msg;
            }

            return string.Empty;
        }

        protected override int GetResStatus()
        {
            if (__jsonResult != null)
            {
                return __jsonResult.stat;
            }

            return -1;
        }
    }
}
