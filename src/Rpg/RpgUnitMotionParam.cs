/*
 * Serializable motion set data in which each set id maps motion types to animation clip names.
 * GetMotion returns the first entry of the given type, or null if there is none. The array
 * defaults to empty, so lookups on a set with no motions return null.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Rpg
{
	/// <summary>
	/// ユニットモーションパラメータクラス
	/// </summary>
	[Serializable]
	public class RpgUnitMotionParam
	{
		[SerializeField]
		public int			_motionSetId;							//モーションセット ID
		[SerializeField]
		public RpgUnitMotion[]	_motions = new RpgUnitMotion[0];				//モーションリスト
		
		public int motionSetId { get { return _motionSetId; } }
		public RpgUnitMotion GetMotion(RpgUnitMotionType motionType)
		{
			return Array.Find( _motions, p=> p.motionType == motionType );
		}
	}
	
	[Serializable]
	public class RpgUnitMotion
	{
		[SerializeField]
		public RpgUnitMotionType	_motionType;							//モーションタイプ
		[SerializeField]
		public string				_motionName;							//モーション名称

		
		public RpgUnitMotionType motionType { get { return _motionType; } }
		public string motionName { get { return _motionName; } }
	}
}
