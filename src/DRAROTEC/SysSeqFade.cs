using UnityEngine;

namespace DRAROTEC
{
	/// <summary>
	/// 画面のフェード
	/// The screen's fade level, 0 clear to 1 black, moved by the fade sequences; the sequence is
	/// done when the level reaches its target.
	/// </summary>
	public class SysSeqFade : SysSequenceBase
	{
		static float alpha_;

		/// <summary>
		/// 現在のフェード（0:透明 1:黒）
		/// </summary>
		public static float alpha { get { return alpha_; } }

		float target_;
		float time_;

		public SysSeqFade( float target, float time ) : base()
		{
			target_ = target;
			time_ = time;
		}

		protected override void cmdEntry()
		{
			if( time_ <= 0f ){
				alpha_ = target_;
			}else{
				float step = Time.deltaTime / time_;
				alpha_ = ( Mathf.Abs( target_ - alpha_ ) <= step ) ? target_ : alpha_ + ( target_ > alpha_ ? step : -step );
			}
			if( alpha_ == target_ ){
				Done();
			}
		}
	}

	/// <summary>
	/// 黒にフェードアウトする
	/// </summary>
	public class SysSeqFadeBlack : SysSeqFade
	{
		public SysSeqFadeBlack( float time ) : base( 1f, time ) { }
	}

	/// <summary>
	/// 黒からフェードインする
	/// </summary>
	public class SysSeqFadeClear : SysSeqFade
	{
		public SysSeqFadeClear( float time ) : base( 0f, time ) { }
	}

	/// <summary>
	/// すぐに黒にする
	/// </summary>
	public class SysSeqFadeBlackImmediate : SysSeqFade
	{
		public SysSeqFadeBlackImmediate() : base( 1f, 0f ) { }
	}

	/// <summary>
	/// すぐに黒を消す
	/// </summary>
	public class SysSeqFadeClearImmediate : SysSeqFade
	{
		public SysSeqFadeClearImmediate() : base( 0f, 0f ) { }
	}
}
