/*
 * Drives one client session through a native networking API: joining a distributor, then a lobby,
 * then a room, and optionally locating a game server for that room. Public methods start
 * asynchronous commands. Each stores the returned ticket in m_ticket, clears m_reachedReply, and
 * moves m_distStat and the integer phase forward. DistributorExec must then be called repeatedly,
 * typically once per frame. Each call advances the phase machine in _distributorExec, which waits
 * on m_reachedReply and m_lastCmdResult and chains follow-up commands. Outgoing game data is built
 * in the shared makePacketWork buffer owned by SphingoCommonWork, and sent and received byte
 * counts go into the statistics manager.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace SphingoForUnity
{
	public partial class SphingoDistributor
	{
		/// <summary>
		/// The numeric values here are the integer phases used by _distributorExec. Most steps also
		/// use value + 1 (for example 201 or 801) as the "waiting for the reply" step of the same
		/// stage.
		/// </summary>
		private enum DistPhase
		{
			Start = 0,
			JoinToDist = 100,
			InDistributor = 150,
			CreateLobby = 200,
			JoinToLobby = 210,
			InLobby = 250,
			CreateRoom = 300,
			JoinToRoom = 350,
			QueryUserInRoom = 800,
			InRoom = 1000,
			LeaveRoom = 2000,
			LeaveLobby = 2100,
			LeaveDist = 2200,
			QueryGameServerInit = 3000,
			QueryGameServer = 3001,
			Terminate = 5000,
			Error = 9000
		}

		private SpDistributorSetting m_distSetting;

		private SphingoCommonWork m_commonWork;

		private SphingoEventhandler m_eventHandler;

		private SphingoStatisticsManager m_statisticsMan;

		/// <summary>
		/// One callback registration entry per channel in useChannelNoList, built by
		/// _initGamePacketCbUserData with no function or user data attached yet.
		/// </summary>
		private SPS_REGIST_USR_CALLBACK[] m_gamePacketCbUserData;

		/// <summary>
		/// Sized to queryObjMax by _initQueryWork; phase 801 reads it up to the first null SPID or
		/// the array end, with m_queryAttrArray holding the attribute at the same index.
		/// </summary>
		private SPT_SPID[] m_querySpidArray;

		private SPT_ATTRIB[] m_queryAttrArray;

		/// <summary>
		/// Seconds left before the next game server query attempt; phase 3001 subtracts
		/// Time.deltaTime on each call until it drops to zero or below.
		/// </summary>
		private float m_queryRetryWaitTime;

		private int m_queryRetryCount;

		/// <summary>
		/// Phase the machine jumps to once the game server SPID is known: 1000 after creating a
		/// room, 800 after joining one.
		/// </summary>
		private int m_nextDistPhase;

		private bool m_createdLobby;

		private bool m_leaveRoom;

		private bool m_leaveLobby;

		private bool m_createdRoom;

		private int m_numOfUsersInRoom;

		/// <summary>
		/// Running packet counter; _makeSendPacket stamps the current value then increments it,
		/// while _makeSendPacketGs increments first and reports the new value.
		/// </summary>
		private uint m_packetSendSeqNo;

		/// <summary>
		/// Reused header whose fields are written in network byte order right before being copied
		/// into the packet buffer.
		/// </summary>
		private SP_PAKCET_HEADER m_header;

		/// <summary>
		/// Cleared before each command is issued so that only a reply arriving after that point can
		/// satisfy the waiting phases. isReceivedCmdResult exposes it.
		/// </summary>
		private bool m_reachedReply;

		private SPD_RESULT m_lastCmdResult;

		/// <summary>
		/// Backing store for the current phase; assign it through the distPhase property so each
		/// change is logged.
		/// </summary>
		private int m_distPhase;

		private int m_workBufSize;

		private SPT_ATTRIB m_userAttr;

		private SPT_ADDR m_distIpAddr;

		private ushort m_tcpPortNo;

		private ushort m_udpPortNo;

		/// <summary>
		/// Ticket of the most recent command only; every new command overwrites it.
		/// </summary>
		private SPT_CMD_TICKET m_ticket;

		private SPS_INIT_CONNECTION m_connectionParam;

		private SpDistStat m_distStat = SpDistStat.Logout;

		/// <summary>
		/// Unmanaged buffers released together by _releaseDistWorkMem; IntPtr.Zero marks "not
		/// allocated".
		/// </summary>
		private IntPtr m_channelCbWork = IntPtr.Zero;

		private SPT_SES m_hdl = SPT_SES.NULL;

		private IntPtr m_workBuf = IntPtr.Zero;

		private SPT_SPID m_userSpid = SPT_SPID.NULL;

		private SPT_SPID m_distSpid = SPT_SPID.NULL;

		private SPT_SPID m_lobbySpid = SPT_SPID.NULL;

		private SPT_SPID m_roomSpid = SPT_SPID.NULL;

		private SPT_SPID m_gsSpid = SPT_SPID.NULL;

		private IntPtr m_recvBuf = IntPtr.Zero;

		public SpDistStat distStatus
		{
			get
			{
				return m_distStat;
			}
			set
			{
				m_distStat = value;
			}
		}

		public uint packetSendSeqNo
		{
			get
			{
				return m_packetSendSeqNo;
			}
		}

		public SPT_SPID userSpid
		{
			get
			{
				return m_userSpid;
			}
		}

		public SPT_SPID distSpid
		{
			get
			{
				return m_distSpid;
			}
		}

		public SPT_SPID lobbySpid
		{
			get
			{
				return m_lobbySpid;
			}
		}

		public SPT_SPID roomSpid
		{
			get
			{
				return m_roomSpid;
			}
		}

		public SPT_SPID gsSpid
		{
			get
			{
				return m_gsSpid;
			}
		}

		public int sendBufSize
		{
			get
			{
				return m_workBufSize;
			}
		}

		public bool isCreatedLobby
		{
			get
			{
				return m_createdLobby;
			}
		}

		public bool isCreatedRoom
		{
			get
			{
				return m_createdRoom;
			}
		}

		public SPT_ATTRIB userAttr
		{
			get
			{
				return m_userAttr;
			}
			set
			{
				m_userAttr = value;
			}
		}

		public SPT_SES handle
		{
			get
			{
				return m_hdl;
			}
		}

		public bool leaveRoom
		{
			get
			{
				return m_leaveRoom;
			}
			set
			{
				m_leaveRoom = value;
			}
		}

		public bool leaveLobby
		{
			get
			{
				return m_leaveLobby;
			}
			set
			{
				m_leaveLobby = value;
			}
		}

		public bool isReceivedCmdResult
		{
			get
			{
				return m_reachedReply;
			}
		}

		/// <summary>
		/// True only after a reply has arrived and its result is anything other than SUCCESS;
		/// before the reply it reads false whatever m_lastCmdResult holds.
		/// </summary>
		public bool isCmdResultError
		{
			get
			{
				return m_reachedReply && SPD_RESULT.SUCCESS != m_lastCmdResult;
			}
		}

		public SPD_RESULT cmdResult
		{
			get
			{
				return m_lastCmdResult;
			}
		}

		/// <summary>
		/// Private wrapper that logs every phase change, including assignments that leave the value
		/// unchanged.
		/// </summary>
		private int distPhase
		{
			get
			{
				return m_distPhase;
			}
			set
			{
				m_distPhase = value;
				SphingoDebug.SphingoDebugLog("distPhase : " + m_distPhase.ToString());
			}
		}

		public SphingoDistributor(SpDistributorSetting distSetting, SphingoCommonWork commonWork, SphingoEventhandler eventHandler, SphingoStatisticsManager statisticsMan)
		{
			m_distSetting = distSetting;
			m_commonWork = commonWork;
			m_eventHandler = eventHandler;
			m_statisticsMan = statisticsMan;
		}

		/// <summary>
		/// Drops references to the shared objects only. Unmanaged buffers stay allocated until
		/// ReleaseDistWorkMem or phase 5000 frees them.
		/// </summary>
		public void Destroy()
		{
			m_distSetting = null;
			m_commonWork = null;
			m_eventHandler = null;
			m_statisticsMan = null;
		}

		public unsafe bool InitDistributorWithMatching(SPT_SPID userSpid, SPS_RECV_LOGIN_DIST_RES* pDistInfo)
		{
			return _initDistributor(SpConnectionServer.Matching, userSpid, pDistInfo);
		}

		public unsafe bool InitDistributorWithLogin(SPT_SPID userSpid, SPS_RECV_LOGIN_DIST_RES* pDistInfo)
		{
			return _initDistributor(SpConnectionServer.Login, userSpid, pDistInfo);
		}

		/// <summary>
		/// Does nothing without a session handle; phase 9000 relies on this when joining failed
		/// before a handle existed.
		/// </summary>
		public void Abort()
		{
			if (!m_hdl.isNull)
			{
				SphingoApi.spAbort(m_hdl);
			}
		}

		public SPT_CMD_TICKET RequestUserListInDistributor(SPD_ATTR userAttrMask, SPD_ATTR userAttrComp)
		{
			SPT_CMD_TICKET ticket = _requestUserList(m_distSpid, userAttrMask, userAttrComp);
			if (ticket.isNull)
			{
				return ticket;
			}
			SphingoDebug.Log("Query user in distributor start.");
			return ticket;
		}

		/// <summary>
		/// Allowed only while in the distributor. It resets the retry counters and asks for up to
		/// queryObjMax lobbies with no attribute filter. A null ticket counts as failure, just like
		/// a non-OK code.
		/// </summary>
		public bool RequestLobbyList()
		{
			if (m_distStat != SpDistStat.InDistributor)
			{
				SphingoDebug.Break();
				return false;
			}
			m_queryRetryCount = 0;
			m_queryRetryWaitTime = 0f;
			SPE_RETCODE retCode = SphingoApi.spQuery(m_hdl, SPD_OBJ.LOBBY, m_distSpid, m_distSetting.queryObjMax, (SPT_ATTRIB)SPD_ATTR.NULL, (SPT_ATTRIB)SPD_ATTR.NULL, out m_ticket);
			if (retCode != SPE_RETCODE.OK || m_ticket.isNull)
			{
				SphingoDebug.LogError("spQuery() \n" + _getErrorString());
				SphingoDebug.Break();
				return false;
			}
			SphingoDebug.Log("Query lobby in distributor start.");
			return true;
		}

		/// <summary>
		/// Creates a lobby that permits joining. Phase 200 makes the machine wait for the creation
		/// reply and then issue spJoinToLobby itself, so no JoinLobby call is needed afterwards.
		/// </summary>
		public bool CreateLobby()
		{
			if (m_distStat != SpDistStat.InDistributor)
			{
				SphingoDebug.Break();
				return false;
			}
			m_leaveLobby = false;
			m_createdLobby = false;
			SPT_ATTRIB attr = (SPT_ATTRIB)SPD_ATTR.DISTRIBUTOR_PERMIT_JOIN;
			// Cleared before the call so that a reply left over from an earlier command cannot
			// complete this one.
			m_reachedReply = false;
			SPE_RETCODE retCode = SphingoApi.spCreateLobby(m_hdl, attr, out m_ticket);
			if (retCode != SPE_RETCODE.OK)
			{
				SphingoDebug.LogError("spCreateLobby() \n" + _getErrorString());
				SphingoDebug.Break();
				return false;
			}
			m_distStat = SpDistStat.JoinToLobby;
			distPhase = 200;
			SphingoDebug.Log("Create lobby start.");
			return true;
		}

		/// <summary>
		/// Unlike CreateLobby, this enters phase 210 directly, so the machine waits only for the
		/// join reply before reaching InLobby at phase 250.
		/// </summary>
		public bool JoinLobby(SPT_SPID lobbySpid)
		{
			if (m_distStat != SpDistStat.InDistributor)
			{
				SphingoDebug.Break();
				return false;
			}
			m_leaveLobby = false;
			m_createdLobby = false;
			m_lobbySpid = lobbySpid;
			m_reachedReply = false;
			SPE_RETCODE retCode = SphingoApi.spJoinToLobby(m_hdl, m_lobbySpid, out m_ticket);
			if (retCode != SPE_RETCODE.OK)
			{
				SphingoDebug.LogError("spJoinToLobby() \n" + _getErrorString());
				SphingoDebug.Break();
				return false;
			}
			m_distStat = SpDistStat.JoinToLobby;
			distPhase = 210;
			SphingoDebug.Log("Join to lobby start.");
			return true;
		}

		/// <summary>
		/// Also sets m_leaveRoom, so any room phase that checks the flag unwinds through 2000
		/// before the lobby exit completes. Requires InLobby status; phase 2100 calls this too and
		/// relies on the LeaveFromLobby status it sets.
		/// </summary>
		public bool LeaveLobby()
		{
			if (m_distStat != SpDistStat.InLobby)
			{
				SphingoDebug.Break();
				return false;
			}
			m_leaveRoom = true;
			m_leaveLobby = true;
			m_reachedReply = false;
			SPE_RETCODE retCode = SphingoApi.spLeaveFromLobby(m_hdl, out m_ticket);
			if (retCode != SPE_RETCODE.OK)
			{
				SphingoDebug.LogError("spLeaveFromLobby() \n" + _getErrorString());
				SphingoDebug.Break();
				return false;
			}
			m_distStat = SpDistStat.LeaveFromLobby;
			distPhase = 2100;
			SphingoDebug.Log("Leave from lobby start.");
			return true;
		}

		/// <summary>
		/// Issues the delete without changing m_distStat or the phase, so the caller has to watch
		/// isReceivedCmdResult and cmdResult for the outcome.
		/// </summary>
		public bool DeleteLobby(SPT_SPID lobbySpid)
		{
			if (m_distStat != SpDistStat.InDistributor)
			{
				SphingoDebug.Break();
				return false;
			}
			m_reachedReply = false;
			SPE_RETCODE retCode = SphingoApi.spDeleteLobby(m_hdl, lobbySpid, out m_ticket);
			if (retCode != SPE_RETCODE.OK)
			{
				SphingoDebug.LogError("spDeleteLobby() \n" + _getErrorString());
				SphingoDebug.Break();
				return false;
			}
			SphingoDebug.Log("Delete lobby start.");
			return true;
		}

		public SPT_CMD_TICKET RequestUserListInLobby(SPD_ATTR userAttrMask, SPD_ATTR userAttrComp)
		{
			SPT_CMD_TICKET ticket = _requestUserList(m_lobbySpid, userAttrMask, userAttrComp);
			if (ticket.isNull)
			{
				return ticket;
			}
			SphingoDebug.Log("Query user in lobby start.");
			return ticket;
		}

		/// <summary>
		/// propTypes must be non-null, since its Length is read. The fixed block pins the array
		/// only while spGetProperty runs.
		/// </summary>
		public unsafe SPT_CMD_TICKET GetLobbyProperty(SPT_PROP_TYPE[] propTypes)
		{
			if (m_distStat != SpDistStat.InLobby)
			{
				SphingoDebug.Break();
				return SPT_CMD_TICKET.NULL;
			}
			fixed (SPT_PROP_TYPE* ptr = propTypes)
			{
				m_reachedReply = false;
				SPE_RETCODE retCode = SphingoApi.spGetProperty(m_hdl, m_lobbySpid, propTypes.Length, ptr, out m_ticket);
				if (retCode != SPE_RETCODE.OK)
				{
					SphingoDebug.LogError("spGetProperty() \n" + _getErrorString());
					SphingoDebug.Break();
					return SPT_CMD_TICKET.NULL;
				}
			}
			SphingoDebug.Log("Get lobby property start.");
			return m_ticket;
		}

		public unsafe SPT_CMD_TICKET SetLobbyProperty(SPS_PROP_DATA[] props)
		{
			if (m_distStat != SpDistStat.InLobby)
			{
				SphingoDebug.Break();
				return SPT_CMD_TICKET.NULL;
			}
			fixed (SPS_PROP_DATA* ptr = props)
			{
				m_reachedReply = false;
				SPE_RETCODE retCode = SphingoApi.spSetProperty(m_hdl, m_lobbySpid, props.Length, ptr, out m_ticket);
				if (retCode != SPE_RETCODE.OK)
				{
					SphingoDebug.LogError("spSetProperty() \n" + _getErrorString());
					SphingoDebug.Break();
					return SPT_CMD_TICKET.NULL;
				}
			}
			SphingoDebug.Log("Set lobby property start.");
			return m_ticket;
		}

		/// <summary>
		/// Despite its name, this overload requests the lobby's attribute through spGetAttribute
		/// rather than properties.
		/// </summary>
		public SPT_CMD_TICKET GetLobbyProperty()
		{
			if (m_distStat != SpDistStat.InLobby)
			{
				SphingoDebug.Break();
				return SPT_CMD_TICKET.NULL;
			}
			m_reachedReply = false;
			SPE_RETCODE retCode = SphingoApi.spGetAttribute(m_hdl, m_lobbySpid, out m_ticket);
			if (retCode != SPE_RETCODE.OK)
			{
				SphingoDebug.LogError("spGetAttribute() \n" + _getErrorString());
				SphingoDebug.Break();
				return SPT_CMD_TICKET.NULL;
			}
			SphingoDebug.Log("Get lobby attribute start.");
			return m_ticket;
		}

		public SPT_CMD_TICKET SetLobbyAttribute(SPT_ATTRIB attr)
		{
			if (m_distStat != SpDistStat.InLobby)
			{
				SphingoDebug.Break();
				return SPT_CMD_TICKET.NULL;
			}
			m_reachedReply = false;
			SPE_RETCODE retCode = SphingoApi.spSetAttribute(m_hdl, m_lobbySpid, attr, out m_ticket);
			if (retCode != SPE_RETCODE.OK)
			{
				SphingoDebug.LogError("spSetAttribute() \n" + _getErrorString());
				SphingoDebug.Break();
				return SPT_CMD_TICKET.NULL;
			}
			SphingoDebug.Log("Set lobby attribute start.");
			return m_ticket;
		}

		/// <summary>
		/// The 16-bit mask and comparison values are widened to uint before becoming SPT_ATTRIB
		/// filters for the room query.
		/// </summary>
		public bool RequestRoomList(ushort roomAttrMask, ushort roomAttrComp)
		{
			if (m_distStat != SpDistStat.InLobby)
			{
				SphingoDebug.Break();
				return false;
			}
			m_queryRetryCount = 0;
			m_queryRetryWaitTime = 0f;
			SPE_RETCODE retCode = SphingoApi.spQuery(m_hdl, SPD_OBJ.ROOM, m_lobbySpid, m_distSetting.queryObjMax, (SPT_ATTRIB)(uint)roomAttrMask, (SPT_ATTRIB)(uint)roomAttrComp, out m_ticket);
			if (retCode != SPE_RETCODE.OK || m_ticket.isNull)
			{
				SphingoDebug.LogError("spQuery() \n" + _getErrorString());
				SphingoDebug.Break();
				return false;
			}
			SphingoDebug.Log("Query room in lobby start.");
			return true;
		}

		/// <summary>
		/// When useGameServer is set, ROOM_USE_GAMESERVER is OR-ed into the caller's attribute.
		/// Phase 300 then waits for creation, and if a game server is used, it detours through 3000
		/// before reaching InRoom.
		/// </summary>
		public unsafe bool CreateRoom(SPT_ATTRIB attr)
		{
			if (m_distStat != SpDistStat.InLobby)
			{
				SphingoDebug.Break();
				return false;
			}
			m_leaveRoom = false;
			m_createdRoom = true;
			m_reachedReply = false;
			if (m_distSetting.useGameServer)
			{
				attr = (SPT_ATTRIB)((SPD_ATTR)attr | SPD_ATTR.ROOM_USE_GAMESERVER);
			}
			// gameServerNo is cast to byte, so only its low 8 bits are passed; no extra data is
			// attached (null pointer, length 0).
			SPE_RETCODE retCode = SphingoApi.spCreateRoom(m_hdl, attr, (byte)m_distSetting.gameServerNo, null, 0, out m_ticket);
			if (retCode != SPE_RETCODE.OK)
			{
				SphingoDebug.LogError("spCreateRoom() \n" + _getErrorString());
				SphingoDebug.Break();
				return false;
			}
			m_distStat = SpDistStat.JoinToRoom;
			distPhase = 300;
			SphingoDebug.Log("Create room start.");
			return true;
		}

		/// <summary>
		/// Has no status check, unlike the lobby methods. Phase 350 waits for the join reply,
		/// possibly queries the game server, and then queries existing room members at 800.
		/// </summary>
		public bool JoinRoom(SPT_SPID roomSpid, string roomPassword)
		{
			m_leaveRoom = false;
			m_roomSpid = roomSpid;
			m_reachedReply = false;
			SPE_RETCODE retCode = SphingoApi.spJoinToRoom(m_hdl, m_roomSpid, roomPassword, out m_ticket);
			if (retCode != SPE_RETCODE.OK)
			{
				SphingoDebug.LogError("spJoinToRoom() \n" + _getErrorString());
				SphingoDebug.Break();
				return false;
			}
			m_distStat = SpDistStat.JoinToRoom;
			distPhase = 350;
			SphingoDebug.Log("Join to room start.");
			return true;
		}

		/// <summary>
		/// Has no status check. Phase 2000 calls this when it is entered without the LeaveFromRoom
		/// status already set, and that status stops it from issuing a second leave.
		/// </summary>
		public bool LeaveRoom()
		{
			m_leaveRoom = true;
			m_reachedReply = false;
			SPE_RETCODE retCode = SphingoApi.spLeaveFromRoom(m_hdl, out m_ticket);
			if (retCode != SPE_RETCODE.OK)
			{
				SphingoDebug.LogError("spLeaveFromRoom() \n" + _getErrorString());
				SphingoDebug.Break();
				return false;
			}
			m_distStat = SpDistStat.LeaveFromRoom;
			distPhase = 2000;
			SphingoDebug.Log("Leave from room start.");
			return true;
		}

		public SPT_CMD_TICKET RequestUserListInRoom(SPD_ATTR userAttrMask, SPD_ATTR userAttrComp)
		{
			SPT_CMD_TICKET ticket = _requestUserList(m_roomSpid, userAttrMask, userAttrComp);
			if (ticket.isNull)
			{
				return ticket;
			}
			SphingoDebug.Log("Query user in room start.");
			return ticket;
		}

		public unsafe SPT_CMD_TICKET GetRoomProperty(SPT_PROP_TYPE[] propTypes)
		{
			if (m_distStat != SpDistStat.InRoom)
			{
				SphingoDebug.Break();
				return SPT_CMD_TICKET.NULL;
			}
			fixed (SPT_PROP_TYPE* ptr = propTypes)
			{
				m_reachedReply = false;
				SPE_RETCODE retCode = SphingoApi.spGetProperty(m_hdl, m_roomSpid, propTypes.Length, ptr, out m_ticket);
				if (retCode != SPE_RETCODE.OK)
				{
					SphingoDebug.LogError("spGetProperty() \n" + _getErrorString());
					SphingoDebug.Break();
					return SPT_CMD_TICKET.NULL;
				}
			}
			SphingoDebug.Log("Get room property start.");
			return m_ticket;
		}

		public unsafe SPT_CMD_TICKET SetRoomProperty(SPS_PROP_DATA[] props)
		{
			if (m_distStat != SpDistStat.InRoom)
			{
				SphingoDebug.Break();
				return SPT_CMD_TICKET.NULL;
			}
			fixed (SPS_PROP_DATA* ptr = props)
			{
				m_reachedReply = false;
				SPE_RETCODE retCode = SphingoApi.spSetProperty(m_hdl, m_roomSpid, props.Length, ptr, out m_ticket);
				if (retCode != SPE_RETCODE.OK)
				{
					SphingoDebug.LogError("spSetProperty() \n" + _getErrorString());
					SphingoDebug.Break();
					return SPT_CMD_TICKET.NULL;
				}
			}
			SphingoDebug.Log("Set room property start.");
			return m_ticket;
		}

		public SPT_CMD_TICKET GetRoomProperty()
		{
			if (m_distStat != SpDistStat.InRoom)
			{
				SphingoDebug.Break();
				return SPT_CMD_TICKET.NULL;
			}
			m_reachedReply = false;
			SPE_RETCODE retCode = SphingoApi.spGetAttribute(m_hdl, m_roomSpid, out m_ticket);
			if (retCode != SPE_RETCODE.OK)
			{
				SphingoDebug.LogError("spGetAttribute() \n" + _getErrorString());
				SphingoDebug.Break();
				return SPT_CMD_TICKET.NULL;
			}
			SphingoDebug.Log("Get room attribute start.");
			return m_ticket;
		}

		/// <summary>
		/// Adds ROOM_USE_GAMESERVER in the same way CreateRoom does, so the flag is kept whenever
		/// the room attribute is replaced.
		/// </summary>
		public SPT_CMD_TICKET SetRoomAttribute(SPT_ATTRIB attr)
		{
			if (m_distStat != SpDistStat.InRoom)
			{
				SphingoDebug.Break();
				return SPT_CMD_TICKET.NULL;
			}
			if (m_distSetting.useGameServer)
			{
				attr = (SPT_ATTRIB)((SPD_ATTR)attr | SPD_ATTR.ROOM_USE_GAMESERVER);
			}
			m_reachedReply = false;
			SPE_RETCODE retCode = SphingoApi.spSetAttribute(m_hdl, m_roomSpid, attr, out m_ticket);
			if (retCode != SPE_RETCODE.OK)
			{
				SphingoDebug.LogError("spSetAttribute() \n" + _getErrorString());
				SphingoDebug.Break();
				return SPT_CMD_TICKET.NULL;
			}
			SphingoDebug.Log("Set room attribute start.");
			return m_ticket;
		}

		public bool SendDataLoopback(object data, int id, int dataSize, out uint seqNo)
		{
			return _sendDataLoopback(data, id, dataSize, out seqNo);
		}

		/// <summary>
		/// The Send and Put variants share one implementation and differ only in the putBuf flag
		/// passed down, which picks spPutGameData over spSendGameData in _sendDataGs.
		/// </summary>
		public bool SendData(object data, int id, SPE_MULTICAST_MODE multicastMode, int channelNo, int dataSize, out uint seqNo)
		{
			return _sendData(data, id, multicastMode, channelNo, dataSize, false, out seqNo);
		}

		public bool SendDataToUsers(object data, int id, SPT_SPID[] userSpids, int channelNo, int dataSize, out uint seqNo)
		{
			return _sendDataToUsers(data, id, userSpids, channelNo, dataSize, false, out seqNo);
		}

		/// <summary>
		/// Refuses with seqNo 0 until phase 3002 has found a game server SPID.
		/// </summary>
		public bool SendDataToGs(object data, int id, int channelNo, int dataSize, out uint seqNo)
		{
			if (m_gsSpid.isNull)
			{
				seqNo = 0u;
				return false;
			}
			return _sendDataGs(data, id, channelNo, dataSize, false, out seqNo);
		}

		public bool PutData(object data, int id, SPE_MULTICAST_MODE multicastMode, int channelNo, int dataSize, out uint seqNo)
		{
			return _sendData(data, id, multicastMode, channelNo, dataSize, true, out seqNo);
		}

		public bool PutDataToUsers(object data, int id, SPT_SPID[] userSpids, int channelNo, int dataSize, out uint seqNo)
		{
			return _sendDataToUsers(data, id, userSpids, channelNo, dataSize, true, out seqNo);
		}

		public bool PutDataToGs(object data, int id, int channelNo, int dataSize, out uint seqNo)
		{
			if (m_gsSpid.isNull)
			{
				seqNo = 0u;
				return false;
			}
			return _sendDataGs(data, id, channelNo, dataSize, true, out seqNo);
		}

		/// <summary>
		/// Returns false without a session or once the session has failed or logged out. Otherwise
		/// the statistics manager reads from the native handle.
		/// </summary>
		public bool GetStatistics(ref SphingoStatistics statistics)
		{
			if (m_hdl.isNull || m_distStat == SpDistStat.Fail || m_distStat == SpDistStat.Logout)
			{
				return false;
			}
			return m_statisticsMan.GetStatistics(ref statistics, m_hdl);
		}

		/// <summary>
		/// True only when the native call returns OK; info is whatever the call wrote.
		/// </summary>
		public bool GetSendBufInfo(out SPS_BUF_INFO info)
		{
			return SphingoApi.spGetSendBufInfo(m_hdl, out info) == SPE_RETCODE.OK;
		}

		/// <summary>
		/// Returns false only on the call that finishes termination (phase 5000); every other call
		/// returns true, including after an error.
		/// </summary>
		public bool DistributorExec()
		{
			return _distributorExec();
		}

		public void ReleaseDistWorkMem()
		{
			_releaseDistWorkMem();
		}

		/// <summary>
		/// Builds one entry per configured channel in list order, with only the channel number
		/// filled in.
		/// </summary>
		private unsafe void _initGamePacketCbUserData()
		{
			m_gamePacketCbUserData = new SPS_REGIST_USR_CALLBACK[m_distSetting.useChannelNoList.Count];
			for (int i = 0; i < m_distSetting.useChannelNoList.Count; i++)
			{
				m_gamePacketCbUserData[i].func = IntPtr.Zero;
				m_gamePacketCbUserData[i].userdata = null;
				m_gamePacketCbUserData[i].chno = m_distSetting.useChannelNoList[i];
			}
		}

		/// <summary>
		/// Each pointer is zeroed after it is freed, so a second call finds nothing left to free.
		/// The log is skipped when no debug instance exists, as can happen during shutdown.
		/// </summary>
		private void _releaseDistWorkMem()
		{
			if (SphingoDebug.instance != null)
			{
				SphingoDebug.SphingoDebugLog("call _releaseDistWorkMem()");
			}
			if (m_channelCbWork != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(m_channelCbWork);
				m_channelCbWork = IntPtr.Zero;
			}
			if (m_workBuf != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(m_workBuf);
				m_workBuf = IntPtr.Zero;
			}
			if (m_recvBuf != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(m_recvBuf);
				m_recvBuf = IntPtr.Zero;
			}
			m_gamePacketCbUserData = null;
		}

		/// <summary>
		/// Each call first drains pending events and command replies, then game packets for every
		/// configured channel, and only then steps the phase machine. A failure in either drain
		/// forces phase 9000.
		/// </summary>
		private bool _distributorExec()
		{
			if (!_getDistEvent())
			{
				distPhase = 9000;
			}
			if (!_getDistCommand())
			{
				distPhase = 9000;
			}
			foreach (int channelNo in m_distSetting.useChannelNoList)
			{
				_getGamePacket(channelNo);
			}
			// Inside the loop, continue hands control to another case within the same call, while
			// return ends this call. Cases reached only through continue (2000, 2100, 2200, 9000)
			// write distPhase themselves so that the stored phase matches.
			int phase = distPhase;
			while (true)
			{
				SPE_RETCODE retCode;
				switch (phase)
				{
				case 0:
					distPhase = 100;
					phase = 100;
					continue;
				// The log decodes the network-order addresses and port for display.
				// spJoinToDistributor returns the session handle and the first ticket.
				case 100:
					SphingoDebug.Log("call spJoinToDistributor()\nLocalIPAddr: " + SphingoUtil.ConvertIPAddressNboUInt32ToString((uint)m_connectionParam.LocalAddr) + "\nDest SPID: " + m_connectionParam.destSPID.ToString("X8") + "\nUser SPID: " + m_connectionParam.userSPID.ToString("X8") + "\nRemoteAddr: " + SphingoUtil.ConvertIPAddressNboUInt32ToString((uint)m_connectionParam.RemoteAddr.TranspAddr) + "\nRemotePortNo: " + SphingoUtil.ConvertNetworkToHostOrderUInt16(m_connectionParam.RemoteAddr.portNo).ToString() + "\nProtocol: " + m_connectionParam.protocol.ToString());
					m_reachedReply = false;
					retCode = SphingoApi.spJoinToDistributor(ref m_connectionParam, out m_hdl, out m_ticket);
					if (retCode != SPE_RETCODE.OK)
					{
						SphingoDebug.LogError("spJoinToDistributor() \n" + _getErrorString());
						SphingoDebug.Break();
						phase = 9000;
						continue;
					}
					SphingoDebug.Log("Join to distributor start.");
					m_distStat = SpDistStat.JoinToDistributor;
					distPhase++;
					return true;
				// Once any reply arrives, a pending logout skips straight to leaving the
				// distributor; otherwise the session enters the distributor in the same call.
				case 101:
					if (!m_reachedReply)
					{
						return true;
					}
					if (m_commonWork.logoutExec)
					{
						phase = 2200;
						continue;
					}
					distPhase = 150;
					phase = 150;
					continue;
				case 150:
					m_distStat = SpDistStat.InDistributor;
					distPhase++;
					return true;
				// Idle state inside the distributor. Lobby commands move the phase away from here,
				// and a logout request starts leaving.
				case 151:
					if (m_commonWork.logoutExec)
					{
						phase = 2200;
						continue;
					}
					return true;
				// Even stages only advance to their waiting step and return, so replies are
				// checked starting from the next call.
				case 200:
					distPhase++;
					return true;
				case 201:
					if (!m_reachedReply)
					{
						return true;
					}
					if (SPD_RESULT.SUCCESS != m_lastCmdResult)
					{
						distPhase = 150;
						phase = 150;
						continue;
					}
					// A successful creation reply leads to an immediate join of m_lobbySpid. A
					// failed creation drops back to phase 150 with the status returning to
					// InDistributor.
					m_createdLobby = true;
					m_reachedReply = false;
					retCode = SphingoApi.spJoinToLobby(m_hdl, m_lobbySpid, out m_ticket);
					if (retCode != SPE_RETCODE.OK)
					{
						SphingoDebug.LogError("spJoinToLobby() \n" + _getErrorString());
						SphingoDebug.Break();
						phase = 9000;
						continue;
					}
					distPhase = 210;
					return true;
				case 210:
					distPhase++;
					return true;
				case 211:
					if (!m_reachedReply)
					{
						return true;
					}
					if (SPD_RESULT.SUCCESS != m_lastCmdResult)
					{
						distPhase = 150;
						phase = 150;
						continue;
					}
					distPhase = 250;
					phase = 250;
					continue;
				case 250:
					m_distStat = SpDistStat.InLobby;
					distPhase++;
					return true;
				// Idle state in the lobby; only the m_leaveLobby flag moves it from here, and room
				// commands change the phase directly.
				case 251:
					if (m_leaveLobby)
					{
						phase = 2100;
						continue;
					}
					return true;
				case 300:
					distPhase++;
					return true;
				// Leaving the lobby takes priority over a pending creation reply. A failed
				// creation returns to the lobby idle state at 250.
				case 301:
					if (m_leaveLobby)
					{
						phase = 2100;
						continue;
					}
					if (!m_reachedReply)
					{
						return true;
					}
					if (SPD_RESULT.SUCCESS != m_lastCmdResult)
					{
						distPhase = 250;
						phase = 250;
						continue;
					}
					if (m_distSetting.useGameServer)
					{
						m_nextDistPhase = 1000;
						distPhase = 3000;
						phase = 3000;
						continue;
					}
					distPhase = 1000;
					phase = 1000;
					continue;
				case 350:
					distPhase++;
					return true;
				case 351:
					if (m_leaveLobby)
					{
						phase = 2100;
						continue;
					}
					if (!m_reachedReply)
					{
						return true;
					}
					if (SPD_RESULT.SUCCESS != m_lastCmdResult)
					{
						distPhase = 250;
						phase = 250;
						continue;
					}
					// Unlike 301, this step returns instead of continuing, so the game server
					// query or the member query at 800 starts on the next call.
					if (m_distSetting.useGameServer)
					{
						m_nextDistPhase = 800;
						distPhase = 3000;
					}
					else
					{
						distPhase = 800;
					}
					return true;
				// Lists everyone already in the joined room (up to queryObjMax) with no attribute
				// filter, unless a leave was requested first.
				case 800:
					if (m_leaveRoom)
					{
						phase = 2000;
						continue;
					}
					m_reachedReply = false;
					retCode = SphingoApi.spQuery(m_hdl, SPD_OBJ.USER, m_roomSpid, m_distSetting.queryObjMax, (SPT_ATTRIB)SPD_ATTR.NULL, (SPT_ATTRIB)SPD_ATTR.NULL, out m_ticket);
					if (retCode != SPE_RETCODE.OK)
					{
						SphingoDebug.LogError("spQuery() \n" + _getErrorString());
						SphingoDebug.Break();
						phase = 9000;
						continue;
					}
					distPhase++;
					return true;
				case 801:
					if (!m_reachedReply)
					{
						return true;
					}
					// Stops at the first null SPID. For example, with queryObjMax 8 and three
					// users returned, it raises eventJoinRoom three times and adds 3 to
					// m_numOfUsersInRoom.
					for (int i = 0; i < m_querySpidArray.Length && !m_querySpidArray[i].isNull; i++)
					{
						m_numOfUsersInRoom++;
						if (m_eventHandler.eventJoinRoom != null)
						{
							m_eventHandler.eventJoinRoom(m_roomSpid, m_querySpidArray[i], m_queryAttrArray[i]);
						}
					}
					distPhase = 1000;
					phase = 1000;
					continue;
				case 1000:
					m_distStat = SpDistStat.InRoom;
					distPhase++;
					return true;
				// Idle state in the room; the m_leaveRoom flag set by LeaveRoom or LeaveLobby
				// moves it to 2000.
				case 1001:
					if (m_leaveRoom)
					{
						phase = 2000;
						continue;
					}
					return true;
				case 2000:
					distPhase = 2000;
					if (m_distStat != SpDistStat.LeaveFromRoom)
					{
						LeaveRoom();
					}
					// The status becomes InLobby only after the leave reply arrives. Whether the
					// lobby exit continues depends on m_leaveLobby, which LeaveLobby sets together
					// with m_leaveRoom.
					if (m_reachedReply)
					{
						m_distStat = SpDistStat.InLobby;
						if (m_leaveLobby)
						{
							distPhase = 2100;
						}
						else
						{
							distPhase = 250;
						}
					}
					return true;
				// Same pattern as 2000, one level up. After the reply, a pending logout continues
				// to leaving the distributor; otherwise it returns to the distributor idle state.
				case 2100:
					distPhase = 2100;
					if (m_distStat != SpDistStat.LeaveFromLobby)
					{
						LeaveLobby();
					}
					if (!m_reachedReply)
					{
						return true;
					}
					m_distStat = SpDistStat.InDistributor;
					if (m_commonWork.logoutExec)
					{
						distPhase = 2200;
					}
					else
					{
						distPhase = 150;
					}
					return true;
				case 2200:
					distPhase = 2200;
					m_reachedReply = false;
					retCode = SphingoApi.spLeaveFromDistributor(m_hdl, out m_ticket);
					if (retCode != SPE_RETCODE.OK)
					{
						SphingoDebug.LogError("spLeaveFromDistributor() \n" + _getErrorString());
						SphingoDebug.Break();
						phase = 9000;
						continue;
					}
					distPhase++;
					return true;
				// After the leave reply, the status becomes Logout and termination runs in the
				// same call.
				case 2201:
					if (!m_reachedReply)
					{
						return true;
					}
					m_distStat = SpDistStat.Logout;
					distPhase = 5000;
					phase = 5000;
					continue;
				// Drops the handle and frees the buffers. The phase then becomes 5001, which has
				// no case, so later calls fall to default and return true.
				case 5000:
					distPhase = 5000;
					m_hdl = SPT_SES.NULL;
					_releaseDistWorkMem();
					distPhase++;
					return false;
				// Aborts any open session and marks it Fail. Phase 9001 keeps returning true until
				// the handle becomes null, and only then terminates.
				case 9000:
					distPhase = 9000;
					Abort();
					m_distStat = SpDistStat.Fail;
					distPhase++;
					return true;
				case 9001:
					if (!m_hdl.isNull)
					{
						return true;
					}
					distPhase = 5000;
					phase = 5000;
					continue;
				case 3000:
					m_queryRetryCount = 0;
					m_queryRetryWaitTime = 0f;
					distPhase = 3001;
					phase = 3001;
					continue;
				// Gives up with an error once m_queryRetryCount exceeds queryRetryLimitCount.
				// While a wait time remains, each call only counts it down by the frame time.
				case 3001:
					if (m_queryRetryCount > m_distSetting.queryRetryLimitCount)
					{
						SphingoDebug.LogError("Query no response.\n");
						SphingoDebug.Break();
						phase = 9000;
						continue;
					}
					if (m_queryRetryWaitTime > 0f)
					{
						m_queryRetryWaitTime -= Time.deltaTime;
						return true;
					}
					m_reachedReply = false;
					retCode = SphingoApi.spQueryGameServer(m_hdl, m_roomSpid, out m_ticket);
					if (retCode != SPE_RETCODE.OK)
					{
						SphingoDebug.LogError("spQueryGameServer() \n" + _getErrorString());
						SphingoDebug.Break();
						phase = 9000;
						continue;
					}
					distPhase++;
					return true;
				// A reply that still leaves m_gsSpid null schedules a retry after
				// queryRetryInterval seconds. For example, with an interval of 0.5 and 60 frames
				// per second, about 30 calls pass before 3001 queries again.
				case 3002:
					if (m_reachedReply)
					{
						if (m_gsSpid.isNull)
						{
							m_queryRetryWaitTime = m_distSetting.queryRetryInterval;
							distPhase = 3001;
						}
						else
						{
							SphingoDebug.Log("GameServer SPID: " + m_gsSpid.ToString());
							distPhase = m_nextDistPhase;
						}
					}
					return true;
				// Phases without a case (the waiting 9001 is handled above; 5001 after termination
				// is not) do nothing and keep the caller running.
				default:
					return true;
				}
			}
		}

		/// <summary>
		/// Lays out a header followed by the payload in makePacketWork. The total size check
		/// includes the header, so a payload of makePacketWorkSize minus the header size is the
		/// largest accepted.
		/// </summary>
		private unsafe bool _makeSendPacket(object data, int id, int dataSize)
		{
			if (m_commonWork.makePacketWork == IntPtr.Zero)
			{
				SphingoDebug.Break();
				return false;
			}
			if (sizeof(SP_PAKCET_HEADER) + dataSize > m_distSetting.makePacketWorkSize)
			{
				SphingoDebug.LogError("Sphingo make packet work is overflow.");
				SphingoDebug.Break();
				return false;
			}
			// The header carries the counter value before the increment: with m_packetSendSeqNo 5,
			// the header says 5 and the counter becomes 6.
			m_header.seqNo = SphingoUtil.ConvertHostToNetworkOrderUInt32(m_packetSendSeqNo);
			m_header.dataSize = SphingoUtil.ConvertHostToNetworkOrderUInt32((uint)dataSize);
			m_header.id = SphingoUtil.ConvertHostToNetworkOrderInt32(id);
			m_packetSendSeqNo++;
			IntPtr ptr = m_commonWork.makePacketWork;
			Marshal.StructureToPtr(m_header, ptr, false);
			// The payload starts immediately after the header bytes.
			ptr = new IntPtr(ptr.ToInt64() + sizeof(SP_PAKCET_HEADER));
			Marshal.StructureToPtr(data, ptr, false);
			return true;
		}

		/// <summary>
		/// Builds a game server packet without a header; the whole buffer is the payload, and the
		/// check compares only dataSize with makePacketWorkSize.
		/// </summary>
		private bool _makeSendPacketGs(object data, int dataSize, out uint seqNo)
		{
			seqNo = 0u;
			if (m_commonWork.makePacketWork == IntPtr.Zero)
			{
				SphingoDebug.Break();
				return false;
			}
			if (dataSize > m_distSetting.makePacketWorkSize)
			{
				SphingoDebug.LogError("Sphingo make packet work is overflow.");
				SphingoDebug.Break();
				return false;
			}
			// Increments before reporting: with the counter at 5, seqNo comes back as 6.
			m_packetSendSeqNo++;
			seqNo = m_packetSendSeqNo;
			IntPtr ptr = m_commonWork.makePacketWork;
			Marshal.StructureToPtr(data, ptr, false);
			return true;
		}

		/// <summary>
		/// Always builds the packet, raises eventSendPacket and adds to sendSumSize. Without a
		/// handle, without a game server, or when not InRoom, it then returns true without
		/// transmitting. A non-OK send is reported as failure only when a native last error is set.
		/// </summary>
		private bool _sendDataGs(object data, int id, int channelNo, int dataSize, bool putBuf, out uint seqNo)
		{
			seqNo = 0u;
			if (m_commonWork.makePacketWork == IntPtr.Zero)
			{
				SphingoDebug.Break();
				return false;
			}
			// A dataSize of 0 means the marshaled size of data.
			if (dataSize == 0)
			{
				dataSize = Marshal.SizeOf(data);
			}
			if (!_makeSendPacketGs(data, dataSize, out seqNo))
			{
				return false;
			}
			if (m_eventHandler.eventSendPacket != null)
			{
				m_eventHandler.eventSendPacket(seqNo, id, data, dataSize);
			}
			m_statisticsMan.sendSumSize += dataSize;
			if (m_hdl.isNull || m_gsSpid.isNull || m_distStat != SpDistStat.InRoom)
			{
				return true;
			}
			if (putBuf)
			{
				SPE_RETCODE retCode = SphingoApi.spPutGameData(m_hdl, m_gsSpid, channelNo, m_commonWork.makePacketWork, dataSize, SPE_MULTICAST_MODE.OTHERS_GS);
				if (retCode != SPE_RETCODE.OK && SphingoUtil.CheckSphingoLastError())
				{
					SphingoUtil.PrintSphingoLastError("spPutGameData()");
					return false;
				}
			}
			else
			{
				SPE_RETCODE retCode2 = SphingoApi.spSendGameData(m_hdl, m_gsSpid, channelNo, m_commonWork.makePacketWork, dataSize, SPE_MULTICAST_MODE.OTHERS_GS);
				if (retCode2 != SPE_RETCODE.OK && SphingoUtil.CheckSphingoLastError())
				{
					SphingoUtil.PrintSphingoLastError("spSendGameData()");
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Hands the raw payload pointer to the receive event as an IntPtr, then adds its size to
		/// the received byte total.
		/// </summary>
		private unsafe void _receiveData(uint seqNo, SPT_SPID senderSpid, int id, void* data, int dataSize)
		{
			if (m_eventHandler.eventReceivePacket != null)
			{
				m_eventHandler.eventReceivePacket(seqNo, senderSpid, id, new IntPtr(data), dataSize);
			}
			m_statisticsMan.recvSumSize += dataSize;
		}

		/// <summary>
		/// Both arrays get queryObjMax slots, which matches the count limit passed to every spQuery
		/// call here.
		/// </summary>
		private void _initQueryWork()
		{
			m_querySpidArray = new SPT_SPID[m_distSetting.queryObjMax];
			m_queryAttrArray = new SPT_ATTRIB[m_distSetting.queryObjMax];
		}

		/// <summary>
		/// Shared by the three user list requests. It has no status check and returns a null ticket
		/// whenever the call fails or yields no ticket.
		/// </summary>
		private SPT_CMD_TICKET _requestUserList(SPT_SPID objSpid, SPD_ATTR userAttrMask, SPD_ATTR userAttrComp)
		{
			m_queryRetryCount = 0;
			m_queryRetryWaitTime = 0f;
			SPE_RETCODE retCode = SphingoApi.spQuery(m_hdl, SPD_OBJ.USER, objSpid, m_distSetting.queryObjMax, (SPT_ATTRIB)userAttrMask, (SPT_ATTRIB)userAttrComp, out m_ticket);
			if (retCode != SPE_RETCODE.OK || m_ticket.isNull)
			{
				SphingoDebug.LogError("spQuery() \n" + _getErrorString());
				SphingoDebug.Break();
				return SPT_CMD_TICKET.NULL;
			}
			return m_ticket;
		}

		/// <summary>
		/// Returns an empty string without a session. Otherwise it prefers the error text from
		/// session statistics (block 0) and falls back to the native last error code when
		/// statistics cannot be read.
		/// </summary>
		private string _getErrorString()
		{
			if (m_hdl.isNull)
			{
				return string.Empty;
			}
			SPS_STATISTICS statistics = default(SPS_STATISTICS);
			if (SPE_RETCODE.OK != SphingoApi.spGetStatistics(m_hdl, 0, ref statistics))
			{
				return SphingoApi.spGetLastErr().ToString();
			}
			return statistics.ToErrorString();
		}
	}
}
