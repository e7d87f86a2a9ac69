/*
 * Replays the outcome of a monster's attack on a hunter. Apply requires a living Hunter as the
 * target and a Monster as the attacker. It first runs DispatchHunterDamage, which reports the
 * result to the monster and drives damage, guard, counter and effect handling. It then runs
 * DispatchHunterAffect, which hands each of the attack's status effects to the affect dispatcher.
 * A negative Damage is treated as a miss in the first step and as a dodge in the second. The
 * packet travels under code 1000.
 */
namespace Rpg.Battle.Command
{
	public class HunterDamage : CommandQueue.CommandBase, IBattleCommand
	{

		#region IBattleCommand interfaces
		public long Life {
			get { return this.packet.life;}
			set { this.packet.life = value;}
		}
		public long Damage {
			get { return this.packet.damage;}
			set { this.packet.damage = value;}
		}
		public int AttackNo {
			get { return this.packet.attackNo;}
			set { this.packet.attackNo = value;}
		}
		public Tuple<int, int> CounterIndex {
			get { return new Tuple<int, int>(this.packet.counterIndex1, this.packet.counterIndex2);}
			set { this.packet.counterIndex1 = value.Value1; this.packet.counterIndex2 = value.Value2;}
		}
		public int AffectRef {
			get { return this.packet.affectRef;}
			set { this.packet.affectRef = value;}
		}
		public int Roulette {
			get { return this.packet.roulette;}
			set { this.packet.roulette = (short)value;}
		}
		public int AttackerId {
			get { return this.packet.attackerId;}
			set { this.packet.attackerId = (sbyte)value;}
		}
		public int TargetId {
			get { return this.packet.targetId;}
			set { this.packet.targetId = (sbyte)value;}
		}
		public bool IsDamaged {
			get { return (this.packet.isDamaged != 0);}
			set { this.packet.isDamaged = value ? (byte)1 : (byte)0;}
		}
		public bool IsCritical {
			get { return (this.packet.isCritical != 0);}
			set { this.packet.isCritical = value ? (byte)1 : (byte)0;}
		}
		public bool IsArmor {
			get { return (this.packet.isArmor != 0);}
			set { this.packet.isArmor = value ? (byte)1 : (byte)0;}
		}
		public bool IsGuard {
			get { return (this.packet.isGuard != 0);}
			set { this.packet.isGuard = value ? (byte)1 : (byte)0;}
		}
		public bool IsJustGuard {
			get { return (this.packet.isJustGuard != 0);}
			set { this.packet.isJustGuard = value ? (byte)1 : (byte)0;}
		}
		public bool IsDamageShield {
			get { return (this.packet.isDamageShield != 0);}
			set { this.packet.isDamageShield = value ? (byte)1 : (byte)0;}
		}
		public int State {
			get { return this.packet.state;}
			// Only 0 and 1 are acted on in DispatchHunterDamage; any other value leaves the
			// hunter's state alone.
			set { this.packet.state = (byte)value;}
		}

		public void Apply(BattleMaster battleMaster)
		{
			// ハンターの取得
			Hunter hunter = (battleMaster.GetBattler(TargetId) as Hunter);
			if (hunter == null || !hunter.Status.IsAlive) {
				return;
			}

			// モンスターの取得
			Monster monster = (battleMaster.GetBattler(AttackerId) as Monster);
			// Unlike the target, the attacker is not checked for being alive.
			if (monster == null) {
				return;
			}

			// ハンターへのダメージ
			DispatchHunterDamage(battleMaster, hunter, monster);

			// 状態異常
			DispatchHunterAffect(battleMaster, hunter, monster);
		}

		public void Execute(BattleMaster battleMaster)
		{
			if (this.IsApplied) {
				return;
			}

			this.IsApplied = true;
			this.Apply(battleMaster);
		}

		public void SendPacket(BattleMaster battleMaster)
		{
			battleMaster.SendData(1000, this.packet, System.Runtime.InteropServices.Marshal.SizeOf(this.packet));
		}

		public void OnReceive(BattleMaster battleMaster, int dataSize, ref System.IntPtr dataPtr)
		{
			if (dataPtr == System.IntPtr.Zero || dataSize < System.Runtime.InteropServices.Marshal.SizeOf(typeof(Packet))) {
				return;
			}
			Packet p = (Packet)System.Runtime.InteropServices.Marshal.PtrToStructure(dataPtr, typeof(Packet));
			this.packet = p;
			this.IsDirty = true;
		}

		public int ExportPacketData(byte[] chunkBuff, int dataSize)
		{
			return this.ExportPacket(1000, chunkBuff, dataSize, System.Runtime.InteropServices.Marshal.SizeOf(this.packet),
											(int chunkSize) => {
				unsafe
				{
					fixed (byte* chunkPtr = &chunkBuff[chunkSize])
					{*((Packet*)chunkPtr) = this.packet; }
				}
			});
		}
		#endregion

		#region private method
		private void DispatchHunterDamage(BattleMaster battleMaster, Hunter hunter, Monster monster)
		{
			Tuple<int, int> counterIndex = this.CounterIndex;

			// The monster is notified before any early return, so it also hears about misses,
			// shields and counters. The third argument is true only for a non-shielded hit with
			// Damage of 0 or more. The fourth is true for a guard or for any counter.
			monster.NotifyAttackResponse(this.AttackNo, hunter.Id,
				(!this.IsDamageShield && this.IsDamaged && this.Damage >= 0L),
				(this.IsGuard || !counterIndex.IsNil),
				this.IsJustGuard);

			// ダメージがないなら状態更新を行わない
			if (!this.IsDamaged) {
				return;
			}

			// 反撃
			if (!counterIndex.IsNil) {
				// A counter replaces all ordinary damage handling: the damage value goes to the
				// OnCounterAttack state, and no life update or damage effect runs here.
				hunter.SetState(battleMaster, "OnCounterAttack", monster, counterIndex, this.Damage);
				return;
			}

			if (this.Damage >= 0) {

				// ダメージシールド
				if (this.IsDamageShield) {
					// Shield damage returns at once, so no life update, state change or damage
					// effect follows.
					hunter.ApplyDamageShieldDamage(battleMaster, this.Damage);
					return;
				}

				// ジャストガードの最後のダメージには事前にフィルターを通す
				if (this.IsJustGuard) {
					hunter.Ability.AffectAny(battleMaster, hunter, monster, 121);
				}

				// ダメージ通知
				battleMaster.ApplyHunterDamage(monster, hunter, this.Life, this.Damage, this.IsGuard, this.IsJustGuard);

				// 状態更新
				if (hunter.Status.IsAlive) {

					// クエイク継続終了
					hunter.Condition.Deactivate(Hunter.ConditionFactor.Quake);

					// ガード時の挙動を優先
					if (this.IsGuard) {
						// Guard is checked first, so a guarded hit reflects whatever IsArmor and
						// State hold.
						hunter.SetState(battleMaster, "OnReflect", this.IsJustGuard);
					}
					// 怯みなし
					else if (!this.IsArmor) {

						// ダウン
						if (this.State == 0) {
							// Example: IsGuard false, IsArmor false, State 0 gives OnDown; State 1
							// gives OnDamaged; State 2 changes nothing.
							hunter.SetState(battleMaster, "OnDown");

						// 怯み
						} else if (this.State == 1){
							hunter.SetState(battleMaster, "OnDamaged");
						}
					}
				}

				// 汎用ダメージエフェクト
				if (this.IsCritical) {
					// These effects sit outside the alive check, so they also play when the hit
					// has just killed the hunter.
					hunter.Effector.EffCriticalDamage(battleMaster, hunter);
				}
				else {
					hunter.Effector.EffNormalDamage(battleMaster, hunter);
				}
				hunter.Effector.EffDamaged(battleMaster, hunter, this.Damage);
			}
			// ダメージなしはMiss.
			else {
				hunter.View.DispMiss();
			}
		}

		private void DispatchHunterAffect(BattleMaster battleMaster, Hunter hunter, Monster monster)
		{
			// An AffectRef with no affect data ends this step with no affect and no camera shake.
			Simulation.SimJsonMonsterAffectData affectData = Data.AffectBaseData.Instance.GetAffectData(this.AffectRef);
			if (affectData == null) {
				return;
			}

			bool isDodge = (this.Damage < 0);
			bool isGuard = this.IsGuard;
			bool isJustGuard = this.IsJustGuard;

			// クエイク発生フラグ
			bool isCrisisCamp = false;

			// 攻撃した番号の持つ全ての状態異常を見て、条件に合っているならかかる
			foreach (var affect in affectData.affects) {

				// クエイク判定
				if (affect.parameter.affectId == 16) {
					// The flag is raised before the guard and dodge filters, so the shake starts
					// even if this affect itself is skipped.
					isCrisisCamp = true;
				}

				// ガード判定
				if (affect.guard == 0 && isGuard) {
					// Affects with guard 0 are dropped on any guard, affects with guard 1 only on
					// a just guard, and affects with condFlag 0 on a dodge. An affect with guard 1
					// still lands on a plain guard.
					continue;
				}

				// ジャストガード判定
				if (affect.guard == 1 && isJustGuard) {
					continue;
				}

				// 回避判定
				if (affect.condFlag == 0 && isDodge) {
					continue;
				}

				// 状態異常ディスパッチャに渡す
				battleMaster.AffectDp.Dispatch(battleMaster, monster, hunter, this.Roulette, affect.parameter, false);
			}

			// ここでクエイクが発生していたら継続演出を行う
			if (isCrisisCamp) {
				// Runs once after the loop, however many quake affects were found.
				battleMaster.FieldView.StartShake(Data.ShakeCamBaseData.Instance.GetShakeCamSpec("quake"));
			}
		}
		#endregion

		#region receive packet
		/// <summary>
		/// The fields sum to 44 bytes. Capping alignment at four adds no tail padding, whereas the
		/// longs' default eight-byte alignment would round the size up to 48.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
		struct Packet {
			public long life;
			public long damage;
			public int attackNo;
			public int counterIndex1;
			public int counterIndex2;
			public int affectRef;
			public short roulette;
			public sbyte attackerId;
			public sbyte targetId;
			public byte isDamaged;
			public byte isCritical;
			public byte isArmor;
			public byte isGuard;
			public byte isJustGuard;
			public byte isDamageShield;
			public byte state;
			public byte dummy;
		}
		private Packet packet = new Packet();
		#endregion
	}

}
