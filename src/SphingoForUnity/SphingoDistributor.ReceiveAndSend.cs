/*
 * Handles the session with the distributor that the login or matching server named.
 * _initDistributor resets the state and builds the unmanaged buffers and connection parameters. On
 * each step the polling methods drain command answers, events and per-channel game data, and the
 * send methods build a packet in the shared work area and pass it to the room, the lobby, chosen
 * users or back to this side. Command answers update the lobby, room and game server SPIDs that
 * later sends and receives depend on. Losing the connection clears m_hdl, which turns every later
 * poll and send into a no-op.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace SphingoForUnity
{
	public partial class SphingoDistributor
	{
		/// <summary>
		/// Prepares the connection to the distributor that the login or matching server gave:
		/// work buffers, user and distributor information. The join itself starts in phase 0 of
		/// _distributorExec.
		/// </summary>
		private unsafe bool _initDistributor(SpConnectionServer connectServer, SPT_SPID userSpid, SPS_RECV_LOGIN_DIST_RES* pDistInfo)
		{
			// Both a distributor entry and a user SPID are required; without them nothing is
			// reset.
			if (pDistInfo == null || userSpid.isNull)
			{
				SphingoDebug.Break();
				return false;
			}
			// Buffers from any earlier distributor are released before new ones are allocated into
			// the same fields.
			_releaseDistWorkMem();
			SphingoDebug.Log("Init distributor from " + connectServer.ToString() + " server.");

			m_userSpid = userSpid;
			m_distSpid = pDistInfo->distributorSPID;
			m_distIpAddr = pDistInfo->distributorIPAddr;
			m_tcpPortNo = pDistInfo->tcpPort;
			m_udpPortNo = pDistInfo->udpPort;
			// The lobby, room and game server from any earlier session are forgotten.
			m_lobbySpid = SPT_SPID.NULL;
			m_roomSpid = SPT_SPID.NULL;
			m_gsSpid = SPT_SPID.NULL;
			m_createdLobby = false;
			m_createdRoom = false;
			m_leaveLobby = false;
			m_leaveRoom = false;
			m_numOfUsersInRoom = 0;
			m_packetSendSeqNo = 0u;
			m_reachedReply = false;
			m_lastCmdResult = SPD_RESULT.SUCCESS;
			_initQueryWork();
			_initGamePacketCbUserData();

			SPE_RETCODE retCode = SphingoApi.spSetJoinDistTimeout((ushort)m_distSetting.joinDistTimeout);
			if (retCode != SPE_RETCODE.OK)
			{
				SphingoDebug.LogError("spSetJoinDistTimeout()");
				SphingoDebug.Break();
				return false;
			}

			// The send buffer count and heap size are derived from the expected send bit rate and
			// packet size, and the work area also covers one entry per channel in use.
			int sendLbNum = SphingoApi.SPM_CALC_SEND_LBNUM(m_distSetting.averageSendBitRate, m_distSetting.averageSendPacketSize);
			int sendHeaps = SphingoApi.SPM_CALC_SEND_HEAPS(m_distSetting.averageSendBitRate, m_distSetting.averageSendPacketSize);
			m_workBufSize = SphingoApi.SPM_CALC_AWORK_SIZE(sendLbNum, sendHeaps, m_distSetting.useChannelNoList.Count);
			m_workBuf = Marshal.AllocHGlobal(m_workBufSize);
			// The size of this receive buffer caps every command answer, event and game packet
			// read later.
			m_recvBuf = Marshal.AllocHGlobal(m_distSetting.distRecvBufSize);

			m_connectionParam = new SPS_INIT_CONNECTION();
			retCode = SphingoApi.spSetWorkInfo(m_workBuf, m_workBufSize, sendLbNum, sendHeaps, out m_connectionParam);
			if (retCode != SPE_RETCODE.OK)
			{
				SphingoDebug.LogError("spSetWorkInfo() " + SphingoApi.spGetLastErr().ToString());
				SphingoDebug.Break();
				return false;
			}
			retCode = SphingoApi.spSetUserInfo((SPT_ADDR)SphingoUtil.ConvertHostToNetworkOrderUInt32((uint)m_commonWork.ownIpAddr), m_userSpid, m_userAttr, out m_connectionParam);
			if (retCode != SPE_RETCODE.OK)
			{
				SphingoDebug.LogError("spSetUserInfo() " + SphingoApi.spGetLastErr().ToString());
				SphingoDebug.Break();
				return false;
			}
			// The address and ports of the distributor info are already in network order.
			ushort portNo = (m_commonWork.transport == SPD_TRANSPORT.ESCTPOU) ? m_udpPortNo : m_tcpPortNo;
			retCode = SphingoApi.spSetDistributorInfo(m_distIpAddr, portNo, m_distSpid, out m_connectionParam);
			if (retCode != SPE_RETCODE.OK)
			{
				SphingoDebug.LogError("spSetDistributorInfo() " + SphingoApi.spGetLastErr().ToString());
				SphingoDebug.Break();
				return false;
			}
			// Set after the three calls above, because each of them writes m_connectionParam.
			m_connectionParam.protocol = (short)m_commonWork.transport;
			m_connectionParam.NumUserCh = (byte)m_distSetting.useChannelNoList.Count;

			// One callback entry for each element of m_gamePacketCbUserData; the array stays
			// pinned only for the spSetUsrCallback call.
			int numCh = m_gamePacketCbUserData.Length;
			m_channelCbWork = Marshal.AllocHGlobal(SphingoApi.SPM_CALC_REGISTCBK_SIZE(numCh));
			fixed (SPS_REGIST_USR_CALLBACK* cbks = m_gamePacketCbUserData)
			{
				retCode = SphingoApi.spSetUsrCallback(m_channelCbWork, numCh, cbks);
			}
			if (retCode != SPE_RETCODE.OK)
			{
				SphingoDebug.LogError("spSetUsrCallback() " + SphingoApi.spGetLastErr().ToString());
				SphingoDebug.Break();
				return false;
			}

			// The state is changed only at the end, so any failure above leaves the previous
			// m_distStat in place.
			m_distStat = SpDistStat.JoinToDistributor;
			distPhase = 0;
			return true;
		}

		/// <summary>
		/// A poll that fails means the connection is gone: the handle is dropped, so phase 9001
		/// goes on to release the work memory.
		/// </summary>
		private bool _lostConnection(string funcName)
		{
			SphingoUtil.PrintSphingoLastError(funcName);
			// Clearing the handle also makes later polls and sends return at once.
			m_hdl = SPT_SES.NULL;
			return false;
		}

		/// <summary>
		/// Reads every command answer that has arrived, keeps what it tells (SPIDs, query
		/// results), hands it to the event handler and marks the reply as reached.
		/// </summary>
		private unsafe bool _getDistCommand()
		{
			if (m_hdl.isNull)
			{
				return true;
			}
			while (true)
			{
				SPS_RECV_INFO info;
				SPE_RETCODE retCode = SphingoApi.spGetCmdInfo(m_hdl, out info);
				if (retCode == SPE_RETCODE.AGAIN)
				{
					return true;
				}
				if (retCode != SPE_RETCODE.OK)
				{
					return _lostConnection("spGetCmdInfo()");
				}
				// An answer larger than the receive buffer cannot be taken, so polling stops with
				// failure, but the handle is kept.
				if (info.datasize > m_distSetting.distRecvBufSize)
				{
					SphingoDebug.LogError("Sphingo receive buffer is overflow.");
					SphingoDebug.Break();
					return false;
				}
				if (SphingoApi.spRecvCmdRsp(m_hdl, m_distSetting.distRecvBufSize, m_recvBuf) < 0)
				{
					return _lostConnection("spRecvCmdRsp()");
				}
				// For every command, the result is read through the JoinCmdRes view of the union.
				SPS_RECV_RES_UNION result = (SPS_RECV_RES_UNION)Marshal.PtrToStructure(m_recvBuf, typeof(SPS_RECV_RES_UNION));
				m_lastCmdResult = result.JoinCmdRes.result;
				SphingoDebug.Log("[Cmd] " + info.cmdNo.ToString() + " result: " + m_lastCmdResult.ToString());
				bool success = m_lastCmdResult == SPD_RESULT.SUCCESS;
				switch (info.cmdNo)
				{
				// A refused join is the only failed command answer that stops polling.
				case SPE_SPCL_CMD.CMD_JOIN_DISTRIBUTOR:
					if (!success)
					{
						SphingoDebug.LogError("Join to distributor failed: " + m_lastCmdResult.ToString());
						return false;
					}
					break;
				// The new lobby's SPID comes from the source SPID of the answer.
				case SPE_SPCL_CMD.CMD_CREATE_LOBBY:
					if (success)
					{
						m_lobbySpid = info.srcSPID;
					}
					break;
				// A failed lobby join clears the lobby SPID, and a leave clears it whatever the
				// result.
				case SPE_SPCL_CMD.CMD_JOIN_LOBBY:
					if (!success)
					{
						m_lobbySpid = SPT_SPID.NULL;
					}
					break;
				case SPE_SPCL_CMD.CMD_LEAVE_LOBBY:
					m_lobbySpid = SPT_SPID.NULL;
					m_createdLobby = false;
					break;
				// The creator counts as the room's first user; a failed create clears
				// m_createdRoom.
				case SPE_SPCL_CMD.CMD_CREATE_ROOM:
					if (success)
					{
						m_roomSpid = info.srcSPID;
						m_numOfUsersInRoom = 1;
					}
					else
					{
						m_createdRoom = false;
					}
					break;
				// After a successful join the count starts at 0 and is then raised by
				// EVT_JOIN_ROOM events for this room.
				case SPE_SPCL_CMD.CMD_JOIN_ROOM:
					if (success)
					{
						m_numOfUsersInRoom = 0;
					}
					else
					{
						m_roomSpid = SPT_SPID.NULL;
					}
					break;
				// Leaving a room also forgets its game server.
				case SPE_SPCL_CMD.CMD_LEAVE_ROOM:
					m_roomSpid = SPT_SPID.NULL;
					m_gsSpid = SPT_SPID.NULL;
					m_createdRoom = false;
					m_numOfUsersInRoom = 0;
					break;
				case SPE_SPCL_CMD.CMD_QUERY_DISTRIBUTOR:
				case SPE_SPCL_CMD.CMD_QUERY_LOBBY_IN_DISTRIBUTOR:
				case SPE_SPCL_CMD.CMD_QUERY_ROOM_IN_LOBBY:
				case SPE_SPCL_CMD.CMD_QUERY_USER_IN_LOBBY:
				case SPE_SPCL_CMD.CMD_QUERY_USER_IN_ROOM:
				case SPE_SPCL_CMD.CMD_QUERY_GS_IN_ROOM:
				{
					// The answer holds objnum pairs of SPID and attribute after its 8-byte head;
					// the slots past them are cleared, so a list ends at the first null SPID.
					int count = success ? Math.Min(result.QueryCmdRes.objnum, m_querySpidArray.Length) : 0;
					SPS_RES_QUERY_DATA* data = (SPS_RES_QUERY_DATA*)((byte*)m_recvBuf + 2 * sizeof(uint));
					for (int i = 0; i < m_querySpidArray.Length; i++)
					{
						m_querySpidArray[i] = (i < count) ? data[i].objSPID : SPT_SPID.NULL;
						m_queryAttrArray[i] = (i < count) ? data[i].objAttr : SPT_ATTRIB.NULL;
					}
					// Each game server query counts as one retry, whether or not it finds a
					// server; the first server found becomes m_gsSpid, which _getGamePacket uses
					// to route that server's packets.
					if (info.cmdNo == SPE_SPCL_CMD.CMD_QUERY_GS_IN_ROOM)
					{
						m_queryRetryCount++;
						if (count > 0)
						{
							m_gsSpid = m_querySpidArray[0];
						}
					}
					// The handler receives count rather than the array length, so it knows how
					// many slots are filled.
					if (m_eventHandler.eventReceiveQueryResult != null)
					{
						m_eventHandler.eventReceiveQueryResult(info.cmdNo, ref result.QueryCmdRes, count, m_querySpidArray, m_queryAttrArray);
					}
					break;
				}
				case SPE_SPCL_CMD.CMD_GET_DISTRIBUTOR_ATTR:
				case SPE_SPCL_CMD.CMD_GET_LOBBY_ATTR:
				case SPE_SPCL_CMD.CMD_GET_ROOM_ATTR:
				case SPE_SPCL_CMD.CMD_GET_USER_ATTR:
				case SPE_SPCL_CMD.CMD_SET_DISTRIBUTOR_ATTR:
				case SPE_SPCL_CMD.CMD_SET_LOBBY_ATTR:
				case SPE_SPCL_CMD.CMD_SET_ROOM_ATTR:
				case SPE_SPCL_CMD.CMD_SET_USER_ATTR:
					if (m_eventHandler.eventReceiveAttr != null)
					{
						m_eventHandler.eventReceiveAttr(info.cmdNo, ref result.GetAttrCmdRes);
					}
					break;
				case SPE_SPCL_CMD.CMD_GET_DISTRIBUTOR_PROP:
				case SPE_SPCL_CMD.CMD_GET_LOBBY_PROP:
				case SPE_SPCL_CMD.CMD_GET_ROOM_PROP:
				case SPE_SPCL_CMD.CMD_GET_USER_PROP:
				case SPE_SPCL_CMD.CMD_SET_LOBBY_PROP:
				case SPE_SPCL_CMD.CMD_SET_ROOM_PROP:
				case SPE_SPCL_CMD.CMD_SET_USER_PROP:
					if (m_eventHandler.eventReceiveProp != null)
					{
						m_eventHandler.eventReceiveProp(info.cmdNo, ref result.GetSetPropCmdRes);
					}
					break;
				case SPE_SPCL_CMD.CMD_GATHER_PROP:
					if (m_eventHandler.eventReceiveGatherProps != null)
					{
						m_eventHandler.eventReceiveGatherProps(info.cmdNo, ref result.GatherPropCmdRes);
					}
					break;
				}
				// Every answer, whatever its command, also goes to the general handler and marks a
				// reply as reached.
				if (m_eventHandler.eventReceiveCmdResult != null)
				{
					m_eventHandler.eventReceiveCmdResult(ref info, ref result);
				}
				m_reachedReply = true;
				if (info.cmdNo == SPE_SPCL_CMD.CMD_LEAVE_DISTRIBUTOR)
				{
					// The connection ends with this answer.
					return true;
				}
			}
		}

		/// <summary>
		/// Reads every event that has arrived: room joins and leaves are counted and reported,
		/// an abort ends the connection.
		/// </summary>
		private bool _getDistEvent()
		{
			if (m_hdl.isNull)
			{
				return true;
			}
			while (true)
			{
				SPS_RECV_INFO info;
				SPE_RETCODE retCode = SphingoApi.spGetEvtInfo(m_hdl, out info);
				if (retCode == SPE_RETCODE.AGAIN)
				{
					return true;
				}
				if (retCode != SPE_RETCODE.OK)
				{
					return _lostConnection("spGetEvtInfo()");
				}
				if (info.datasize > m_distSetting.distRecvBufSize)
				{
					SphingoDebug.LogError("Sphingo receive buffer is overflow.");
					SphingoDebug.Break();
					return false;
				}
				if (SphingoApi.spRecvEvent(m_hdl, m_distSetting.distRecvBufSize, m_recvBuf) < 0)
				{
					return _lostConnection("spRecvEvent()");
				}
				// The event is copied out of the receive buffer, because the next receive
				// overwrites that buffer.
				SPS_RECV_EVT_DATA evtData = (SPS_RECV_EVT_DATA)Marshal.PtrToStructure(m_recvBuf, typeof(SPS_RECV_EVT_DATA));
				SphingoDebug.Log(evtData.ToString(ref info));
				if (m_eventHandler.eventReceive != null)
				{
					m_eventHandler.eventReceive(ref info, ref evtData);
				}
				switch (info.cmdNo)
				{
				case SPE_SPCL_CMD.EVT_JOIN_ROOM:
					// Join and leave events count only for the room this side is in, with SPIDs
					// compared as uint; for example, two joins and then one leave after entering
					// leave the count at 1.
					if ((uint)evtData.JoinEvt.objSPID == (uint)m_roomSpid)
					{
						m_numOfUsersInRoom++;
						if (m_eventHandler.eventJoinRoom != null)
						{
							m_eventHandler.eventJoinRoom(m_roomSpid, evtData.JoinEvt.userSPID, evtData.JoinEvt.userAttr);
						}
					}
					break;
				case SPE_SPCL_CMD.EVT_LEAVE_ROOM:
					if ((uint)evtData.LeaveEvt.objSPID == (uint)m_roomSpid)
					{
						m_numOfUsersInRoom--;
						if (m_eventHandler.eventLeaveRoom != null)
						{
							m_eventHandler.eventLeaveRoom(m_roomSpid, evtData.LeaveEvt.userSPID);
						}
					}
					break;
				// An abort clears the handle and stops polling with false without printing the
				// library's last error.
				case SPE_SPCL_CMD.EVT_ABORT:
					if (m_eventHandler.eventAbort != null)
					{
						m_eventHandler.eventAbort(evtData.AbortEvt.reason);
					}
					m_hdl = SPT_SES.NULL;
					return false;
				}
			}
		}

		/// <summary>
		/// Reads the game data of one channel. A packet from another user starts with the
		/// SP_PAKCET_HEADER written by _makeSendPacket; one from the game server is the bare
		/// payload.
		/// </summary>
		private unsafe void _getGamePacket(int channelNo)
		{
			// Loops until the channel has no more data or the handle is cleared.
			while (!m_hdl.isNull)
			{
				SPS_RECV_INFO info;
				SPE_RETCODE retCode = SphingoApi.spGetGameDataInfo(m_hdl, channelNo, out info);
				// Any answer other than OK, including no data, ends the loop without an error.
				if (retCode != SPE_RETCODE.OK)
				{
					return;
				}
				if (info.datasize > m_distSetting.distRecvBufSize)
				{
					SphingoDebug.LogError("Sphingo receive buffer is overflow.");
					SphingoDebug.Break();
					return;
				}
				int size = SphingoApi.spRecvGameData(m_hdl, channelNo, m_distSetting.distRecvBufSize, m_recvBuf);
				if (size <= 0)
				{
					return;
				}
				byte* buf = (byte*)m_recvBuf;
				// Packets from the known game server carry no header, so they are passed on whole
				// with sequence 0 and id 0.
				if (!m_gsSpid.isNull && (uint)info.srcSPID == (uint)m_gsSpid)
				{
					_receiveData(0u, info.srcSPID, 0, buf, size);
					continue;
				}
				// A user packet shorter than the header is skipped, and the next one is read.
				if (size < sizeof(SP_PAKCET_HEADER))
				{
					SphingoDebug.LogError("Sphingo receive packet is too short.");
					continue;
				}
				SP_PAKCET_HEADER* header = (SP_PAKCET_HEADER*)buf;
				// The header fields arrive in network byte order.
				uint seqNo = SphingoUtil.ConvertNetworkToHostOrderUInt32(header->seqNo);
				int id = SphingoUtil.ConvertNetworkToHostOrderInt32(header->id);
				int dataSize = (int)SphingoUtil.ConvertNetworkToHostOrderUInt32(header->dataSize);
				// The payload length is the header's dataSize, capped at what actually arrived
				// after the header; for example, 100 bytes received with dataSize 200 pass 100
				// minus the header size.
				_receiveData(seqNo, info.srcSPID, id, buf + sizeof(SP_PAKCET_HEADER), Math.Min(dataSize, size - sizeof(SP_PAKCET_HEADER)));
			}
		}

		/// <summary>
		/// Sends to the room (or the lobby when not in a room) as the multicast mode says. The
		/// sequence number reported is the one the packet carries.
		/// </summary>
		private unsafe bool _sendData(object data, int id, SPE_MULTICAST_MODE multicastMode, int channelNo, int dataSize, bool putBuf, out uint seqNo)
		{
			seqNo = m_packetSendSeqNo;
			if (!_prepareSendPacket(data, id, ref dataSize))
			{
				return false;
			}
			// Data goes to the room when this side is in one, otherwise to the lobby. With no
			// handle or no destination, the packet is still built and counted but not sent, and
			// true is returned.
			SPT_SPID destSpid = m_roomSpid.isNull ? m_lobbySpid : m_roomSpid;
			if (m_hdl.isNull || destSpid.isNull)
			{
				return true;
			}
			int size = sizeof(SP_PAKCET_HEADER) + dataSize;
			SPE_RETCODE retCode;
			if (putBuf)
			{
				retCode = SphingoApi.spPutGameData(m_hdl, destSpid, channelNo, m_commonWork.makePacketWork, size, multicastMode);
			}
			else
			{
				retCode = SphingoApi.spSendGameData(m_hdl, destSpid, channelNo, m_commonWork.makePacketWork, size, multicastMode);
			}
			// A failed send counts as an error only when the library also reports a last error;
			// otherwise true is returned.
			if (retCode != SPE_RETCODE.OK && SphingoUtil.CheckSphingoLastError())
			{
				SphingoUtil.PrintSphingoLastError(putBuf ? "spPutGameData()" : "spSendGameData()");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Works like _sendData but sends only to the listed users within the room or lobby; a null
		/// or empty list builds the packet without sending it.
		/// </summary>
		private unsafe bool _sendDataToUsers(object data, int id, SPT_SPID[] userSpids, int channelNo, int dataSize, bool putBuf, out uint seqNo)
		{
			seqNo = m_packetSendSeqNo;
			if (!_prepareSendPacket(data, id, ref dataSize))
			{
				return false;
			}
			SPT_SPID destSpid = m_roomSpid.isNull ? m_lobbySpid : m_roomSpid;
			if (m_hdl.isNull || destSpid.isNull || userSpids == null || userSpids.Length == 0)
			{
				return true;
			}
			int size = sizeof(SP_PAKCET_HEADER) + dataSize;
			SPE_RETCODE retCode;
			// The SPID array is pinned for the native call.
			fixed (SPT_SPID* users = userSpids)
			{
				if (putBuf)
				{
					retCode = SphingoApi.spPutGameDataToUsers(m_hdl, destSpid, channelNo, users, userSpids.Length, m_commonWork.makePacketWork, size);
				}
				else
				{
					retCode = SphingoApi.spSendGameDataToUsers(m_hdl, destSpid, channelNo, users, userSpids.Length, m_commonWork.makePacketWork, size);
				}
			}
			if (retCode != SPE_RETCODE.OK && SphingoUtil.CheckSphingoLastError())
			{
				SphingoUtil.PrintSphingoLastError(putBuf ? "spPutGameDataToUsers()" : "spSendGameDataToUsers()");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Builds the packet as for a send and hands it straight to this side's receive path,
		/// as if it had come back from the room.
		/// </summary>
		private unsafe bool _sendDataLoopback(object data, int id, int dataSize, out uint seqNo)
		{
			seqNo = m_packetSendSeqNo;
			if (!_prepareSendPacket(data, id, ref dataSize))
			{
				return false;
			}
			// The payload starts right after the header in the work area, and the sender is this
			// user's own SPID.
			_receiveData(seqNo, m_userSpid, id, (byte*)m_commonWork.makePacketWork + sizeof(SP_PAKCET_HEADER), dataSize);
			return true;
		}

		/// <summary>
		/// The part every send shares: the size (0 means the marshalled size of the object), the
		/// send notice, the packet in the work area and the statistics.
		/// </summary>
		private bool _prepareSendPacket(object data, int id, ref int dataSize)
		{
			if (m_commonWork.makePacketWork == IntPtr.Zero)
			{
				SphingoDebug.Break();
				return false;
			}
			if (dataSize == 0)
			{
				dataSize = Marshal.SizeOf(data);
			}
			// The send handler sees the data before the packet is built, even if building then
			// fails.
			if (m_eventHandler.eventSendPacket != null)
			{
				m_eventHandler.eventSendPacket(m_packetSendSeqNo, id, data, dataSize);
			}
			if (!_makeSendPacket(data, id, dataSize))
			{
				return false;
			}
			// Only the payload size, not the header, is added to the send statistics.
			m_statisticsMan.sendSumSize += dataSize;
			return true;
		}
	}
}
