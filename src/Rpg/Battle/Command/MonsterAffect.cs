/*
 * Runs the affects of one affect record on behalf of a monster. The target type in the packet
 * chooses between a single dispatch and a dispatch to all hunters. The record is looked up by
 * AffectRef, and every affect in it goes through the battle's affect dispatcher with the same
 * Roulette value. If any dispatched affect has affectId 16, the field view shakes once after all
 * of them are dispatched.
 */
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command {
  public class MonsterAffect : CommandQueue.CommandBase, IBattleCommand {
    private Packet packet = new Packet();

    public int AffectRef {
      get { return packet.affectRef; }
      set { packet.affectRef = value; }
    }

    public int Roulette {
      get { return packet.roulette; }
      set { packet.roulette = (short)value; }
    }

    public int AffecterId {
      get { return packet.affecterId; }
      set { packet.affecterId = (sbyte)value; }
    }

    public int TargetType {
      get { return packet.affectTarget; }
      set { packet.affectTarget = (sbyte)value; }
    }

    public void Apply(BattleMaster battleMaster) {
      // The affecter must resolve to a Monster; an id that resolves to a hunter ends the command.
      var monster = battleMaster.GetBattler(AffecterId) as Monster;
      if(monster == null)
        return;

      var affectData = Rpg.Battle.Data.AffectBaseData.Instance.GetAffectData(AffectRef);
      // An unknown AffectRef dispatches nothing and causes no shake.
      if(affectData == null)
        return;

      var dispatcher = battleMaster.AffectDp;
      bool shakeCam = false;
      // Only target types 2 and 3 dispatch anything; any other value skips both loops, leaves
      // shakeCam false and so does nothing.
      switch(TargetType) {
        case 2: // ハンター一人取り付き系
          foreach(var affect in affectData.affects) {
            if(affect.parameter.affectId == 16)
              shakeCam = true;
            // The monster is passed in both battler arguments, and the flag is false for every
            // affect.
            dispatcher.Dispatch(battleMaster, monster, monster, Roulette, affect.parameter, false);
          }
          break;
        case 3: // ハンター全員取り付き系もここで管理
          foreach(var affect in affectData.affects) {
            if(affect.parameter.affectId == 16)
              shakeCam = true;
            dispatcher.DispatchMonsterAll(battleMaster, monster, Roulette, affect.parameter);
          }
          break;
      }

      // カメラ揺れ
      if(shakeCam) {
        // Several matching affects still cause one shake, since the flag is only tested after the
        // switch.
        battleMaster.FieldView.StartShake(Rpg.Battle.Data.ShakeCamBaseData.Instance.GetShakeCamSpec("quake"));
      }
    }

    public void Execute(BattleMaster battleMaster) {
      if(!IsApplied) {
        IsApplied = true;
        Apply(battleMaster);
      }
    }

    public void SendPacket(BattleMaster battleMaster) {
      battleMaster.SendData(3001,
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
      return ExportPacket(3001, chunkBuff, dataSize, Marshal.SizeOf(packet), (chunkSize) => {
        fixed(byte* ptr = &chunkBuff[chunkSize])
          *(Packet*)ptr = packet;
      });
    }

    /// <summary>
    /// An int, a short and two sbytes fill exactly 8 bytes with no padding.
    /// </summary>
    private struct Packet {
      public int affectRef;
      public short roulette;
      public sbyte affecterId;
      public sbyte affectTarget;
    }
  }
}
