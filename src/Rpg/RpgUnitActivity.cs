/*
 * Holds a unit's three activity controllers, for local player input, local AI and network
 * replication, and forwards each step to exactly one of them. The choice is made on every call:
 * isMyOperation wins over isMyAI, and otherwise the network controller drives the unit. It also
 * works out the next two-choice attack from the current attack parameters.
 */
using UnityEngine;
using System;

namespace Rpg
{
	public class RpgUnitActivity
	{
		public RpgUnit			unit	{ get{ return unit_ ; } }

		public RpgUnitStateAttackParam		attackParam	{ get ; set ;}

		/// <summary>
		/// Uses the same priority as the dispatch methods: operation, then AI, then network.
		/// </summary>
		public RpgActivityType	type		{ get { return unit.isMyOperation ? operation_.type : (unit.isMyAI ? ai_.type : net_.type ) ; } }
		public RpgUnitActivityNet		net			{ get { return net_ ; } }
		public RpgUnitActivityOperation	operation	{ get { return operation_ ; } }
		public RpgUnitActivityAI		ai			{ get { return ai_ ; } }

		public bool 			isGuard		{ get ;set ; }

		public RpgUnitActivity( RpgUnit unit )
		{
			unit_ = unit ;
			operation_ = new RpgUnitActivityOperation( unit ) ;
			ai_ = new RpgUnitActivityAI( unit ) ;
			net_ = new RpgUnitActivityNet( unit ) ;
		}

		/// <summary>
		/// With no current attack, returns the first biattack whose buttonNo matches, or null if
		/// none does. Otherwise it follows nextAttackNo1 for button 1 or nextAttackNo2 for button
		/// 2. Any other button, or a next number of 0, gives null: for example, button 3 leaves
		/// nextAttackNo at 0.
		/// </summary>
		public RpgUnitBiattackParam	GerNextBiattack( int buttonNo )
		{
			if ( attackParam == null )
			{
				return Array.Find( unit.param.biattackParamArray.biattacks, ( RpgUnitBiattackParam p ) => { return p.buttonNo == buttonNo ;	} ) ;
			}

			//	次の2択攻撃
			int	nextAttackNo = 0 ;
			if ( buttonNo == 1 )
			{
				nextAttackNo = unit.param.GetBiattackParam( attackParam.attackNo ).nextAttackNo1 ;
			}
			if ( buttonNo == 2 )
			{
				nextAttackNo = unit.param.GetBiattackParam( attackParam.attackNo ).nextAttackNo2 ;
			}

			if ( nextAttackNo == 0 )
			{
				return null ;
			}
			return unit.param.GetBiattackParam( nextAttackNo ) ;
		}

		public void SolveOperation()
		{
			if ( unit.isMyOperation == true )
			{
				operation_.SolveOperation() ;
				return ;
			}

			if ( unit.isMyAI == true )
			{
				ai_.SolveOperation() ;
				return ;
			}

			net_.SolveOperation() ;
		}

		public void CancelDisableActivities()
		{
			if ( unit.isMyOperation == true )
			{
				operation_.CancelDisableActivities() ;
				return ;
			}

			if ( unit.isMyAI == true )
			{
				ai_.CancelDisableActivities() ;
				return ;
			}

			net_.CancelDisableActivities() ;
		}

		public void TransitionState()
		{
			if ( unit.isMyOperation == true )
			{
				operation_.TransitionState() ;
				return ;
			}

			if ( unit.isMyAI == true )
			{
				ai_.TransitionState() ;
				return ;
			}

			net_.TransitionState() ;
		}

		//--------------------
		//	local
		//--------------------
		private RpgUnit						unit_ ;
		private RpgUnitActivityOperation	operation_ ;
		private RpgUnitActivityAI			ai_ ;
		private RpgUnitActivityNet			net_ ;

		private RpgActivityCapable			capable_ ;
	}
}
