/*
 * Holds the callbacks a Sphingo client uses: delegate types for abort, room join and leave,
 * attribute, property, query and matching results, command results, events and packet send and
 * receive, plus one distributor-selection function. Each callback sits in a private event field
 * behind a public property of the plain delegate type. Assigning with = replaces whatever was
 * stored, while += on the property reads, combines and writes back, so handlers accumulate. The
 * class only stores these delegates and contains no code that invokes them, so a slot stays null
 * until something is assigned.
 */
using UnityEngine;
using System;

#region SphingoEventhandler
namespace SphingoForUnity
{
    /// <summary>
    /// Sphingo用のコールバック群を提供するクラス
    /// </summary>
    public class SphingoEventhandler
    {
        #region Delegate定義
        /// <summary>
        /// 中断通知を受けた際に呼ばれるデリゲートの型
        /// </summary>
        public delegate void DelegateAbort(SPE_ABORT_REASON reason);

        /// <summary>
        /// 参加処理が正常終了したときに呼ばれるデリゲートの型
        /// </summary>
        public delegate void DelegateJoinRoom(SPT_SPID roomSpid, SPT_SPID userSpid, SPT_ATTRIB userAttr);

        /// <summary>
        /// 退室が行われたときに呼ばれるデリゲートの型
        /// </summary>
        public delegate void DelegateLeaveRoom(SPT_SPID roomSpid, SPT_SPID userSpid);

        /// <summary>
        /// 属性を受信したときに呼ばれるデリゲートの型
        /// </summary>
        public delegate void DelegateReceiveAttribute(SPE_SPCL_CMD cmdNo, ref SPS_RECV_GET_ATTR_RES result);

        /// <summary>
        /// API処理の完了通知を受けたときに呼ばれるデリゲートの型
        /// </summary>
        public delegate void DelegateReceiveCommandResult(ref SPS_RECV_INFO cmdInfo, ref SPS_RECV_RES_UNION cmdResult);

        /// <summary>
        /// イベントを受信したときに呼ばれるデリゲートの型
        /// </summary>
        public delegate void DelegateReceiveEvent(ref SPS_RECV_INFO evtInfo, ref SPS_RECV_EVT_DATA evtData);

        /// <summary>
        /// プロパティ一括取得結果を受信したときに呼ばれるデリゲートの型
        /// </summary>
        public delegate void DelegateReceiveGatherProparties(SPE_SPCL_CMD cmdNo, ref SPS_RECV_GATHER_PROP_RES result);

        /// <summary>
        /// マッチング結果を受信したときに呼ばれるデリゲートの型
        /// </summary>
        public delegate void DelegateReceiveMatchingResult(ref SPS_RECV_MATCHING_RESULT result);

        /// <summary>
        /// パケットを受信したときに呼ばれるデリゲートの型
        /// </summary>
        public delegate void DelegateReceivePacket(UInt32 seqNo, SPT_SPID senderSpid, int id, IntPtr data, int dataSize);

        /// <summary>
        /// プロパティを受信したときに呼ばれるデリゲートの型
        /// </summary>
        public delegate void DelegateReceiveProparty(SPE_SPCL_CMD cmdNo, ref SPS_RECV_GETSET_PROP_RES result);

        /// <summary>
        /// 分配サーバへクエリ発行結果を受信したときに呼ばれるデリゲートの型
        /// </summary>
        public delegate void DelegateReceiveQueryResult(SPE_SPCL_CMD cmdNo, ref SPS_RECV_QUERY_RES result, int resultCount,
            SPT_SPID[] spidArray, SPT_ATTRIB[] attrArray);

        /// <summary>
        /// 分配サーバを決定するデリゲートの型
        /// </summary>
        public delegate int DelegateSelectDistributor(SPS_RECV_LOGIN_DIST_RES[] distList, int distCount);

        /// <summary>
        /// パケット送信したときに呼ばれるデリゲートの型
        /// </summary>
        public delegate void DelegateSendPacket(UInt32 seqNo, int id, System.Object data, int dataSize);
        #endregion

        #region メンバ変数
        /// <summary>
        /// This is the only slot whose delegate returns a value. If several handlers are combined
        /// into it, a call returns only the last handler's result, so assign it with = rather than
        /// +=.
        /// </summary>
        private DelegateSelectDistributor m_funcSelectDistributor;
        #endregion

        #region プロパティ郡
        /// <summary>
        /// This is a plain get and set, so assigning a new function replaces the previous one.
        /// </summary>
        public DelegateSelectDistributor funcSelectDistributor
        {
            get { return m_funcSelectDistributor; }
            set { m_funcSelectDistributor = value; }
        }

        /// <summary>
        /// Inside the class an event field can be read and written like an ordinary delegate field,
        /// which lets the property below hand it out and overwrite it directly.
        /// </summary>
        private event DelegateReceiveMatchingResult m_eventReceiveMatchingResult;
        public DelegateReceiveMatchingResult eventReceiveMatchingResult
		{
            // This returns null until a handler is assigned, so code that invokes it must check
            // for null first.
            get { return m_eventReceiveMatchingResult; }
            set { m_eventReceiveMatchingResult = value; }
		}

        private event DelegateReceiveCommandResult m_eventReceiveCmdResult;
        public DelegateReceiveCommandResult eventReceiveCmdResult
        {
            get { return m_eventReceiveCmdResult; }
            set { m_eventReceiveCmdResult = value; }
        }

        /// <summary>
        /// The event slot receives its info and data structs by ref, so a handler can change the
        /// caller's copies.
        /// </summary>
        private event DelegateReceiveEvent m_eventReceive;
        public DelegateReceiveEvent eventReceive
        {
            get { return m_eventReceive; }
            set { m_eventReceive = value; }
        }

        private event DelegateJoinRoom m_eventJoinRoom;
        public DelegateJoinRoom eventJoinRoom
        {
            get { return m_eventJoinRoom; }
            set { m_eventJoinRoom = value; }
        }

        private event DelegateLeaveRoom m_eventLeaveRoom;
        public DelegateLeaveRoom eventLeaveRoom
		{
            get { return m_eventLeaveRoom; }
            set { m_eventLeaveRoom = value; }
		}

        private event DelegateAbort m_eventAbort;
        public DelegateAbort eventAbort
        {
            get { return m_eventAbort; }
            set { m_eventAbort = value; }
        }

        /// <summary>
        /// The payload arrives as a raw IntPtr plus a byte count. Reading it needs Marshal or
        /// unsafe code and must stay within dataSize bytes.
        /// </summary>
        private event DelegateReceivePacket m_eventReceivePacket;
        public DelegateReceivePacket eventReceivePacket
        {
            get { return m_eventReceivePacket; }
            set { m_eventReceivePacket = value; }
        }

        /// <summary>
        /// Unlike the receive side, outgoing data is passed as a managed object rather than a
        /// pointer.
        /// </summary>
        private event DelegateSendPacket m_eventSendPacket;
        public DelegateSendPacket eventSendPacket
        {
            get { return m_eventSendPacket; }
            set { m_eventSendPacket = value; }
        }

        /// <summary>
        /// The handler gets a count next to the SPID and attribute arrays, plus the result struct
        /// by ref.
        /// </summary>
        private event DelegateReceiveQueryResult m_eventReceiveQueryResult;
        public DelegateReceiveQueryResult eventReceiveQueryResult
        {
            get { return m_eventReceiveQueryResult; }
            set { m_eventReceiveQueryResult = value; }
        }

        private event DelegateReceiveAttribute m_eventReceiveAttr;
        public DelegateReceiveAttribute eventReceiveAttr
        {
            get { return m_eventReceiveAttr; }
            set { m_eventReceiveAttr = value; }
        }

        private event DelegateReceiveProparty m_eventReceiveProp;
        public DelegateReceiveProparty eventReceiveProp
        {
            get { return m_eventReceiveProp; }
            set { m_eventReceiveProp = value; }
        }

        private event DelegateReceiveGatherProparties m_eventReceiveGatherProps;
        /// <summary>
        /// This property follows the same replace-on-set pattern as every other slot in this class.
        /// </summary>
        public DelegateReceiveGatherProparties eventReceiveGatherProps
        {
            get { return m_eventReceiveGatherProps; }
            set { m_eventReceiveGatherProps = value; }
        }
        #endregion
    }
}
#endregion
