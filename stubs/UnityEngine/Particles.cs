// Part of the UnityEngine stand-in (the engine can't be had here): the particle system. Nothing is drawn and
// no particle is emitted (the effects' art does not exist); playing runs the system's clock for its duration.
using System;

namespace UnityEngine
{
	public enum ParticleSystemSimulationSpace { Local, World, Custom }

	public sealed class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position;
			public Vector3 velocity;
			public float size;
			public float lifetime;
			public float startLifetime;
			public Color32 color;
		}

		Particle[] particles_ = new Particle[0];
		float startedAt_ = -1f;
		float pausedTime_;

		public int maxParticles { get; set; } = 1000;
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;
		public float startLifetime { get; set; } = 5f;
		public float startDelay { get; set; }
		public Color startColor { get; set; } = Color.white;
		public float gravityModifier { get; set; }
		public float playbackSpeed { get; set; } = 1f;
		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public bool enableEmission { get; set; } = true;
		public float emissionRate { get; set; } = 10f;
		public ParticleSystemSimulationSpace simulationSpace { get; set; }
		public int particleCount { get { return particles_.Length; } }

		public bool isPlaying { get { return startedAt_ >= 0f && (loop || elapsed < startDelay + duration); } }
		public bool isStopped { get { return !isPlaying; } }
		public bool isPaused { get { return startedAt_ < 0f && pausedTime_ > 0f; } }
		float elapsed { get { return (Time.time - startedAt_) * playbackSpeed; } }
		public float time
		{
			get { return startedAt_ < 0f ? pausedTime_ : loop ? elapsed - (float)Math.Floor(elapsed / duration) * duration : Mathf.Min(elapsed, duration); }
			set { if (startedAt_ >= 0f) startedAt_ = Time.time - value / Mathf.Max(playbackSpeed, 1e-5f); else pausedTime_ = value; }
		}

		ParticleSystem[] withChildren(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (ParticleSystem p in this.withChildren(withChildren)) if (p.startedAt_ < 0f) p.startedAt_ = Time.time - p.pausedTime_ / Mathf.Max(p.playbackSpeed, 1e-5f); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem p in this.withChildren(withChildren)) { p.startedAt_ = -1f; p.pausedTime_ = 0f; } }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { foreach (ParticleSystem p in this.withChildren(withChildren)) { p.pausedTime_ = p.time; p.startedAt_ = -1f; } }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { foreach (ParticleSystem p in this.withChildren(withChildren)) p.particles_ = new Particle[0]; }
		/// <summary>
		/// This only records t as the time reported, and resumed from, while the system is stopped
		/// or paused, so a playing system ignores it. Unity's Simulate advances the particles by t
		/// and leaves the system paused.
		/// </summary>
		public void Simulate(float t) { pausedTime_ = t; }
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren) { foreach (ParticleSystem p in this.withChildren(withChildren)) if (p.isPlaying || p.particles_.Length > 0) return true; return false; }
		/// <summary>
		/// Empty here, so particleCount changes only through SetParticles and Clear. Unity's Emit
		/// creates count new particles at once.
		/// </summary>
		public void Emit(int count) { }

		public int GetParticles(Particle[] particles)
		{
			int n = Math.Min(particles.Length, particles_.Length);
			Array.Copy(particles_, particles, n);
			return n;
		}
		public void SetParticles(Particle[] particles, int size)
		{
			particles_ = new Particle[Math.Min(size, particles.Length)];
			Array.Copy(particles, particles_, particles_.Length);
		}
	}
}
