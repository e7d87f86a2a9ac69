// Stand-in for the MediaPlayerCtrl movie plug-in: no movie is decoded; the player is ready at once
// and a played movie reports that it has ended.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
	public enum MEDIAPLAYER_STATE
	{
		READY,
		END,
		STOPPED,
	}

	MEDIAPLAYER_STATE state_ = MEDIAPLAYER_STATE.READY;

	public void Play()
	{
		state_ = MEDIAPLAYER_STATE.END;
	}

	public void Stop()
	{
		state_ = MEDIAPLAYER_STATE.STOPPED;
	}

	public MEDIAPLAYER_STATE GetCurrentState()
	{
		return state_;
	}
}
