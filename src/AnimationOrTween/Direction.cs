/*
 * Three tween play directions, with Toggle as zero between Reverse at minus one and Forward at
 * one.
 */
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
