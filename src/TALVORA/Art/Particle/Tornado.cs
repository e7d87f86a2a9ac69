/*
 * Empty component requiring a ParticleSystem, running in edit mode, with an Effects menu entry.
 */
using UnityEngine;

namespace TALVORA.Art.Particle 
{
	[RequireComponent (typeof (ParticleSystem))]
	[RequireComponent (typeof (ParticleSystem))]
	[ExecuteInEditMode]
	[AddComponentMenu("Effects/Particle System/Tornado")]
	public class Tornado : MonoBehaviour
	{
	}
}
