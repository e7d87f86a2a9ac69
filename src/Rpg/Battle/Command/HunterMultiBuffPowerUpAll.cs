/*
 * Grants a living Hunter the same power-up on all five elements. The packet carries an effect
 * value, an effect time, an affecter id and a target id, and it travels as message 1028. Apply
 * adds five entries to the target's MultiBuff, one per element, each with EffectValue and
 * EffectTime.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command
{
	public class HunterMultiBuffPowerUpAll : CommandQueue.CommandBase, IBattleCommand
	{
		/// <summary>
		/// With Pack = 4 the fields take 8+4+1+1 = 14 bytes, which is rounded up to 16.
		/// </summary>
		[StructLayout (LayoutKind.Sequential, Pack = 4)]
		struct Packet
		{
			public long effectValue;
			public float effectTime;
			public sbyte affecterId;
			public sbyte targetId;
		}
		
		Packet packet = new Packet ();

		public long EffectValue {
			get { return packet.effectValue; }
			set { packet.effectValue = value; }
		}

		/// <summary>
		/// EffectTime travels as a 4-byte float, so it keeps only about seven significant digits.
		/// </summary>
		public float EffectTime {
			get { return packet.effectTime; }
			set { packet.effectTime = value; }
		}

		public int AffecterId {
			get { return (int)packet.affecterId; }
			set { packet.affecterId = (sbyte)value; }
		}
		
		public int TargetId {
			get { return (int)packet.targetId; }
			set { packet.targetId = (sbyte)value; }
		}

		public void Apply (BattleMaster battleMaster)
		{
			// The buff goes to TargetId, and a target that is missing, not a Hunter or dead
			// receives nothing.
			Hunter hunter = battleMaster.GetBattler (TargetId) as Hunter;
			if (hunter != null && hunter.Status.IsAlive) {
				// The five calls share one value and one duration, so each element gets an
				// identical boost; for example, EffectValue 20 with EffectTime 10.5 yields five
				// entries of 20 for 10.5.
				hunter.MultiBuff.Add(Hunter.MultiBuffFactor.FirePowerUp, EffectValue, EffectTime);
				hunter.MultiBuff.Add(Hunter.MultiBuffFactor.WaterPowerUp, EffectValue, EffectTime);
				hunter.MultiBuff.Add(Hunter.MultiBuffFactor.WoodPowerUp, EffectValue, EffectTime);
				hunter.MultiBuff.Add(Hunter.MultiBuffFactor.LightPowerUp, EffectValue, EffectTime);
				hunter.MultiBuff.Add(Hunter.MultiBuffFactor.DarkPowerUp, EffectValue, EffectTime);
			}
		}

		public void SendPacket (BattleMaster battleMaster)
		{
			battleMaster.SendData (1028, packet, Marshal.SizeOf (packet));
		}
		
		public void OnReceive (BattleMaster battleMaster, int dataSize, ref System.IntPtr dataPtr)
		{
			// A null pointer or fewer than 16 bytes is ignored, so the packet and IsDirty keep
			// their previous values.
			if (dataPtr == System.IntPtr.Zero || dataSize < Marshal.SizeOf (typeof(Packet)))
				return;
			Packet tp = (Packet)Marshal.PtrToStructure (dataPtr, typeof(Packet));
			this.packet = tp;
			this.IsDirty = true;
		}
		
		public unsafe int ExportPacketData (byte[] chunkBuff, int dataSize)
		{
			return ExportPacket (1028, chunkBuff, dataSize, Marshal.SizeOf (packet), delegate(int chunkSize) {
				fixed (byte* dst = &chunkBuff [chunkSize]) {
					*(Packet*)dst = packet;
				}
			});
		}
	}
}
