/*
 * Runs the sample's room-entry flow once per frame and keeps the last received test packets.
 * Update reads the distributor status, counts m_cmdWaitTime down and moves m_phase from one phase
 * to the next. It consumes the choice flags and SPIDs (m_createLobby, m_lobbySpid, m_createRoom,
 * m_roomSpid, m_leaveLobby, m_leaveRoom), which are reset each time a list is asked again. Several
 * cases fall into the next one with goto case, so resetting query results and sending the next
 * list request happen in the same frame. The packet handlers copy the incoming structure into
 * m_recvPacketTest1 and m_recvPacketTest2 and return true.
 */
using System;
using System.Runtime.InteropServices;
using SphingoForUnity;
using SphingoSample;
using UnityEngine;

public partial class SampleSphingo
{
	// 入室フローの駆動--------------------------------------------------------------
	/// <summary>
	/// Drives the steps past login: ask the lobby list, create or join the lobby chosen in OnGUI,
	/// ask the room list, create the room (its users, password and attribute set) or join the chosen
	/// one with the password, list the room's users, and leave. Lists are asked again every
	/// c_cmdIntervalTime seconds while one is shown.
	/// </summary>
	unsafe void Update()
	{
		Sphingo sp = Sphingo.instance;
		SpDistStat stat = sp.distStatus;
		// The timer runs in every phase; each list phase sets it to c_cmdIntervalTime right after
		// its request, and the wait phases ask again once it reaches zero.
		m_cmdWaitTime -= Time.deltaTime;
		switch ( m_phase )
		{
		case (int)Phase.Login:
			if ( stat == SpDistStat.InDistributor ) { m_phase = (int)Phase.InDistributor; }
			break;
		case (int)Phase.InDistributor:
		case (int)Phase.LeaveLobby:
			// Lobby selection restarts only once the status is back in the distributor, e.g. after
			// LeaveLobby has taken effect.
			if ( stat != SpDistStat.InDistributor ) { break; }
			_initQueryResult();
			// Falls straight into InitSelectLobby, so the cleared results and the new lobby list
			// request happen in the same frame.
			goto case (int)Phase.InitSelectLobby;
		case (int)Phase.InitSelectLobby:
			m_createLobby = false;
			m_lobbySpid = SPT_SPID.NULL;
			// A refused request ends the flow in Error; there is no retry.
			m_phase = sp.RequestLobbyList() ? (int)Phase.SelectLobby : (int)Phase.Error;
			m_cmdWaitTime = c_cmdIntervalTime;
			break;
		case (int)Phase.SelectLobby:
			// Creating takes priority over joining, and a join is tried only once a lobby SPID was
			// chosen; if the call returns false the phase stays and it is tried again next frame,
			// until the timer runs out and the list is asked again.
			if ( m_createLobby ? sp.CreateLobby() : !m_lobbySpid.isNull && sp.JoinLobby( m_lobbySpid ) ) { m_phase = (int)Phase.InLobby; }
			else if ( m_cmdWaitTime <= 0.0f ) { m_phase = (int)Phase.InitSelectLobby; }
			break;
		case (int)Phase.InLobby:
		case (int)Phase.LeaveRoom:
			// Dropping back to the distributor restarts lobby selection; the break just below
			// still stops this frame, because the status is not InLobby.
			if ( stat == SpDistStat.InDistributor ) { m_phase = (int)Phase.InDistributor; }
			if ( stat != SpDistStat.InLobby ) { break; }
			_initQueryResult();
			goto case (int)Phase.InitSelectRoom;
		case (int)Phase.InitSelectRoom:
			m_createRoom = m_leaveLobby = false;
			m_roomSpid = SPT_SPID.NULL;
			// c_roomUserAttr is passed as both arguments of the room list request.
			m_phase = sp.RequestRoomList( c_roomUserAttr, c_roomUserAttr ) ? (int)Phase.SelectRoom : (int)Phase.Error;
			m_cmdWaitTime = c_cmdIntervalTime;
			break;
		case (int)Phase.SelectRoom:
			// Checked in order: leaving the lobby, creating a room, joining the chosen room, then
			// refreshing the list when the timer runs out.
			if ( m_leaveLobby && sp.LeaveLobby() ) { m_phase = (int)Phase.LeaveLobby; }
			else if ( m_createRoom && sp.CreateRoom( SPT_ATTRIB.NULL ) ) { m_phase = (int)Phase.SetRoomProperty; }
			else if ( !m_roomSpid.isNull && sp.JoinRoom( m_roomSpid, c_roomPassword ) ) { m_phase = (int)Phase.InitQueryUser; }
			else if ( m_cmdWaitTime <= 0.0f ) { m_phase = (int)Phase.InitSelectRoom; }
			break;
		case (int)Phase.SetRoomProperty:
			// As in InLobby, a status back in the lobby goes back to room selection, and nothing
			// is sent until the status reads InRoom.
			if ( stat == SpDistStat.InLobby ) { m_phase = (int)Phase.InLobby; }
			if ( stat != SpDistStat.InRoom ) { break; }
			// fixed pins the ASCII password bytes, so the pointer stored in props[1] stays valid
			// while SetRoomProperty runs; it must not be used after this block.
			fixed ( byte* password = System.Text.Encoding.ASCII.GetBytes( c_roomPassword ) )
			{
				SPS_PROP_DATA[] props = new SPS_PROP_DATA[2];
				props[0].type = SPD_PROP.MAX_USERS;
				// The byte size of the max-users value, 2 for a ushort.
				props[0].length = sizeof( ushort );
				props[0].data.RoomMaxUsers = c_roomMaxUsers;
				props[1].type = SPD_PROP.ROOM_LOCK_PASSWORD;
				// For ASCII the string length equals the byte count placed behind the pointer.
				props[1].length = (short)c_roomPassword.Length;
				props[1].data.RoomPassword = password;
				// SetRoomProperty + 1 is an unnamed sub-step that waits for this command's result
				// before the attribute is set.
				m_phase = sp.SetRoomProperty( props ).isNull ? (int)Phase.Error : (int)Phase.SetRoomProperty + 1;
			}
			break;
		case (int)Phase.SetRoomProperty + 1:
			if ( !sp.isReceivedCmdResult ) { break; }
			// The room is made joinable and password-locked, with c_roomUserAttr ORed in; a failed
			// property command or a refused attribute call both end in Error.
			m_phase = sp.isCmdResultError || sp.SetRoomAttribute( (SPT_ATTRIB)( SPD_ATTR.ROOM_PERMIT_JOIN | SPD_ATTR.ROOM_LOCKED_BY_PASSWD | (SPD_ATTR)c_roomUserAttr ) ).isNull ? (int)Phase.Error : (int)Phase.SetRoomAttr;
			break;
		case (int)Phase.SetRoomAttr:
			if ( !sp.isReceivedCmdResult ) { break; }
			// Query results are cleared before the user list is asked for.
			_initQueryResult();
			m_phase = sp.isCmdResultError ? (int)Phase.Error : (int)Phase.InitQueryUser;
			break;
		case (int)Phase.InitQueryUser:
			if ( stat == SpDistStat.InLobby ) { m_phase = (int)Phase.InLobby; }
			if ( stat != SpDistStat.InRoom ) { break; }
			m_leaveRoom = false;
			m_phase = sp.RequestUserListInRoom( SPD_ATTR.NULL, SPD_ATTR.NULL ).isNull ? (int)Phase.Error : (int)Phase.QueryUser;
			m_cmdWaitTime = c_cmdIntervalTime;
			break;
		case (int)Phase.QueryUser:
			// After LeaveRoom the shared InLobby case waits for the lobby status and then rebuilds
			// the room list.
			if ( m_leaveRoom && sp.LeaveRoom() ) { m_phase = (int)Phase.LeaveRoom; }
			else if ( m_cmdWaitTime <= 0.0f ) { m_phase = (int)Phase.InitQueryUser; }
			break;
		case (int)Phase.Logout:
			// Offline is reached only when both the distributor status and the login status report
			// Logout.
			if ( stat == SpDistStat.Logout && sp.loginStatus == SpLoginStat.Logout ) { m_phase = (int)Phase.Offline; }
			break;
		}
		// Runs after the switch, so a Fail status overrides any phase set this frame, except
		// during Logout.
		if ( stat == SpDistStat.Fail && m_phase != (int)Phase.Logout ) { m_phase = (int)Phase.Error; }
	}

	// 受信パケットの処理--------------------------------------------------------------
	/// <summary>
	/// Keeps the received packet for the status lines; the data pointer is valid only during the
	/// call, so the packet is copied out.
	/// </summary>
	private bool _packetTest1( uint seqNo, SPT_SPID senderSpid, SamplePacketId id, IntPtr data )
	{
		m_recvPacketTest1 = (SamplePacketTest1)Marshal.PtrToStructure( data, typeof( SamplePacketTest1 ) );
		return true;
	}

	/// <summary>
	/// Copies the packet the same way as _packetTest1, into m_recvPacketTest2.
	/// </summary>
	private bool _packetTest2( uint seqNo, SPT_SPID senderSpid, SamplePacketId id, IntPtr data )
	{
		m_recvPacketTest2 = (SamplePacketTest2)Marshal.PtrToStructure( data, typeof( SamplePacketTest2 ) );
		return true;
	}
}
