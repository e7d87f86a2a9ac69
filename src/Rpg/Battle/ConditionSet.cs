/*
 * Tracks which status conditions of an enum type T are on for one battler and settles conflicts
 * between them. Each registered FactorInfo sits in an array slot at its factor's integer value, so
 * every lookup is a direct index and an unregistered factor reads as off with zero values.
 * Activate, Deactivate, DeactivateAll and the per-frame Update all route changes of the on flag
 * through CheckCondition. CheckCondition applies each info's ComplexPolicy to switch other
 * conditions off or to refuse the change. The behaviour object owns the Check and NeedUpdate flags
 * that every query reads.
 */
using System;
using System.Collections.Generic;

namespace Rpg.Battle {
	public class ConditionSet<T> where T : struct {
		
		/// <summary>
		/// Sized to the count of T's values and indexed by each factor's integer value; slots with
		/// no registered info stay null.
		/// </summary>
		protected FactorInfo[] infos;
		protected List<FactorInfo> primaryList;
		protected List<FactorInfo> secondaryList;
		protected List<FactorInfo> exclusiveList;

		public ConditionSet( FactorInfo[] infos ) {
			
			this.infos = new FactorInfo[System.Enum.GetValues( typeof(T) ).Length];
			// A later info for the same factor overwrites an earlier one.
			foreach ( var info in infos )
				this.infos[Convert.ToInt32(info.behaviour.Factor)] = info;

			// Reused scratch lists, cleared before each use so Update and CheckCondition do not
			// allocate new lists per call.
			this.primaryList = new List<FactorInfo>( infos.Length );
			this.secondaryList = new List<FactorInfo>( infos.Length );
			this.exclusiveList = new List<FactorInfo>( infos.Length );
		}

		public bool Check( T factor ) {
			var info = this.infos[Convert.ToInt32(factor)];
			return (info != null ) ? info.behaviour.Check : false;
		}

		public bool IsActive( T factor ) {
			var info = this.infos[Convert.ToInt32(factor)];
			// Active means switched on and not waiting on NeedUpdate; IsInactive below is true
			// only when both flags are false, so a factor can be neither active nor inactive.
			return (info != null ) ? (info.behaviour.Check && !info.behaviour.NeedUpdate) : false;
		}

		public bool IsInactive( T factor ) {
			var info = this.infos[Convert.ToInt32(factor)];
			return (info != null ) ? !(info.behaviour.Check || info.behaviour.NeedUpdate) : true;
		}

		/// <summary>
		/// Reads -1 before any activation sets it and after a direct deactivation, and 0 for an
		/// unregistered factor.
		/// </summary>
		public float GetRemainTime( T factor ) {
			var info = this.infos[Convert.ToInt32(factor)];
			return (info != null ) ? info.effectTime : 0;
		}

		public long GetEffectValue( T factor ) {
			var info = this.infos[Convert.ToInt32(factor)];
			return (info != null ) ? info.effectValue : 0;
		}

		public long GetOptionValue( T factor ) {
			var info = this.infos[Convert.ToInt32(factor)];
			return (info != null ) ? info.optionValue : 0;
		}

		public AlterBehaviour GetBehaviour( T factor ) {
			var info = this.infos[Convert.ToInt32(factor)];
			return (info != null ) ? info.behaviour : null;
		}

		public bool IsAnyActive( Predicate<FactorInfo> match = null ) {
			foreach ( var info in this.infos ) {
				if ( info == null || ! info.behaviour.Check ) continue;
				if ( match == null ) return true;
				if ( match( info ) ) return true;
			}
			return false;
		}

		/// <summary>
		/// The values are stored before CheckCondition runs, so they are overwritten even when a
		/// policy conflict refuses the activation and Check stays false.
		/// </summary>
		public void Activate( T factor, long effectValue, long optionValue, float effectTime = 0 ) {
			var info = this.infos[Convert.ToInt32(factor)];
			if ( info == null ) return;
			info.effectValue = effectValue;
			info.optionValue = optionValue;
			info.effectTime = effectTime;
			this.CheckCondition( info, true );
		}

		public void Deactivate( T factor ) {
			var info = this.infos[Convert.ToInt32(factor)];
			if ( info == null ) return;
			this.CheckCondition( info, false );
		}

		public void DeactivateAll() {
			foreach ( var info in this.infos ) {
				if ( info == null ) continue;
				this.CheckCondition( info, false );
			}
		}

		public void SendMessage( T factor, BattleMaster battleMaster, Battler battler, int message, int value = 0, object param = null ) {
			var info = this.infos[Convert.ToInt32(factor)];
			if ( info != null )
				info.behaviour.SendMessage( battleMaster, battler, message, value, param );
		}

		public void SendMessageAll( BattleMaster battleMaster, Battler battler, int message, int value = 0, object param = null ) {
			foreach ( var info in this.infos ) {
				if ( info != null )
					info.behaviour.SendMessage( battleMaster, battler, message, value, param );
			}
		}

		public void Update( BattleMaster battleMaster, Battler battler ) {

			// Pending activations (NeedUpdate set, Check still false) go in primaryList and are
			// updated first, so the conflicts they raise are settled before the running conditions
			// are evaluated in the same call.
			this.primaryList.Clear();
			this.secondaryList.Clear();

			foreach ( var info in this.infos ) {
				if ( info == null ) continue;
				if ( info.behaviour.NeedUpdate && !info.behaviour.Check )
					this.primaryList.Add( info );
				else
					this.secondaryList.Add( info );
			}
			foreach ( var info in this.primaryList ) {
				var isValid = info.behaviour.Update( battleMaster, battler, info );
				// Only a change between the behaviour's result and its current Check goes through
				// CheckCondition.
				if ( info.behaviour.Check != isValid )
					this.CheckCondition( info, isValid );
			}
			foreach ( var info in this.secondaryList ) {
				var isValid = info.behaviour.Update( battleMaster, battler, info );
				if ( info.behaviour.Check != isValid )
					this.CheckCondition( info, isValid );
			}
		}

		/// <summary>
		/// Order matters because CheckCondition compares these by value: Only lowest, then Ok, the
		/// Aux group and the Ex group, where a lower Ex outranks a higher one.
		/// </summary>
		public enum ComplexPolicy {
			Only,
			Ok,
			Aux1,
			Aux2,
			Aux3,
			Ex1,
			Ex2,
			Ex3,
		}

		public class FactorInfo {

			public ComplexPolicy policy;
			public AlterBehaviour<T> behaviour;
			public long effectValue;
			public long optionValue;
			public float effectTime = -1;
			
			public FactorInfo( ComplexPolicy policy, AlterBehaviour<T> behaviour ) {
				this.policy = policy;
				this.behaviour = behaviour;
			}

			public bool IsAux { get { return this.policy >= ComplexPolicy.Aux1 && this.policy <= ComplexPolicy.Aux3; } }
		}

		/// <summary>
		/// Switching on can be refused: Ok and Ex policies return early while an Only condition is
		/// on, leaving Check unchanged. Conditions switched off here keep their effectTime, unlike
		/// a direct deactivation, which also resets it to -1.
		/// </summary>
		protected void CheckCondition( FactorInfo info, bool check ) {
			if ( check ) {
				switch ( info.policy ) {
					// Only turns off every other active condition except the Aux ones.
					case ComplexPolicy.Only:
						foreach ( var opponent in this.infos ) {
							if ( opponent == null || opponent == info ) continue;
							if ( opponent.behaviour.Check == false ) continue;
							if ( opponent.policy <= ComplexPolicy.Ok || opponent.policy >= ComplexPolicy.Ex1 ) {
								opponent.behaviour.Check = false;
							}
						}
						break;
					case ComplexPolicy.Ok:
						foreach ( var opponent in this.infos ) {
							if ( opponent == null || opponent == info ) continue;
							if ( opponent.behaviour.Check == false ) continue;
							if ( opponent.policy == ComplexPolicy.Only ) {
								return;
							}
						}
						break;
					// At most one condition per Aux slot: an active one with the same Aux policy
					// is replaced.
					case ComplexPolicy.Aux1:
					case ComplexPolicy.Aux2:
					case ComplexPolicy.Aux3:
						foreach ( var opponent in this.infos ) {
							if ( opponent == null || opponent == info ) continue;
							if ( opponent.behaviour.Check == false ) continue;
							if ( opponent.policy == info.policy )
								opponent.behaviour.Check = false;
						}
						break;
					// Ex: the losers are collected first and switched off only after the whole
					// scan, so a blocker found later aborts with nothing changed. Example:
					// activating Ex2 turns an active Ex3 off, is refused while Ex1 is on, and
					// replaces another Ex2.
					default:
						this.exclusiveList.Clear();
						foreach ( var opponent in this.infos ) {
							if ( opponent == null || opponent == info ) continue;
							if ( opponent.behaviour.Check == false ) continue;
							if ( opponent.policy == ComplexPolicy.Only ) {
								return;
							}
							if ( opponent.policy >= ComplexPolicy.Ex1 ) {
								if ( opponent.policy < info.policy ) {
									return;
								}
								this.exclusiveList.Add( opponent );
							}
						}
						foreach ( var opponent in this.exclusiveList ) {
							opponent.behaviour.Check = false;
						}
						break;
				}
				info.behaviour.Check = true;
			} else {
				info.behaviour.Check = false;
				info.effectTime = -1;
			}
		}
	}
}
