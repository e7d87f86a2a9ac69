/*
 * Moves a living hunter into the skill-select state with the chosen selection id, unless
 * NoCancelAction is set in its action policy. Both ids are sbytes, making a two-byte payload, and
 * Execute runs Apply once per instance.
 */
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command {
  public class HunterSkillSelect : CommandQueue.CommandBase, IBattleCommand {
    private Packet packet = new Packet();

    public int Id {
      get { return packet.id; }
      set { packet.id = (sbyte)value; }
    }

    public int SelectId {
      get { return packet.selectId; }
      // Values outside -128 to 127 wrap; 130 reads back as -126.
      set { packet.selectId = (sbyte)value; }
    }

    public void Apply(BattleMaster battleMaster) {
      var hunter = battleMaster.GetBattler(Id) as Hunter;
      if(hunter != null && hunter.Status.IsAlive && (hunter.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0) {
        // SelectId is handed to SetState as its extra argument; nothing else from the packet is
        // used.
        hunter.SetState(battleMaster, Hunters.State.OnSkillSelect, SelectId);
      }
    }

    public void Execute(BattleMaster battleMaster) {
      if(!IsApplied) {
        IsApplied = true;
        Apply(battleMaster);
      }
    }

    public void SendPacket(BattleMaster battleMaster) {
      battleMaster.SendData(2016,
        packet, Marshal.SizeOf(packet));
    }

    public void OnReceive(BattleMaster battleMaster, int dataSize, ref IntPtr dataPtr) {
      // A short buffer leaves the old selection in place and does not mark the command dirty.
      if(dataSize < Marshal.SizeOf(typeof(Packet)))
        return;
      var receivePacket = (Packet)Marshal.PtrToStructure(dataPtr, typeof(Packet));

      packet = receivePacket;
      IsDirty = true;
    }

    public unsafe int ExportPacketData(byte[] chunkBuff, int dataSize) {
      return ExportPacket(2016, chunkBuff, dataSize, Marshal.SizeOf(packet), (chunkSize) => {
        fixed(byte* ptr = &chunkBuff[chunkSize])
          *(Packet*)ptr = packet;
      });
    }

    private struct Packet {
      public sbyte id;
      public sbyte selectId;
    }
  }
}
