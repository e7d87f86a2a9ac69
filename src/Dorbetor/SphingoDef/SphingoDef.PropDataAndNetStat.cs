/*
 * Two data structs with no logic of their own. SPS_PROP_DATA pairs a one-byte type, a reserved
 * byte and a 16-bit length with an SPS_PROP_DATA_DATA payload. tagEsctpNetStat holds a run of
 * unsigned counters followed by signed timing, error and queue values.
 */
using System;
using System.Runtime.InteropServices;

using Dorbetor.SphingoDef;

namespace Dorbetor.SphingoDef
{
    public struct SPS_PROP_DATA
    {
        public byte type;
        public byte reserved;
        /// <summary>
        /// Length is a signed short, so any value above 32767 reads as negative.
        /// </summary>
        public short length;
        public SPS_PROP_DATA_DATA data;
    }

    public struct tagEsctpNetStat
    {
        public uint SendAllocFailed;
        public uint RecvAllocFailed;
        public uint ReliableSent;
        public uint ReliableReceived;
        public uint UnreliableSent;
        public uint UnreliableReceived;
        public uint SackReceived;
        public uint SackSend;
        public uint FragmReceived;
        public uint PeerRwndOver;
        public uint ActiveAborts;
        public uint PassiveAborts;
        public uint FastRetranses;
        public uint TimerRetranses;
        public uint InitTimeover;
        public uint CookEchoTimeover;
        public uint ShutdownTimeover;
        public uint RetransTimeover;
        public uint ShutAckTimeover;
        public uint MaxGaps;
        public uint GapOverflow;
        public uint DupTsn;
        public uint AbandonedSend;
        public uint AbandonedRecv;
        public uint IllegalPktRecv;
        public uint IllegalPktSend;
        public uint RelOedererErr;
        public uint UnrelOedererErr;
        /// <summary>
        /// From here most fields are signed ints, so unlike the counters above they can hold
        /// negative values.
        /// </summary>
        public int RTTMax;
        public int RTTMin;
        public uint AssocEstablishedCnt;
        public int LastError;
        public int RTO;
        public int RTOMax;
        public int RTOMin;
        public int TxQnum;
        public int TxQsize;
        public int BndlQnum;
        public int BndlQsize;
        public int ReTxQnum;
        public int ReTxQsize;
        public int RaQnum;
        public int RaQsize;
    }
}
