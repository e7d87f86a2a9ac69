/*
 * Plays a one-shot animation clip on a result UI element, tracks whether it is still running, and
 * exposes the element's event listener.
 */
using UnityEngine;

namespace Rpg
{
	public class RpgIfResult : MonoBehaviour
	{
		public void Play( string motion )
		{
			_animationEffect.wrapMode = WrapMode.Once ;
			_animationEffect.Play( motion ) ;
			isPlaying_ = true ;
		}		

		/// <summary>
		/// Polls for the end of the clip, so it must be called repeatedly after Play; it clears the
		/// flag only once the named clip has stopped, and does nothing if Play was never called.
		/// </summary>
		public void Wait( string motion )
		{
			if ( isPlaying_ == true && ( _animationEffect.IsPlaying( motion ) == false ) )
			{
				isPlaying_ = false ;
			}
		}

		public UIEventListener	eventListener
		{
			get
			{
				return _eventListener ;
			}
		}

		//--------------
		//	local
		//--------------
		private	bool	isPlaying_ ;

		//---------------
		//	参照
		//---------------
		[SerializeField]	private UIEventListener	_eventListener ;
		[SerializeField]	private Animation	_animationEffect ;
	}
}
