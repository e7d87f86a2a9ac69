/*
 * Holds the detailed result of one guild battle and converts it to and from JSON. The detail sits
 * in a single nested SimJsonGvGRecordLogData object rather than an array.
 * SimSeqHttpRequestGvGRecordLog sends an optional id to its URL and stores the parsed reply. In
 * dummy mode it instead waits on SimSeqDummyServerGvGRecordLog and copies lastRequest's result.
 * Result code, message and status are read from the stored response, with -1, empty and -1 as
 * fallbacks.
 */
using DRAROTEC;
using System.Collections.Generic;
using System;

namespace Simulation
{
    //ギルド対戦戦績詳細
    public class SimJsonGvGRecordLog
    {
        public int res;
        public int stat;
        public string msg = string.Empty;
        /// <summary>
        /// Starts as an empty detail object, so SerializeJsonData can always read a record even
        /// when the key never arrived.
        /// </summary>
        public SimJsonGvGRecordLogData record = new SimJsonGvGRecordLogData();
    }

    //ギルド対戦戦績詳細
    public class SimJsonGvGRecordLogSerializer {
                private static Dictionary<string, int> fieldIndex;

        
        public static string Serialize(SimJsonGvGRecordLog __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        
        public static SimJsonGvGRecordLog DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonGvGRecordLog result = new SimJsonGvGRecordLog();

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
                    // The reader is handed straight to the nested deserializer. It skips the
                    // nested opening brace and reads up to and including the closing one, so this
                    // loop resumes at the next key of the outer object.
                    result.record = SimJsonGvGRecordLogDataSerializer.DeserializeJsonReader(__reader);
                    break;
                default:
                    // Unknown keys go to SysJsonUtil.CheckOptionParams, tagged with this type's
                    // name.
                    SysJsonUtil.CheckOptionParams("SimJsonGvGRecordLog", token.GetString(), __reader);
                    break;
                }
            }

            return result;
        }

        
        public static SysJsonData SerializeJsonData(SimJsonGvGRecordLog __data)
        {
            SysJsonData result = SysJsonData.CreateDictionary();

            result["res"] = (SysJsonData) __data.res;
            result["msg"] = (SysJsonData) __data.msg;
            result["stat"] = (SysJsonData) __data.stat;
            // Writes the nested record as a nested dictionary.
            result["record"] = SimJsonGvGRecordLogDataSerializer.SerializeJsonData(__data.record);
            return result;
        }

        
    }

    /// <summary>
    /// ダミーサーバーのリクエストインスタンス
    /// </summary>
    public class SimSeqDummyServerGvGRecordLog : SimSeqHttpDummyServerBase
    {
        private SimSeqHttpRequestGvGRecordLog request_;

        public SimSeqDummyServerGvGRecordLog(SimSeqHttpRequestGvGRecordLog request)
        {
            request_ = request;
        }

        protected override void cmdEntry()
        {
            // リクエストの内容を元にレスポンスを組み立てる
            SimJsonGvGRecordLog response = new SimJsonGvGRecordLog();

			Done(response);
		}
    }
    
    /// <summary>
    /// ギルド対戦戦績詳細 リクエスト
    /// </summary>
    //ギルド対戦戦績詳細
    public class SimSeqHttpRequestGvGRecordLog : SimSeqHttpRequestBase
    {
        /// <summary>
        /// __id__set records whether id was ever assigned, so that an id of 0 can still be sent.
        /// </summary>
        private int __id;
        private bool __id__set;
        private SimJsonGvGRecordLog            __jsonResult;
        private SysCommandRequest request_;
        
        //----アクセサ群ここから----
        public int id {
            get { return __id; }
            set {
                __id = value;
                __id__set = true;
            }
        }
        
        public SimJsonGvGRecordLog jsonResult {
            get { return __jsonResult; }
        }
        
        //----アクセサ群ここまで----
        protected override string url
        {
            get { return "/socialsv/game/gvg/GvGRecordLog.do"; }
        }

        protected override void setupField_(SysHttpRequest httpRequest)
        {
            // An id is added to the form only after the property setter has run; otherwise the
            // request goes out without one.
            if (__id__set)
            {
                httpRequest.AddField("id", __id.ToString());
            }
        }

        protected override object Deserialize(string __jsonText)
        {
            // Stores the result for jsonResult and the Get* overrides.
            __jsonResult = SimJsonGvGRecordLogSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
            return __jsonResult;
        }
        
		protected override void cmdDummyServer() {
			// Two-step flow: phase 0 starts and awaits the dummy server; phase 1 takes its result
			// and completes.
			switch (phase) {
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerGvGRecordLog(this)));
				++phase;
				break;

			case 1:
				// Becomes null when the dummy result is not a SimJsonGvGRecordLog.
				__jsonResult = lastRequest.result as SimJsonGvGRecordLog;
				Done(__jsonResult);
				break;
			}
		}

        protected override int GetResCode()
        {
            // Without a stored response, -1 is reported.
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
