/*
 * Builds a request to a fixed server path and turns its JSON reply into a SimJsonUserSuspectLog.
 * Overrides supply the path and an optional debug field, parse the reply, and read its code,
 * status and message, while a two-phase dummy-server path gets the result from a simulated
 * sequence.
 */
using System;
using UnityEngine;

namespace Simulation
{
public class SimSeqHttpRequestUserSuspectLog : SimSeqHttpRequestBase
{
	private string __debug;
	private bool __debug__set;
	private SimJsonUserSuspectLog __jsonResult;
	private DRAROTEC.SysCommandRequest request_;

	public SimSeqHttpRequestUserSuspectLog()
		: base()
	{
	}

	public string debug {
		get {
			return this.__debug;
		} set {
			this.__debug = value;
			// The flag records that the setter ran, so setupField_ adds the debug field only after
			// a value was assigned.
			this.__debug__set = true;
		}
	}

	public SimJsonUserSuspectLog jsonResult {
		get {
			return this.__jsonResult;
		}
	}

	protected override string url {
		get {
			return "/socialsv/game/UserSuspectLog.do";
		}
	}

	protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
	{
		if (this.__debug__set) {
			httpRequest.AddField("debug", this.__debug.ToString());
		}
	}

	protected override System.Object Deserialize(string __jsonText)
	{
		this.__jsonResult = SimJsonUserSuspectLogSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
		return this.__jsonResult;
	}

	protected override void cmdDummyServer()
	{
		switch (phase) {
		case 0:
		{
			// Phase 0 starts the simulated exchange and advances, so the next call reads its
			// result in phase 1.
			this.WaitSequence(setupDummyServer_(new SimSeqDummyServerUserSuspectLog(this)));
            ++phase;
		}
		break;
		// レスポンス解析
		case 1:
		{
			// The as cast leaves the result null if the reply is another type.
			this.__jsonResult = this.lastRequest.result as SimJsonUserSuspectLog;
			this.Done (this.__jsonResult);
		}
		break;
		}
	}

	protected override int GetResCode()
	{
		// Until a result is stored, or after a failed cast, code and status read as -1 and the
		// message as empty.
		if(this.__jsonResult == null)
		{
			return -1;
		}
		return this.__jsonResult.res;
	}

	protected override string GetErrorMessage()
	{
		if(this.__jsonResult == null)
		{
			return string.Empty;
		}
		return this.__jsonResult.msg;
	}

	protected override int GetResStatus()
	{
		if(this.__jsonResult == null)
		{
			return -1;
		}
		return this.__jsonResult.stat;
	}
}
}
