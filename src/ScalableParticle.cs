/*
 * Records, at Awake, the max particle count, start size, start speed and gravity modifier of every
 * ParticleSystem on this object and its children, and later rescales those systems. SetParameter
 * writes scaled copies of the recorded values, so repeated calls do not compound. Scale sets the
 * transform's uniform local scale and also rescales live particles of systems simulating in local
 * space. Both read infos, which Awake fills.
 */
using UnityEngine;

public class ScalableParticle : MonoBehaviour
{
	public class Info
	{
		public ParticleSystem particle;
		public int maxParticles;
		public float startSize;
		public float startSpeed;
		public float gravityModifier;
	}

	private Info[] infos;

	public Info[] Infos
	{
		get { return infos; }
	}

	/// <summary>
	/// True if any recorded system is playing; false when none is, including when no systems were
	/// found.
	/// </summary>
	public bool IsPlaying
	{
		get
		{
			foreach (var info in infos)
			{
				if (info.particle.isPlaying)
				{
					return true;
				}
			}

			return false;
		}
	}

	public Transform CachedTrans
	{
		get;
		private set;
	}

	private void Awake()
	{
		CachedTrans = transform;

		ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>();

		infos = new Info[particles.Length];

		for (int i = 0; i < particles.Length; ++i)
		{
			ParticleSystem particle = particles[i];

			Info info = new Info();
			info.particle = particle;
			info.maxParticles = particle.maxParticles;
			info.startSize = particle.startSize;
			info.startSpeed = particle.startSpeed;
			info.gravityModifier = particle.gravityModifier;

			infos[i] = info;
		}
	}

	public void SetParameter(float scale, float playbackSpeed, int maxParticles)
	{
		foreach (var info in infos)
		{
			// A value of 0 or less, or one at or above the recorded count, keeps the recorded
			// count; e.g. with 100 recorded, 30 gives 30 and 200 gives 100.
			info.particle.maxParticles = (maxParticles > 0 && maxParticles < info.maxParticles ? maxParticles : info.maxParticles);
			info.particle.startSize = info.startSize * scale;
			info.particle.startSpeed = info.startSpeed * scale;
			info.particle.gravityModifier = info.gravityModifier * scale;
			info.particle.playbackSpeed = playbackSpeed;
		}
	}

	public void Scale(float scale)
	{
		CachedTrans.localScale = Vector3.one * scale;

		foreach (var info in infos)
		{
			if (info.particle.simulationSpace == ParticleSystemSimulationSpace.Local)
			{
				ForceScaleParticles(info.particle, scale);
			}
		}
	}

	private void ForceScaleParticles(ParticleSystem ps, float scale)
	{
		// The buffer is sized to the current maxParticles, so GetParticles can copy every live
		// particle.
		var particles = new ParticleSystem.Particle[ps.maxParticles];
		int amountOfLiveParticles = ps.GetParticles(particles);

		for (int i = 0; i < amountOfLiveParticles; ++i)
		{
			// Unlike SetParameter, this multiplies live values in place, so two calls of Scale(2)
			// leave existing particles scaled by 4.
			particles[i].position *= scale;
			particles[i].size *= scale;
		}

		ps.SetParticles(particles, amountOfLiveParticles);
	}
}
