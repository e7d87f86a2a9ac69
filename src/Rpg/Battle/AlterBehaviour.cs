/*
 * Turns an on/off Check flag into activate and inactivate callbacks for a battler, and runs
 * per-frame work chosen by the current phase. Setting Check marks the state dirty. The next Update
 * fires OnUpdateCheck, then OnActivate or OnInactivate when needed, then OnActive or OnInactive,
 * and returns that result. Subclasses override the protected hooks, and messages reach them only
 * while Check is true.
 */
namespace Rpg.Battle
{
	public class AlterBehaviour
	{
		private AlterBehaviour.Phase phase;

		private bool check;

		private bool updateCheck;

		public bool IsOnlyDirty
		{
			get;
			protected set;
		}

		public bool NeedUpdate
		{
			get;
			set;
		} = true;

		/// <summary>
		/// Unless IsOnlyDirty is set, assigning true forces a new activation even when nothing
		/// changed. For example, with check true and NeedUpdate false, setting true gives false ||
		/// (true &amp;&amp; true) || false = true. With IsOnlyDirty set, only a change of value
		/// sets NeedUpdate.
		/// </summary>
		public bool Check
		{
			get
			{
				return this.check;
			}
			set
			{
				this.NeedUpdate = (this.NeedUpdate || (!this.IsOnlyDirty && value) || this.check != value);
				this.check = value;
				this.updateCheck = true;
			}
		}

		public AlterBehaviour()
		{
		}

		/// <summary>
		/// Phase is left untouched, so a behaviour that was Active gets OnInactivate on the next
		/// Update.
		/// </summary>
		public void Reset()
		{
			this.NeedUpdate = true;
			this.check = false;
			this.updateCheck = false;
		}

		public void SendMessage4LongValue(BattleMaster battleMaster, Battler battler, long message, long value, object param)
		{
			if (this.Check)
			{
				this.OnReceiveMessage4LongValue(battleMaster, battler, message, value, param);
			}
		}

		public void SendMessage(BattleMaster battleMaster, Battler battler, int message, int value, object param)
		{
			if (this.Check)
			{
				this.OnReceiveMessage(battleMaster, battler, message, value, param);
			}
		}

		/// <summary>
		/// OnInactivate is skipped only on the very first pass, while phase is still None. Later
		/// passes with Check false call it again each time NeedUpdate is set.
		/// </summary>
		public bool Update(BattleMaster battleMaster, Battler battler, object param = null)
		{
			if (this.updateCheck)
			{
				this.OnUpdateCheck(battleMaster, battler, param);
				this.updateCheck = false;
			}
			if (this.NeedUpdate || this.phase == AlterBehaviour.Phase.None)
			{
				if (this.Check)
				{
					this.OnActivate(battleMaster, battler, param);
					this.phase = AlterBehaviour.Phase.Active;
				}
				else
				{
					if (this.phase != AlterBehaviour.Phase.None)
					{
						this.OnInactivate(battleMaster, battler, param);
					}
					this.phase = AlterBehaviour.Phase.Inactive;
				}
				this.NeedUpdate = false;
			}
			if (this.phase == AlterBehaviour.Phase.Active)
			{
				return this.OnActive(battleMaster, battler, param);
			}
			return this.OnInactive(battleMaster, battler, param);
		}

		protected virtual void OnReceiveMessage(BattleMaster battleMaster, Battler battler, int message, int param, object option)
		{
		}

		protected virtual void OnReceiveMessage4LongValue(BattleMaster battleMaster, Battler battler, long message, long param, object option)
		{
		}

		protected virtual void OnUpdateCheck(BattleMaster battleMaster, Battler battler, object param)
		{
		}

		protected virtual void OnInactivate(BattleMaster battleMaster, Battler battler, object param)
		{
		}

		protected virtual bool OnInactive(BattleMaster battleMaster, Battler battler, object param)
		{
			return false;
		}

		protected virtual void OnActivate(BattleMaster battleMaster, Battler battler, object param)
		{
		}

		protected virtual bool OnActive(BattleMaster battleMaster, Battler battler, object param)
		{
			return true;
		}

		private enum Phase
		{
			None,
			Inactive,
			Active
		}
	}
}
