/*
 * Declares the contract for a distributor session. Initialize takes a connector and a match SPID,
 * Execute reports a DistributorStatus, and replies arrive through the five delegate properties.
 * Request methods such as joining lobbies and rooms return a ushort, the same type as the ticket
 * that CmdResponseDelegate receives.
 */
using System;
using Dorbetor.SphingoDef;
using DalreNor.DistributorDef;

namespace DalreNor
{
	public interface IDistributor : IDisposable
	{
		uint DistSPID { get; }

		uint LobbySPID { get; }

		uint RoomSPID { get; }

		uint UserSPID { get; }

		/// <summary>
		/// GsSPID is the only SPID property here that also has a setter.
		/// </summary>
		uint GsSPID { get; set; }

		uint LastSender { get; }

		int LastResCode { get; }

		CmdResponseDelegate onCmdResponse { get; set; }

		EvtResponseDelegate onEvtResponse { get; set; }

		DataResponseDelegate onDataResponse { get; set; }

		SystemDataResponseDelegate onSystemDataResponse { get; set; }

		PingResponseDelegate onPingResponse { get; set; }

		bool Initialize(IConnector connector, uint matchSPID);

		/// <summary>
		/// Processing equals Busy and Terminate equals Ok, so callers compare against either name
		/// of a pair.
		/// </summary>
		DistributorStatus Execute();

		ushort JoinDistributor();

		ushort LeaveDistributor();

		ushort CreateLobby();

		ushort JoinLobby(uint lobbySPID);

		ushort LeaveLobby();

		ushort CreateRoom(uint roomAttr, byte gsType);

		ushort JoinRoom(uint roomSPID, string password);

		ushort LeaveRoom();

		ushort CreateJoinRoom(ref SPS_QUERYPARAM qparam, ref SPS_CREATEPARAM cparam);

		ushort Query(int objType, uint depSPID, int maxNum, uint maskAttr, uint compAttr);

		ushort QueryGameServer(uint roomSPID);

		ushort SetAttribute(uint destSPID, uint attr);

		ushort GetAttribute(uint destSPID);

		ushort SetProperty32(uint destSPID, ref SPS_PROP_DATA32[] items, int count);

		ushort SetProperty64(uint destSPID, ref SPS_PROP_DATA64[] items, int count);

		ushort GetProperty(uint destSPID, ref byte items, int count);

		ushort GatherProperty(int propType, ref uint[] spidList);

		/// <summary>
		/// The four send methods return bool instead of a ushort. SendBuff takes a byte array with
		/// an explicit size, and SendData takes an object with a size.
		/// </summary>
		bool SendBuff(uint destSPID, int chno, int id, byte[] buff, int buffSize, SPE_MULTICAST_MODE mmode);

		bool SendData(uint destSPID, int chno, int id, object data, int dataSize, SPE_MULTICAST_MODE mmode);

		bool SendDataToUser(uint destSPID, uint targetSPID, int chno, int id, object data, int dataSize);

		bool SendSystemData(uint destSPID, uint cmdId, object data, int dataSize, SPE_MULTICAST_MODE mmode);

		/// <summary>
		/// Ping replies use PingResponseDelegate, carrying a server status and a uint rtt.
		/// </summary>
		bool StartPing();
	}
}
