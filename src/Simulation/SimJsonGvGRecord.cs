/*
 * Holds the guild battle record response and converts it to and from JSON. The response carries
 * res, stat, msg, the integers num, win and show, and an array of SimJsonGvGRecordData entries.
 * SimSeqHttpRequestGvGRecord posts to its URL with no form fields. A real reply is parsed by the
 * serializer and stored; dummy mode waits on SimSeqDummyServerGvGRecord and copies lastRequest's
 * result. The stored result is the only source of the result code, message and status, which fall
 * back to -1, an empty string and -1 until it is set.
 */
using DRAROTEC;
using System.Collections.Generic;
using System;

namespace Simulation
{
    //ギルド対戦戦績
    public class SimJsonGvGRecord
    {
        public int res;
        public int stat;
        public int num;
        public int win;
        public int show;
        public string msg = string.Empty;
        /// <summary>
        /// Starts as an empty array, so serializing a fresh or dummy instance loops over zero
        /// records instead of hitting null.
        /// </summary>
        public SimJsonGvGRecordData[] record = new SimJsonGvGRecordData[0];
    }

    //ギルド対戦戦績
    public class SimJsonGvGRecordSerializer {
                private static Dictionary<string, int> fieldIndex;

        
        public static string Serialize(SimJsonGvGRecord __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        
        /// <summary>
        /// Keys may arrive in any order. Each is matched in the switch and its value read with one
        /// further GetToken. Reading ends at the object's closing brace or at an Unknown token.
        /// </summary>
        public static SimJsonGvGRecord DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonGvGRecord result = new SimJsonGvGRecord();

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
                    result.res = ((int)__reader.GetToken().GetLong());
                    break;
                case "msg":
                    result.msg = __reader.GetToken().GetString();
                    break;
                case "stat":
                    result.stat = ((int)__reader.GetToken().GetLong());
                    break;
                case "record":
                    // Collects elements until the closing bracket. The token that opens each
                    // element is consumed here, and SimJsonGvGRecordDataSerializer reads the
                    // element's keys up to its own closing brace.
                    List<SimJsonGvGRecordData> __valuerecord = new List<SimJsonGvGRecordData>();

                    while (true) {
                        SysJsonToken __token = __reader.GetToken();

                        if (__token.type == SysJsonToken.Type.ArrayBegin) {
                            continue;
                        } else if (__token.type == SysJsonToken.Type.ArrayEnd) {
                            break;
                        } else if (__token.type == SysJsonToken.Type.Unknown) {
                            break;
                        }

                        __valuerecord.Add(SimJsonGvGRecordDataSerializer.DeserializeJsonReader(__reader));
                    }

                    
                    // An empty JSON array leaves a zero-length array rather than null.
                    result.record = __valuerecord.ToArray();
                    break;
                case "num":
                    // num, win and show are all read as long and narrowed to int.
                    result.num = ((int)__reader.GetToken().GetLong());
                    break;
                case "win":
                    result.win = ((int)__reader.GetToken().GetLong());
                    break;
                case "show":
                    result.show = ((int)__reader.GetToken().GetLong());
                    break;
                default:
                    // Unrecognised keys go to SysJsonUtil.CheckOptionParams with this type's name,
                    // and parsing carries on with the next token.
                    SysJsonUtil.CheckOptionParams("SimJsonGvGRecord", token.GetString(), __reader);
                    break;
                }
            }

            return result;
        }

        
        /// <summary>
        /// Writes keys in a fixed order that differs from the declaration: res, msg, stat, record,
        /// then num, win and show.
        /// </summary>
        public static SysJsonData SerializeJsonData(SimJsonGvGRecord __data)
        {
            SysJsonData result = SysJsonData.CreateDictionary();

            result["res"] = (SysJsonData) __data.res;
            result["msg"] = (SysJsonData) __data.msg;
            result["stat"] = (SysJsonData) __data.stat;
            // Each record entry is serialized to text by its own serializer and cast to
            // SysJsonData. An empty array writes nothing under "record".
            foreach(var recordData in __data.record)
            {
                result["record"].Add((SysJsonData)SimJsonGvGRecordDataSerializer.Serialize(recordData));
            }

            result["num"] = (SysJsonData) __data.num;
            result["win"] = (SysJsonData) __data.win;
            result["show"] = (SysJsonData) __data.show;
            return result;
        }

        
    }

    /// <summary>
    /// ダミーサーバーのリクエストインスタンス
    /// </summary>
    public class SimSeqDummyServerGvGRecord : SimSeqHttpDummyServerBase
    {
        private SimSeqHttpRequestGvGRecord request_;

        public SimSeqDummyServerGvGRecord(SimSeqHttpRequestGvGRecord request)
        {
            request_ = request;
        }

        /// <summary>
        /// The dummy reply is a default SimJsonGvGRecord, so res, stat, num, win and show are 0,
        /// msg is empty and record is empty.
        /// </summary>
        protected override void cmdEntry()
        {
            // リクエストの内容を元にレスポンスを組み立てる
            SimJsonGvGRecord response = new SimJsonGvGRecord();

			Done(response);
		}
    }
    
    /// <summary>
    /// ギルド対戦戦績 リクエスト
    /// </summary>
    //ギルド対戦戦績
    public class SimSeqHttpRequestGvGRecord : SimSeqHttpRequestBase
    {
        private SimJsonGvGRecord            __jsonResult;
        private SysCommandRequest request_;
        
        //----アクセサ群ここから----
        public SimJsonGvGRecord jsonResult {
            get { return __jsonResult; }
        }
        
        //----アクセサ群ここまで----
        protected override string url
        {
            get { return "/socialsv/game/gvg/GvGRecord.do"; }
        }

        /// <summary>
        /// The record request carries no parameters, so no form fields are added.
        /// </summary>
        protected override void setupField_(SysHttpRequest httpRequest)
        {
        }

        protected override object Deserialize(string __jsonText)
        {
            // Stores the parsed response, which jsonResult and the Get* overrides read.
            __jsonResult = SimJsonGvGRecordSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
            return __jsonResult;
        }
        
		protected override void cmdDummyServer() {
			// Case 0 launches the dummy server and waits on it. Case 1, reached on a later call,
			// takes the dummy's result and finishes with it.
			switch (phase) {
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerGvGRecord(this)));
				++phase;
				break;

			case 1:
				// Null if lastRequest.result is not a SimJsonGvGRecord, leaving the Get* overrides
				// at their fallbacks.
				__jsonResult = lastRequest.result as SimJsonGvGRecord;
				Done(__jsonResult);
				break;
			}
		}

        protected override int GetResCode()
        {
            // Falls back to -1 while no response is stored.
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
