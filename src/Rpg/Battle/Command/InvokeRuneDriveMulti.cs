/*
 * Enters up to four rune drive tasks for one hunter from a single command. SetParam copies the ids
 * into four fixed int fields plus the invoker id, because the struct sent over the network cannot
 * hold a variable array. The private getters rebuild an array from those fields. Apply skips ids
 * that are zero or below, so empty slots enter nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command {
  public class InvokeRuneDriveMulti : CommandQueue.CommandBase, IBattleCommand {
    public const int ArraySize = 4;
    private Packet packet = new Packet();

    /// <summary>
    /// 発動するギアバーストのIDを格納した配列
    /// </summary>
    private int[] GearBurstId {
      get {
        return new int[] {
          packet.gearBurstId1,
          packet.gearBurstId2,
          packet.gearBurstId3,
          packet.gearBurstId4 };
      }
    }

    /// <summary>
    /// ギアバーストを発生させるハンターのID
    /// </summary>
    private int InvokerId {
      get { return packet.invokerId; }
    }

    /// <summary>
    /// パラメータセット
    /// </summary>
    /// <param name="hunterId">ハンターID</param>
    /// <param name="gearBurstId">ギアバーストIDを格納した配列。要素数<see cref="ArraySize"/></param>
    public void SetParam(int hunterId, int[] gearBurstId) {
      // A null gearBurstId throws at the Length check.
      int[] gearId = null;

      // 任意の数が配列に入ってくるため、要素数>=ArraySizeであることを保障する
      if(gearBurstId.Length < ArraySize) {
        // Shorter input is copied into a zero-filled array: {7, 9} becomes {7, 9, 0, 0}, and Apply
        // later skips the zeros.
        gearId = new int[ArraySize];
        for(int i = 0; i < gearBurstId.Length; ++i) {
          gearId[i] = gearBurstId[i];
        }
      } else {
        // Longer input is used as is; only its first four entries reach the packet, so a fifth id
        // is dropped.
        gearId = gearBurstId;
      }

      // The hunter id is narrowed to sbyte like the other commands' ids.
      packet.invokerId = (sbyte)hunterId;
      packet.gearBurstId1 = gearId[0];
      packet.gearBurstId2 = gearId[1];
      packet.gearBurstId3 = gearId[2];
      packet.gearBurstId4 = gearId[3];
    }

    public void Apply(BattleMaster battleMaster) {
      var invoker = battleMaster.GetBattler(InvokerId) as Hunter;
      if(invoker == null || !invoker.Status.IsAlive)
        return;

      // The getter allocates a new array on each call, so it is read once into a local before the
      // loop.
      var gearBurstIdList = GearBurstId;
      for(int i = 0; i < gearBurstIdList.Length; ++i) {
        var geatBurstId = gearBurstIdList[i];
        // Ids are entered in slot order, first to fourth, and a zero or negative slot is skipped
        // without stopping the loop.
        if(0 < geatBurstId)
          GearBurstUtils.EntryRuneDriveTask(battleMaster, invoker, geatBurstId);
      }
    }

    public void Execute(BattleMaster battleMaster) {
      if(!IsApplied) {
        IsApplied = true;
        Apply(battleMaster);
      }
    }

    public void SendPacket(BattleMaster battleMaster) {
      battleMaster.SendData(4004,
        packet, Marshal.SizeOf(packet));
    }

    public void OnReceive(BattleMaster battleMaster, int dataSize, ref IntPtr dataPtr) {
      if(dataSize < Marshal.SizeOf(typeof(Packet)))
        return;
      var receivePacket = (Packet)Marshal.PtrToStructure(dataPtr, typeof(Packet));

      packet = receivePacket;
      IsDirty = true;
    }

    public unsafe int ExportPacketData(byte[] chunkBuff, int dataSize) {
      return ExportPacket(4004, chunkBuff, dataSize, Marshal.SizeOf(packet), (chunkSize) => {
        fixed(byte* ptr = &chunkBuff[chunkSize])
          *(Packet*)ptr = packet;
      });
    }

    /// <summary>
    /// Four ints and an sbyte give 17 bytes of data, padded to 20 for Marshal.SizeOf.
    /// </summary>
    private struct Packet {
      public int gearBurstId1;
      public int gearBurstId2;
      public int gearBurstId3;
      public int gearBurstId4;
      public sbyte invokerId;
    }
  }
}
