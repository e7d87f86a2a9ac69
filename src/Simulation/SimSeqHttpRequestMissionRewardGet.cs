/*
 * Sends the mission reward request with an optional missionUniqueId form field and parses the JSON
 * reply into a SimJsonMissionRewardGet. That result's res, msg and stat fields feed the status
 * getters. When run against the dummy server, phase 0 starts SimSeqDummyServerMissionRewardGet and
 * phase 1 takes its result from lastRequest.
 */
using UnityEngine;

namespace Simulation
{
	public class SimSeqDummyServerMissionRewardGet : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestMissionRewardGet request_;
		public SimSeqDummyServerMissionRewardGet(SimSeqHttpRequestMissionRewardGet request)
		{
			request_ = request;
		}

		protected override void cmdEntry()
		{
			// Replies with a default-constructed result; no field is set here.
			SimJsonMissionRewardGet jsonResult = new SimJsonMissionRewardGet();
			Done(jsonResult);
		}
	}
	public class SimSeqHttpRequestMissionRewardGet : SimSeqHttpRequestBase
	{
		public long missionUniqueId
		{
			get
			{
				return __missionUniqueId;
			}
			set
			{
				__missionUniqueId = value;
				// The flag lets setupField_ tell an assigned value from the default. Assigning 0
				// still posts the field, while never assigning it leaves the field out.
				__missionUniqueId__set = true;
			}
		}
		private long __missionUniqueId;
		private bool __missionUniqueId__set;
		public SimJsonMissionRewardGet jsonResult
		{
			get
			{
				return __jsonResult;
			}
		}
		private SimJsonMissionRewardGet __jsonResult;
		private DRAROTEC.SysCommandRequest request_;

		protected override string url
		{
			get
			{
				return "/socialsv/game/mission/MissionRewardGet.do";
			}
		}

		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			if (__missionUniqueId__set)
			{
				httpRequest.AddField("missionUniqueId", __missionUniqueId.ToString());
			}
		}

		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonMissionRewardGetSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch (phase)
			{
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerMissionRewardGet(this)));
				phase++;
				break;

			case 1:
				__jsonResult = lastRequest.result as SimJsonMissionRewardGet;
				Done(__jsonResult);
				break;
			}
		}

		protected override int GetResCode()
		{
			// -1 stands for no parsed reply. GetResStatus returns -1 in the same case, and
			// GetErrorMessage returns an empty string.
			if (__jsonResult == null)
			{
				return -1;
			}
			return __jsonResult.res;
		}

		protected override string GetErrorMessage()
		{
			if (__jsonResult == null)
			{
				return string.Empty;
			}
			return __jsonResult.msg;
		}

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
