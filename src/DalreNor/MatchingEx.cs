using System;
using Dorbetor;

namespace DalreNor
{
	using Sphingo = Dorbetor.Sphingo;
	using SphingoDef = Dorbetor.SphingoDef;
/// <summary>
/// Polled state machine: Initialize once, then call Execute each frame until it returns 1 (success)
/// or -1 (error).
/// </summary>
public class MatchingEx : IDisposable, IConnector
{
	/// <summary>
	/// Order of a normal run: AsyncWait, Start, StartNegotiation, Leave, LeaveNegotiation, Success.
	/// Error can be reached from any step and is never left.
	/// </summary>
	public enum Phase { AsyncWait = 0, Start, StartNegotiation, Leave, LeaveNegotiation, Success, Error }

	public Phase NowPhase { get { return phase; } }
	/// <summary>
	/// Only meaningful after a login response has been received; before that it reads the default
	/// response struct.
	/// </summary>
	public uint UserSPID  { get { return response.userSPID; } }

	// constructor
	public MatchingEx()
	{

	}


	/// <summary>
	/// Returns true at once if already initialized. On failure the phase is Error and buffers
	/// allocated so far stay held until Dispose.
	/// </summary>
	public bool Initialize()
	{
		if (initialized) return true;

		// try to allocate work for receiving data
		recvPtr = Utils.Malloc(Context.matchRecvSize);

		// try to allocate work for API
		int asize = Dorbetor.Sphingo.SPCSM_CALC_AWORK_SIZE(Context.matchLargeBufNum, Context.matchHeapSize, 0);
		// The work size comes from the same buffer count and heap size passed to spcsSetWorkInfoEx
		// below, so the two calls must be given matching values.
		workPtr = Utils.Malloc(asize);
		
		// setup spcs tempskt info
		SphingoDef.SPE_RETCODE ret = Sphingo.spcsSetWorkInfoEx(workPtr, asize, Context.matchLargeBufNum, Context.matchHeapSize, ref param);
		if (ret != SphingoDef.SPE_RETCODE.SPE_SUCCESS)
		{
			Utils.Log("Error : spcsSetWorkInfoEx() " + Sphingo.spcsGetLastErr());
			phase = Phase.Error;
			return false;
		}

		// setup crypto info
		if (Context.useCrypt)
		{
			cryptPtr	= Utils.Malloc(NativeConstants.SPD_CRYPT_WORKSIZE);
			ret			= Sphingo.spcsSetRsaPublicKey(cryptPtr, NativeConstants.SPD_CRYPT_WORKSIZE, Context.rsa512PubKey);
			if (ret != SphingoDef.SPE_RETCODE.SPE_SUCCESS)
			{
				Utils.Log("Error : spcsSetRsaPublicKey() " + Sphingo.spcsGetLastErr());
				phase = Phase.Error;
				return false;
			}
		}

		// set timeout
		ret = Sphingo.spcsMcSetTimeout(Context.matchTimeOut);
		if (ret != SphingoDef.SPE_RETCODE.SPE_SUCCESS)
		{
			Utils.Log("Error : spcsMcSetTimeout() " + Sphingo.spcsGetLastErr());
			phase = Phase.Error;
			return false;
		}

		phase = Phase.AsyncWait;
		// start ipv6 managed on the background
		IPv6Context.ResolveServerAddr(
			Context.matchAddr,
			(s) => {
				if (s == null) { phase = Phase.Error; return; }
				// Runs when the server address is resolved; the local address is resolved from it
				// next, and only then is param complete.
				IPv6Context.GetServerAddr(ref matchAddr, s, Context.matchPort);

				IPv6Context.ResolveLocalAddr(s, Context.matchPort, l => {
					IPv6Context.GetLocalAddr(ref IPv6Context.localAddr, l);

					param.protocol   = Context.useTransport;
					param.LocalAddr  = IPv6Context.localAddr;
					param.RemoteAddr = matchAddr;

					// Login is attempted only from this callback, so Execute idles in AsyncWait
					// until both resolutions finish.
					phase = Phase.Start;
				});
		});
	
		initialized = true;
		return true;
	}

	/// <summary>
	/// Returns 1 on Success, -1 on Error or when not initialized, and 0 while still in progress.
	/// Advances at most one step per call.
	/// </summary>
	public int Execute()
	{
		if (!initialized) return -1;

		// Events are polled before the phase switch; an abort event turns this call's switch into
		// the Error case.
		switch (PollingEvent())
		{
		case Phase.AsyncWait:
			break;

		case Phase.Start:
		{
			// Fills handle, which the polling methods check against zero before doing anything.
			SphingoDef.SPE_RETCODE ret = Sphingo.spcsMcLoginEx(ref param, ref handle);
			if (ret != SphingoDef.SPE_RETCODE.SPE_SUCCESS)
			{
				Utils.Log("Error : spcsMcLoginEx() " + Sphingo.spcsGetLastErr());
				phase = Phase.Error;
				return -1;
			}

			phase = Phase.StartNegotiation;
			break;
		}

		case Phase.StartNegotiation:
			// May return the current phase unchanged while the response is pending.
			phase = PollingLoginResponse();
			break;

		case Phase.Leave:
		{
			SphingoDef.SPE_RETCODE ret = Sphingo.spcsMcLeave(handle);
			if (ret != SphingoDef.SPE_RETCODE.SPE_SUCCESS)
			{
				Utils.Log("Error : spcsMcLeave() " + Sphingo.spcsGetLastErr());
				phase = Phase.Error;
				return -1;
			}

			phase = Phase.LeaveNegotiation;
			break;
		}

		case Phase.LeaveNegotiation:
			phase = PollingLeaveResponse();
			break;
		
		case Phase.Success:
			break;

		case Phase.Error:
			phase = Phase.Error;
			break;
		}

		// Checking Error first means a failure is never reported as success.
		return phase == Phase.Error ? -1 : phase == Phase.Success ? 1 : 0;
	}
	/// <summary>
	/// The work pointers are zeroed after freeing, so calling Dispose twice does not free them
	/// twice.
	/// </summary>
	public void Dispose()
	{
		// release matching handle
		Sphingo.spcsMcFreeLoginRsp(handle);

		// release work bufs
		if (workPtr != IntPtr.Zero) { Utils.Free(workPtr); workPtr = IntPtr.Zero; }
		if (recvPtr != IntPtr.Zero) { Utils.Free(recvPtr); recvPtr = IntPtr.Zero; }
		if (cryptPtr != IntPtr.Zero) { Utils.Free(cryptPtr); cryptPtr = IntPtr.Zero; }

		// invalidate initialized
		initialized = false;
	}

	// internal methods

	private Phase PollingLoginResponse()
	{
		// if Login API is not called, do nothing.
		if (handle == IntPtr.Zero) return phase;

		// check the result of receiving the response
		SphingoDef.SPE_RETCODE ret = Sphingo.spcsMcGetLoginRsp(handle, ref response);
		// SPE_DATA_NOT_RECEIVED is a hard error here, while SPE_AGAIN below means keep polling.
		if (ret == SphingoDef.SPE_RETCODE.SPE_DATA_NOT_RECEIVED)
		{
			Utils.Log("Error : spcsMcGetLoginRsp() " + Sphingo.spcsGetLastErr());
			return Phase.Error;
		}

		// check if it is still waiting for the response
		if (ret == SphingoDef.SPE_RETCODE.SPE_AGAIN)
			return phase;

		// check the error code in the response
		if (response.result != 0)
		{
			Utils.Log("Login Failure !");
			// The login response is freed on this path and after the distributor loop, but not
			// when spcsMcGetDistInfoEx fails.
			Sphingo.spcsMcFreeLoginRsp(handle);
			return Phase.Error;
		}

		// get distributors information
		IPv6Context.numDistInfo = Math.Min(IPv6Context.distInfos.Length, (int)response.numDistributor);
		for (int i = 0; i < IPv6Context.numDistInfo; i++)
		{
			ret = Sphingo.spcsMcGetDistInfoEx(handle, i, ref IPv6Context.distInfos[i]);
			if (ret != SphingoDef.SPE_RETCODE.SPE_SUCCESS)
			{
				Utils.Log("Error : spcsMcGetDistInfoEx() " + Sphingo.spcsGetLastErr());
				return Phase.Error;
			}
		}

		Sphingo.spcsMcFreeLoginRsp(handle);
		// The sample leaves as soon as the distributor list is collected.
		return Phase.Leave;
	}

	private Phase PollingLeaveResponse()
	{
		// if Login API is not called, do nothing.
		if (handle == IntPtr.Zero) return phase;

		// check the result of receiving the response
		SphingoDef.SPS_RECV_LEAVE_RES res; res = new SphingoDef.SPS_RECV_LEAVE_RES();
		SphingoDef.SPE_RETCODE ret = Sphingo.spcsMcGetLeaveRsp(handle, ref res);
		if (ret == SphingoDef.SPE_RETCODE.SPE_DATA_NOT_RECEIVED)
		{
			Utils.Log("Error : spcsMcGetLeaveRsp() " + Sphingo.spcsGetLastErr());
			return Phase.Error;
		}

		// check if it is still waiting for the response
		if (ret == SphingoDef.SPE_RETCODE.SPE_AGAIN)
			return phase;

		// check the error code in the response
		if (res.result != 0)
		{
			Utils.Log("Leave Failure !");
			return Phase.Error;
		}

		return Phase.Success;
	}

	private Phase PollingEvent()
	{
		// If Login API is not called, do nothing.
		if (handle == IntPtr.Zero) return phase;

		// check for arrival of event
		SphingoDef.SPS_RECV_INFO info; info = new SphingoDef.SPS_RECV_INFO();
		SphingoDef.SPE_RETCODE ret = Sphingo.spcsMcGetEvtInfo(handle, ref info);
		if (ret == SphingoDef.SPE_RETCODE.SPE_DATA_NOT_RECEIVED)
		{
			Utils.Log("Error : spcsMcGetEvtInfo() " + Sphingo.spcsGetLastErr());
			return Phase.Error;
		}

		// check if it is still waiting for the event
		if (ret == SphingoDef.SPE_RETCODE.SPE_AGAIN)
			return phase;

		// receiving event
		int datasize = Sphingo.spcsMcRecvEvent(handle, info.datasize, recvPtr);
		// A negative size is an error; any other size is discarded once logged.
		if (datasize < 0)
		{
			Utils.Log("Error : spcsMcGetRecvEvent() " + Sphingo.spcsGetLastErr());
			return Phase.Error;
		}

		// check event
		switch (info.cmdNo)
		{
		case SphingoDef.SPE_SPCL_CMD.SPE_EVT_ABORT:
			// invalidate handle
			handle = IntPtr.Zero;
			return Phase.Error;
		}
		

		// output result
		Utils.Log(String.Format("[Event] {0}", info.cmdNo));

		// success
		return phase;
	}

	// internal variable

	private IntPtr			workPtr;
	private IntPtr			recvPtr;
	private IntPtr			cryptPtr;

	private IntPtr			handle		= IntPtr.Zero;
	private SphingoDef.SPS_ADDR_INFO_EX	matchAddr;

	private SphingoDef.SPS_RECV_LOGIN_RES response;
	private SphingoDef.SPS_INIT_CONNECTION_EX	param;
	private bool		initialized;
	/// <summary>
	/// Starts as Error, so an uninitialized instance never reports progress.
	/// </summary>
	private Phase		phase = Phase.Error;
}
}
