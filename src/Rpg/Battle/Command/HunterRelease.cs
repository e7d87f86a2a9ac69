/*
 * Releases a charged attack. The received grade is stored as the hunter's attack grade, and the
 * hunter enters the attack state using the bi-attack index already held in its status. The id and
 * grade are the whole two-byte payload, and Execute runs Apply at most once per instance.
 */
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command {
  public class HunterRelease : CommandQueue.CommandBase, IBattleCommand {
    private Packet packet = new Packet();

    public int Id {
      get { return packet.id; }
      set { packet.id = (sbyte)value; }
    }

    public int Grade {
      get { return packet.grade; }
      // A grade outside -128 to 127 wraps when narrowed; 128 reads back as -128.
      set { packet.grade = (sbyte)value; }
    }

    public void Apply(BattleMaster battleMaster) {
      var hunter = battleMaster.GetBattler(Id) as Hunter;
      if(hunter != null && hunter.Status.IsAlive) {
        var status = hunter.Status;
        // When NoCancelAction is set, neither the grade nor the state changes, so a blocked
        // release leaves the previous AttackGrade in place.
        if((status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0) {
          status.AttackGrade = Grade;
          // The index comes from the status, not from the packet, so the packet can only choose
          // the grade.
          hunter.SetState(battleMaster, Hunters.State.OnAttack, status.BiAttackIndex);
        }
      }
    }

    public void Execute(BattleMaster battleMaster) {
      if(!IsApplied) {
        IsApplied = true;
        Apply(battleMaster);
      }
    }

    public void SendPacket(BattleMaster battleMaster) {
      battleMaster.SendData(2007,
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
      return ExportPacket(2007, chunkBuff, dataSize, Marshal.SizeOf(packet), (chunkSize) => {
        fixed(byte* ptr = &chunkBuff[chunkSize])
          *(Packet*)ptr = packet;
      });
    }

    private struct Packet {
      public sbyte id;
      public sbyte grade;
    }
  }
}
