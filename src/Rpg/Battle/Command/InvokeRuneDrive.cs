/*
 * Asks GearBurstUtils to enter a rune drive task for one gear burst id on behalf of a living
 * hunter. The gear burst id travels as a full int, while the invoker id is narrowed to an sbyte. A
 * missing or dead invoker makes Apply return without entering anything.
 */
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command {
  public class InvokeRuneDrive : CommandQueue.CommandBase, IBattleCommand {
    private Packet packet = new Packet();

    public int GearBurstId {
      get { return packet.gearBurstId; }
      set { packet.gearBurstId = value; }
    }

    public int InvokerId {
      get { return packet.invokerId; }
      set { packet.invokerId = (sbyte)value; }
    }

    public void Apply(BattleMaster battleMaster) {
      var invoker = battleMaster.GetBattler(InvokerId) as Hunter;
      if(invoker == null || !invoker.Status.IsAlive)
        return;

      // Unlike the multi version, no check here rejects an id of zero or below; whatever is stored
      // is passed on.
      GearBurstUtils.EntryRuneDriveTask(battleMaster, invoker, GearBurstId);
    }

    public void Execute(BattleMaster battleMaster) {
      if(!IsApplied) {
        IsApplied = true;
        Apply(battleMaster);
      }
    }

    public void SendPacket(BattleMaster battleMaster) {
      battleMaster.SendData(4003,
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
      return ExportPacket(4003, chunkBuff, dataSize, Marshal.SizeOf(packet), (chunkSize) => {
        fixed(byte* ptr = &chunkBuff[chunkSize])
          *(Packet*)ptr = packet;
      });
    }

    /// <summary>
    /// An int then an sbyte gives 5 bytes of data, padded to 8 for Marshal.SizeOf.
    /// </summary>
    private struct Packet {
      public int gearBurstId;
      public sbyte invokerId;
    }
  }
}
