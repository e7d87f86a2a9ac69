/*
 * Exposes one serialized success animation through a get/set property.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUICompositionSuccess : MonoBehaviour
	{
		[SerializeField] private Animation _animation;

		public Animation successAnimation
		{
			get
			{
				return _animation;
			}
			set
			{
				_animation = value;
			}
		}
	}
}
