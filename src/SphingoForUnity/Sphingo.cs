/*
 * Declares fixed binary layouts and state codes for use with unmanaged code. Explicit offsets and
 * Size values pin each struct to an exact byte image, so field positions must not move. SPS_TMROBJ
 * records link into a doubly linked list through raw pointers. SP_PAKCET_HEADER and spSockAddrIn
 * are 16-byte records, and the enums give connection targets and progress states.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using UnityEngine;

namespace SphingoForUnity
{
    // 通知物の管理構造体
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 32)]
    public unsafe struct SPS_TMROBJ
    {
        [FieldOffset(0)]public SPS_TMROBJ *nextH;  // 予約中のオブジェクトの双方向リスト
        [FieldOffset(4)]public SPS_TMROBJ *prevH;  // 予約中のオブジェクトの双方向リスト
        [FieldOffset(8)]public uint queToCount;                    // タイマーキュー初期登録値 SpQueToRequest() で指定されたタイマーカウント値
        [FieldOffset(12)]public uint remainCount;                   // タイマーキュー内でのタイマーカウント残り
        [FieldOffset(16)]public int stat;                          // 現在の状態 SPE_TMROBJ_XXXX
        [FieldOffset(20)]public IntPtr func;                         // 実行中に呼ぶ関数
        [FieldOffset(24)]public IntPtr obj;                         // func に引渡す引数
        [FieldOffset(28)]public short queNum;                        // 予約しているキュー。0開始。
        [FieldOffset(30)]public ushort magic;                         // 確認マジック値
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 4)]
    public struct SPT_PINGHANDLE
    {
        /// <summary>
        /// Kept private, so managed code can only copy the 4-byte handle as a whole value.
        /// </summary>
        uint buf;
    }

    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 16)]
    public unsafe struct SP_PAKCET_HEADER
    {
        [FieldOffset(0)]public uint seqNo;
        [FieldOffset(4)]public uint dataSize;
        [FieldOffset(8)]public int id;
        /// <summary>
        /// One int fills bytes 12 to 15, bringing the header to its declared 16 bytes.
        /// </summary>
        [FieldOffset(12)]public fixed int padding[1];
    }

    public enum SpConnectionServer
    {
        Login,
        Matching,
    }

    public enum SpDistStat
    {
        /// <summary>
        /// With Fail at -1 the rest count from 0, so JoinToDistributor is 0 and Logout is 8.
        /// </summary>
        Fail = -1,
        JoinToDistributor,
        InDistributor,
        JoinToLobby,
        InLobby,
        JoinToRoom,
        InRoom,
        LeaveFromRoom,
        LeaveFromLobby,
        Logout,
    }

    public enum SpLoginStat
    {
        Fail = -1,
        OK,
        Busy,
        Logout,
    }

    [Serializable]
    public struct SphingoStatistics
    {
        public SPS_STATISTICS lowStatistics;
        public int recvSizePerSec;
        public int sendSizePerSec;
        public int recvPeakSizePerSec;
        public int sendPeakSizePerSec;
    }

    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 16)]
    public unsafe struct spSockAddrIn
    {
        [FieldOffset(0)]public short sin_family;
        [FieldOffset(2)]public ushort sin_port;
        [FieldOffset(4)]public spInAddr sin_addr;
        /// <summary>
        /// Eight bytes pad the address to 16 bytes, matching the sockaddr_in layout.
        /// </summary>
        [FieldOffset(8)]public fixed sbyte sin_zero[8];
    }
}
