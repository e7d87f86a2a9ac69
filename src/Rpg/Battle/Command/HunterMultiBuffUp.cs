/*
 * Adds one multi-buff factor to a hunter for a set time. The factor, value, duration and both ids
 * sit in one struct that is also the network payload. Properties map straight onto that struct, so
 * SendPacket and ExportPacketData emit whatever was set last, or whatever OnReceive copied in.
 */
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command {
  public class HunterMultiBuffUp : CommandQueue.CommandBase, IBattleCommand {
    private Packet packet = new Packet();

    public long EffectValue {
      get { return packet.effectValue; }
      set { packet.effectValue = value; }
    }

    public float EffectTime {
      get { return packet.effectTime; }
      set { packet.effectTime = value; }
    }

    /// <summary>
    /// The factor travels as a short, so the enum value must fit -32768 to 32767 to round-trip.
    /// </summary>
    public Hunter.MultiBuffFactor Factor {
      get { return (Hunter.MultiBuffFactor)packet.factor; }
      set { packet.factor = (short)value; }
    }

    public int AffecterId {
      get { return packet.affecterId; }
      set { packet.affecterId = (sbyte)value; }
    }

    public int TargetId {
      get { return packet.targetId; }
      set { packet.targetId = (sbyte)value; }
    }

    public void Apply(BattleMaster battleMaster) {
      var hunter = battleMaster.GetBattler(TargetId) as Hunter;
      if(hunter != null && hunter.Status.IsAlive) {
        // Only the stored Factor is added, unlike the all-tolerance command, which adds five
        // factors with the same value.
        hunter.MultiBuff.Add(Factor, EffectValue, EffectTime);
      }
    }

    public void SendPacket(BattleMaster battleMaster) {
      battleMaster.SendData(1027,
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
      return ExportPacket(1027, chunkBuff, dataSize, Marshal.SizeOf(packet), (chunkSize) => {
        fixed(byte* ptr = &chunkBuff[chunkSize])
          *(Packet*)ptr = packet;
      });
    }

    /// <summary>
    /// Field order gives offsets 0, 8, 12, 14 and 15, a 16-byte struct under default sequential
    /// layout.
    /// </summary>
    private struct Packet {
      public long effectValue;
      public float effectTime;
      public short factor;
      public sbyte affecterId;
      public sbyte targetId;
    }
  }
}
