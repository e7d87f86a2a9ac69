/*
 * Exposes the first result cut-in's inspector-assigned Animation through a getter-only property.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIPVPResultCutIn01Contest : MonoBehaviour
	{
		[SerializeField]
		private Animation _cutInAnimation;

        public Animation cutInAnimation { get { return _cutInAnimation; } }
	}
}
