/*
 * Static helpers for native memory, log and report requests, localized error text, IPv4 parsing
 * and byte-order conversion. Each method stands alone and keeps no state of its own; Log alone
 * reads and lowers the shared Context send budget.
 */
using System;
using System.Net;
using System.Diagnostics;
using System.Text;
using System.Runtime.InteropServices;
using DRAROTEC;
using Simulation;

namespace DalreNor
{
	public static class Utils
{
		/// <summary>
		/// Writes the message straight to SysDebug.Log.
		/// </summary>
		private	static	void	_Log( string mesg ) {
			SysDebug.Log( mesg );
		}
	
	/// <summary>
	/// Allocates from the COM task allocator; release the pointer only with Free.
	/// </summary>
	public static IntPtr	Malloc(int size)
	{
		return Marshal.AllocCoTaskMem(size) ;
	}
	
	public static void Free(IntPtr memPtr)
	{
		Marshal.FreeCoTaskMem(memPtr);
	}
	
	/// <summary>
	/// Builds a debug-log request object and places the text in its debug field.
	/// </summary>
	public static void SendLog(string log)
	{
		SimSeqHttpRequestUserDebugLog seqHttpRequestUserDebugLog = new SimSeqHttpRequestUserDebugLog();
		seqHttpRequestUserDebugLog.debug = log;
	}
	
	public static void	SendSuspectLog( string log ) {
		SimSeqHttpRequestUserSuspectLog	seqHttpRequestUserSuspectLog = new SimSeqHttpRequestUserSuspectLog();
		seqHttpRequestUserSuspectLog.debug = log;
	}
	
	public static void	SendClientLog( int kind, string log ) {
		SimSeqHttpRequestUserClientLog	seqHttpRequestUserClientLog = new SimSeqHttpRequestUserClientLog();
		seqHttpRequestUserClientLog.kind = kind;
		seqHttpRequestUserClientLog.log = log;
	}

	/// <summary>
	/// Looks for a per-code text key and falls back to fallKey; for resCode 42 it tries
	/// "quest_matching_error_42" before fallKey.
	/// </summary>
	public static	string	GetResCodeMessage( uint resCode, string fallKey ) {
		string	key = string.Format( "quest_matching_error_{0}", resCode );
		if ( SysTextData.Exists( key ) ) {
			return	SysTextData.GetText( key );
		}
		return SysTextData.GetText( fallKey );
	}
	
	/// <summary>
	/// Formats first, then hands the text to SendLog only while sending is enabled, the budget is
	/// above zero and the text begins with "Error"; each hand-off uses up one unit of the budget.
	/// </summary>
	public static void Log(string fmt , params object[] args)
	{
		string format = string.Format(fmt, args);

		if(Context.isSendLog && Context.allowSendCount > 0 && format.StartsWith("Error"))
		{
			SendLog(format);

			Context.allowSendCount--;
		}

	}
	
	/// <summary>
	/// Calls are removed from the build unless DRAROTEC_DEBUG is defined.
	/// </summary>
	[Conditional("DRAROTEC_DEBUG")]
	public static void LogDetail(string fmt , params object[] args)
	{

	}
	
	public static uint ParseInetAddr(string cp)
	{
		IPAddress address = IPAddress.Parse(cp);

		return BitConverter.ToUInt32(address.GetAddressBytes(),0);
	}
	
	/// <summary>
	/// The bytes are read back as a signed short so the Int16 overload of HostToNetworkOrder is
	/// used; on a little-endian host 0x1234 becomes 0x3412, and on a big-endian host the value is
	/// unchanged.
	/// </summary>
	public static ushort HostToNetwork(ushort value)
	{
		var bytes = BitConverter.GetBytes(value);

		return (ushort)IPAddress.HostToNetworkOrder( BitConverter.ToInt16(bytes,0) );
	}

	public static uint HostToNetwork(uint value)
	{
		var bytes = BitConverter.GetBytes(value);
		return (uint)IPAddress.HostToNetworkOrder( BitConverter.ToInt32(bytes,0) );
	}

	public static ushort NetworkToHost(ushort value)
	{
		var bytes = BitConverter.GetBytes(value);
		return (ushort)IPAddress.NetworkToHostOrder( BitConverter.ToInt16(bytes,0) );
	}

	public static uint NetworkToHost(uint value)
	{
		var bytes = BitConverter.GetBytes(value);
		return (uint)IPAddress.NetworkToHostOrder( BitConverter.ToInt32(bytes,0) );
	}

}

}
