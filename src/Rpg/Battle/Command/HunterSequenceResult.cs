/*
 * Delivers the outcome of a hunter's attack sequence, as a result code and value, to the hunter
 * through a named message. The message is sent only while the hunter is alive and its NowState
 * equals OnSequence, so a result that arrives after the sequence ends is dropped.
 */
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command {
  public class HunterSequenceResult : CommandQueue.CommandBase, IBattleCommand {
    private Packet packet = new Packet();

    public int Id {
      get { return packet.id; }
      set { packet.id = (sbyte)value; }
    }

    public int ResCode {
      get { return packet.resCode; }
      set { packet.resCode = (sbyte)value; }
    }

    public int ResValue {
      get { return packet.resValue; }
      // Narrowed to short, so 40000 is stored as -25536.
      set { packet.resValue = (short)value; }
    }

    public void Apply(BattleMaster battleMaster) {
      var hunter = battleMaster.GetBattler(Id) as Hunter;
      if(hunter != null && hunter.Status.IsAlive && string.Equals(hunter.NowState, Hunters.State.OnSequence)) {
        // The arguments are passed in the order battleMaster, hunter, code, value, which the
        // OnSequenceResult receiver must match.
        hunter.SendMessage("OnSequenceResult", new object[] { battleMaster, hunter, ResCode, ResValue });
      }
    }

    public void Execute(BattleMaster battleMaster) {
      if(!IsApplied) {
        IsApplied = true;
        Apply(battleMaster);
      }
    }

    public void SendPacket(BattleMaster battleMaster) {
      battleMaster.SendData(2015,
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
      return ExportPacket(2015, chunkBuff, dataSize, Marshal.SizeOf(packet), (chunkSize) => {
        fixed(byte* ptr = &chunkBuff[chunkSize])
          *(Packet*)ptr = packet;
      });
    }

    /// <summary>
    /// Two sbytes then a short fill exactly four bytes with no padding.
    /// </summary>
    private struct Packet {
      public sbyte id;
      public sbyte resCode;
      public short resValue;
    }
  }
}
