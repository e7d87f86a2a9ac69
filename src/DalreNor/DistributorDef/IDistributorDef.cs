/*
 * Shared definitions for the distributor: a status code, two fixed eight-byte packet headers, and
 * the callback signatures that IDistributor exposes for command, event, data, system-data and ping
 * replies.
 */
using System;
using System.Runtime.InteropServices;
using Dorbetor.SphingoDef;

namespace DalreNor.DistributorDef
{
	public enum DistributorStatus
	{
		Error = -1,
		Busy = 0,
		Ok = 1,
		/// <summary>
		/// Processing and Terminate alias Busy (0) and Ok (1), so a switch cannot list both names
		/// of a pair.
		/// </summary>
		Processing = Busy,
		Terminate = Ok
	}

	/// <summary>
	/// Sequential, 4-byte packed and fixed at 8 bytes, exactly two 4-byte fields.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4, Size = 8)]
	public struct PacketHeader
	{
		public int id;

		public int dataSize;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4, Size = 8)]
	public struct SystemPacketHeader
	{
		public uint cmdId;

		public uint version;
	}

	public delegate bool CmdResponseDelegate(ushort ticket, SPE_SPCL_CMD cmdNo, ref SPS_RECV_RES_UNION response, ref IntPtr dataPtr);

	public delegate bool EvtResponseDelegate(SPE_SPCL_CMD cmdNo, ref SPS_RECV_EVT_DATA response);

	/// <summary>
	/// Both data delegates pass the header and data pointer by ref.
	/// </summary>
	public delegate bool DataResponseDelegate(ref PacketHeader header, ref IntPtr dataPtr);

	public delegate bool SystemDataResponseDelegate(ref SystemPacketHeader header, ref IntPtr dataPtr);

	public delegate void PingResponseDelegate(SPE_PING_SVSTAT status, uint rtt);
}
