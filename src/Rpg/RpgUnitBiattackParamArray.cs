/*
 * Serialisable table of attack entries grouped under one id. GetBiattackParam does a linear search
 * and returns the first entry with the given attackNo, or null when no entry has it. If two
 * entries share a number, the earlier one wins.
 */
using System;
using UnityEngine;

namespace Rpg
{
	[Serializable]
	public class RpgUnitBiattackParamArray
	{
		#region Properties

		[SerializeField]
		public int			_biattackId								= 0;			// バイアタックID
		[SerializeField]
		public RpgUnitBiattackParam[]	_biattacks					= new RpgUnitBiattackParam[0]; // バイアタック情報

		#endregion

		#region Public Methods

		public RpgUnitBiattackParam GetBiattackParam ( int attackNo )
		{
			return Array.Find( _biattacks, ( p ) => { return p.attackNo == attackNo; } );
		}

		#endregion

		#region Properties
		
		public int biattackId
		{
			get{ return _biattackId; }
		}

		public RpgUnitBiattackParam[] biattacks
		{
			get{ return _biattacks; }
		}

		#endregion
	}
}
