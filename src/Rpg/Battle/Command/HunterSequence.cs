/*
 * Starts a hunter's attack sequence from two bi-attack indices and a combo count carried in the
 * packet. Apply records the combo count on any living hunter, and it switches to the sequence
 * state only when the action policy allows cancelling. The result of that sequence arrives later
 * through a separate result command, which only takes effect while the hunter is still in this
 * state.
 */
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command {
  public class HunterSequence : CommandQueue.CommandBase, IBattleCommand {
    private Packet packet = new Packet();

    /// <summary>
    /// Each get builds a new tuple from the two ints, so changing the returned tuple does not
    /// change the packet; a null value on set throws.
    /// </summary>
    public Tuple<int, int> BiAttackIndex {
      get { return new Tuple<int, int>(packet.biAttackIndex1, packet.biAttackIndex2); }
      set {
        packet.biAttackIndex1 = value.Value1;
        packet.biAttackIndex2 = value.Value2;
      }
    }

    public int Id {
      get { return packet.id; }
      set { packet.id = (sbyte)value; }
    }

    public int ComboCount {
      get { return packet.comboCount; }
      // Narrowed to sbyte, so a combo count above 127 wraps to a negative number.
      set { packet.comboCount = (sbyte)value; }
    }

    public void Apply(BattleMaster battleMaster) {
      var hunter = battleMaster.GetBattler(Id) as Hunter;

      if(hunter != null && hunter.Status.IsAlive) {
        var status = hunter.Status;
        // Stored before the policy check, so a blocked sequence still overwrites FirstComboCount.
        status.FirstComboCount = ComboCount;

        if((status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0) {
          hunter.SetState(battleMaster, Hunters.State.OnSequence, BiAttackIndex);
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
      battleMaster.SendData(2014,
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
      return ExportPacket(2014, chunkBuff, dataSize, Marshal.SizeOf(packet), (chunkSize) => {
        fixed(byte* ptr = &chunkBuff[chunkSize])
          *(Packet*)ptr = packet;
      });
    }

    /// <summary>
    /// Only the two indices, id and comboCount have properties; the other fields move only when
    /// OnReceive copies a whole packet in.
    /// </summary>
    private struct Packet {
      public int biAttackIndex1;
      public int biAttackIndex2;

      public sbyte id;
      public sbyte comboCount;
      public bool isNpc;
      public sbyte atk1;
      public sbyte atk2;
      public sbyte atk3;
      public sbyte atk4;
      public sbyte atk5;
    }
  }
}
