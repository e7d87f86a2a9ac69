/*
 * Forwards play, stop and state queries to the assigned MediaPlayerCtrl, which must be set in the
 * inspector.
 */
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// UIMP4Movie
	/// </summary>
	public class SimUIMP4Movie : MonoBehaviour
	{
		[SerializeField]
		MediaPlayerCtrl _movieControl;

		public void Play()
		{
			_movieControl.Play();
		}

		public void Stop()
		{
			_movieControl.Stop();
		}

		public MediaPlayerCtrl.MEDIAPLAYER_STATE GetStatus()
		{
			return _movieControl.GetCurrentState();
		}
	}
}
