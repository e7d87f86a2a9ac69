using System;
using UnityEngine;

namespace Rpg
{
	/// <summary>
	/// RpgUnitBaseParamクラス
	/// </summary>
	[Serializable]
	public class RpgUnitBaseParam
	{
		#region Properties

		/// <summary>
		/// Serialized values set in the Unity inspector; these defaults only apply when nothing is
		/// set there. The getters are read-only.
		/// </summary>
		[SerializeField]
		public int							_unitId									= 0;				/// ユニットID

		[SerializeField]
		public int							_unitPosition							= 0;				/// ユニットポジション

		[SerializeField]
		public int							_weaponId								= 0;				/// 武器ID
		
		[SerializeField]
		public int							_armorId								= 0;				/// 装備ID
		
		[SerializeField]
		public int							_gauntletId								= 0;				/// 装備ID

		[SerializeField]
		public int							_helmetId								= 0;				/// 装備ID

		/// 初期タイプ
		[SerializeField]
		public RpgUnitType					_type									= RpgUnitType.Player;

		/// 攻撃力
		[SerializeField]
		public int							_power									= 20;

		/// 防御力
		[SerializeField]
		public int							_defence								= 10;

		/// 最大HP
		[SerializeField]
		public int							_maxLife								= 100;

		/// ダメージモーションレート
		[SerializeField]
		public float						_damageMotionRate						= 1;

		/// <summary>
		/// ユニットID
		/// </summary>
		public int unitId
		{
			get{ return _unitId; }
		}

		/// <summary>
		/// ユニットポジション
		/// </summary>
		public int unitPosition
		{
			get{ return _unitPosition; }
		}

		/// <summary>
		/// 武器ID
		/// </summary>
		public int weaponId
		{
			get{ return _weaponId; }
		}
		
		/// <summary>
		/// 装備ID
		/// </summary>
		public int armorId
		{
			get{ return _armorId; }
		}
		
		/// <summary>
		/// 装備ID
		/// </summary>
		public int gauntletId
		{
			get{ return _gauntletId; }
		}

		/// <summary>
		/// 装備ID
		/// </summary>
		public int helmetId
		{
			get{ return _helmetId; }
		}

		/// <summary>
		/// 攻撃力
		/// </summary>
		public int power
		{
			get{ return _power; }
		}

		/// <summary>
		/// 防御力
		/// </summary>
		public int defence
		{
			get{ return _defence; }
		}

		/// <summary>
		/// 最大HP
		/// </summary>
		public int maxLife
		{
			get{ return _maxLife; }
		}

		/// <summary>
		/// 種類
		/// </summary>
		public RpgUnitType type
		{
			get{ return _type; }
		}

		/// <summary>
		/// ダメージモーションレート
		/// </summary>
		public float damageMotionRate
		{
			get{ return _damageMotionRate; }
		}
		
		#endregion
	}
}
