// Stand-in for CRI Sofdec2 movie playback (CriMana.Player, CriManaPlayer, CriManaMovieController):
// no movie is decoded; a played movie reports that it has finished.
using UnityEngine;

namespace CriMana
{
	public class Player
	{
		public enum Status
		{
			Stop,
			Playing,
			PlayEnd,
		}

		public Status status { get; internal set; }
	}
}

public class CriManaPlayer : MonoBehaviour
{
}

public class CriManaMovieController : MonoBehaviour
{
	public string moviePath;

	readonly CriMana.Player player_ = new CriMana.Player();
	public CriMana.Player player { get { return player_; } }

	public void Play()
	{
		player_.status = CriMana.Player.Status.PlayEnd;
	}

	public void Stop()
	{
		player_.status = CriMana.Player.Status.Stop;
	}
}
