/*
 * Holds an Animation reference, set in the inspector, for the success title.
 */
using UnityEngine;

namespace Rpg.Battle
{
	public class ResultSuccessTitleView : MonoBehaviour 
	{
		[SerializeField] private Animation anim;
	}
}
