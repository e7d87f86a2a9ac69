/*
 * Applies one tolerance increase to all five elemental tolerances of a hunter and carries the
 * values as a fixed-layout struct over the network. The properties read and write the private
 * packet directly, so whatever was set last is what SendPacket or ExportPacketData emits.
 * OnReceive replaces the whole packet before Apply reads it. Apply adds the same value and
 * duration under the fire, water, wood, light and dark factors.
 */
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command {
  public class HunterMultiBuffToleranceUpAll : CommandQueue.CommandBase, IBattleCommand {
    private Packet packet = new Packet();

    public long EffectValue {
      get { return packet.effectValue; }
      set { packet.effectValue = value; }
    }

    public float EffectTime {
      get { return packet.effectTime; }
      set { packet.effectTime = value; }
    }

    public int AffecterId {
      get { return packet.affecterId; }
      // Ids are narrowed to sbyte, so only -128 to 127 survive; setting 200 reads back as -56.
      set { packet.affecterId = (sbyte)value; }
    }

    public int TargetId {
      get { return packet.targetId; }
      set { packet.targetId = (sbyte)value; }
    }

    public void Apply(BattleMaster battleMaster) {
      var hunter = battleMaster.GetBattler(TargetId) as Hunter;
      // A target that is not a Hunter, or that is dead, gets none of the five buffs, and the
      // command ends without any other effect.
      if(hunter != null && hunter.Status.IsAlive) {
        hunter.MultiBuff.Add(Hunter.MultiBuffFactor.FireToleranceUp, EffectValue, EffectTime);
        hunter.MultiBuff.Add(Hunter.MultiBuffFactor.WaterToleranceUp, EffectValue, EffectTime);
        hunter.MultiBuff.Add(Hunter.MultiBuffFactor.WoodToleranceUp, EffectValue, EffectTime);
        hunter.MultiBuff.Add(Hunter.MultiBuffFactor.LightToleranceUp, EffectValue, EffectTime);
        hunter.MultiBuff.Add(Hunter.MultiBuffFactor.DarkToleranceUp, EffectValue, EffectTime);
      }
    }

    public void SendPacket(BattleMaster battleMaster) {
      // The same code appears in ExportPacketData, so keep the two in step.
      battleMaster.SendData(1029,
        packet, Marshal.SizeOf(packet));
    }

    public void OnReceive(BattleMaster battleMaster, int dataSize, ref IntPtr dataPtr) {
      // Data shorter than the struct is ignored whole, leaving the previous packet and IsDirty
      // untouched.
      if(dataSize < Marshal.SizeOf(typeof(Packet)))
        return;
      var receivePacket = (Packet)Marshal.PtrToStructure(dataPtr, typeof(Packet));

      packet = receivePacket;
      IsDirty = true;
    }

    public unsafe int ExportPacketData(byte[] chunkBuff, int dataSize) {
      return ExportPacket(1029, chunkBuff, dataSize, Marshal.SizeOf(packet), (chunkSize) => {
        // fixed pins chunkBuff so the pointer stays valid while the struct is written raw at index
        // chunkSize, the offset the callback receives.
        fixed(byte* ptr = &chunkBuff[chunkSize])
          *(Packet*)ptr = packet;
      });
    }

    /// <summary>
    /// Pack = 4 with a long, a float and two sbytes gives 14 bytes of fields, rounded up to 16 for
    /// Marshal.SizeOf and for the receive length check.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    private struct Packet {
      public long effectValue;
      public float effectTime;
      public sbyte affecterId;
      public sbyte targetId;
    }
  }
}
