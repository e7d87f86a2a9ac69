using System;
using UnityEngine;

namespace Rpg
{
	/// <summary>
	/// ユニットの攻撃パラメータクラス
	/// </summary>
	[Serializable]
	public class RpgUnitBiattackParam
	{
		/// <summary>
		/// Fields are public and also marked SerializeField, so Unity serializes them; the
		/// read-only properties below are the intended access path for game code.
		/// </summary>
		[SerializeField]
		public int _attackNo;						//攻撃番号
		[SerializeField]
		public string _attackName;					//攻撃名称
		[SerializeField]
		public int _buttonNo;						//入力ボタン番号
		[SerializeField]
		public RpgBiattackInputType _inputType;		//入力モードの種類
		[SerializeField]
		public string _motionName;					//animation name
		[SerializeField]
		public int _hitFrame;						//ヒットフレーム
		[SerializeField]
		public int[] _hitFrames;			//ヒットフレームリスト
		[SerializeField]
		public int _cancelFrame;					//キャンセルフレーム
		[SerializeField]
		public int _nextAttackNo1;					//次の派生攻撃のNo1
		[SerializeField]
		public int _nextAttackNo2;					//次の派生攻撃のNo2
		[SerializeField]
		public RpgUnitAttackRange _range;			//攻撃種類
		[SerializeField]
		public float _spAttackTime;					//溜め時間
		[SerializeField]
		public RpgUnitRegion _weakPoint;			//有利部位
		/// <summary>
		/// weakFrameBegin and weakFrameEnd bound the frame window in which weakPoint applies to
		/// this attack.
		/// </summary>
		[SerializeField]
		public int _weakFrameBegin;					//有利部位開始
		[SerializeField]
		public int _weakFrameEnd;					//有利部位終了
		[SerializeField]
		public RpgResourceParticle _effect;			//エフェクト
		[SerializeField]
		public int _effectFrame;					//エフェクト表示フレーム数
		[SerializeField]
		public RpgEffectTarget _effectTarget;		//エフェクト対象

		#region property
		/// <summary>
		/// 攻撃番号.
		/// </summary>
		public int attackNo { get { return _attackNo; } }

		/// <summary>
		/// 攻撃名称.
		/// </summary>
		public string attackName { get { return _attackName; } }

		/// <summary>
		/// 入力ボタン番号.
		/// </summary>
		public int buttonNo { get { return _buttonNo; } }

		/// <summary>
		/// 入力形態.
		/// </summary>
		public RpgBiattackInputType inputType { get { return _inputType; } }

		/// <summary>
		/// motion名称.
		/// </summary>
		public string motionName { get { return _motionName; } }

		/// <summary>
		/// ヒットフレーム
		/// </summary>
		public int hitFrame { get { return _hitFrame; } }

		/// <summary>
		/// ヒットフレームリスト
		/// </summary>
		public int[] hitFrames { get { return _hitFrames; } }

		/// <summary>
		/// キャンセルフレーム.
		/// </summary>
		public int cancelFrame { get { return _cancelFrame; } }

		/// <summary>
		/// 次の独立攻撃のNo1.
		/// </summary>
		public int nextAttackNo1 { get { return _nextAttackNo1; } }

		/// <summary>
		/// 次の独立攻撃のNo2
		/// </summary>
		public int nextAttackNo2 { get { return _nextAttackNo2; } }

		/// <summary>
		/// 攻撃範囲.
		/// </summary>
		public RpgUnitAttackRange range { get { return _range; } }

		/// <summary>
		/// 必殺技等の溜め時間.
		/// </summary>
		public float spAttackTime { get { return _spAttackTime; } }

		/// <summary>
		/// 弱点.
		/// </summary>
		public RpgUnitRegion weakPoint { get { return _weakPoint; } }

		/// <summary>
		/// 弱点有効フレーム開始.
		/// </summary>
		public int weakFrameBegin { get { return _weakFrameBegin; } }

		/// <summary>
		/// 弱点有効フレーム終了.
		/// </summary>
		public int weakFrameEnd { get { return _weakFrameEnd; } }

		/// <summary>
		/// エフェクト.
		/// </summary>
		public RpgResourceParticle effect { get { return _effect; } }

		/// <summary>
		/// エフェクト表示フレーム数.
		/// </summary>
		public int effectFrame { get { return _effectFrame; } }

		/// <summary>
		/// エフェクト対象.
		/// </summary>
		public RpgEffectTarget effectTarget { get { return _effectTarget; } }
		#endregion
	}
}
