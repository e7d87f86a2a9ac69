// Part of the UnityEngine stand-in (the engine can't be had here): legacy Animation with its states and
// clips, curves, and the Animator. Clips hold no art: a state's time runs with game time over the clip's
// length and a Play of a clip that exists nowhere ends at once, so code waiting for an animation goes on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers, BasedOnClipBounds, BasedOnUserBounds }
	public enum AnimationBlendMode { Blend, Additive }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
		public float floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
	}

	public class Motion : Object { }

	public sealed class AnimationClip : Motion
	{
		readonly List<AnimationEvent> events_ = new List<AnimationEvent>();
		public float length { get; set; }
		public float frameRate { get; set; } = 60f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; } = true;
		public AnimationEvent[] events { get { return events_.ToArray(); } set { events_.Clear(); events_.AddRange(value); } }
		public void AddEvent(AnimationEvent evt) { events_.Add(evt); }
		/// <summary>
		/// Does nothing here, whereas Unity's SampleAnimation poses the GameObject's animated
		/// properties as the clip stands at the given time.
		/// </summary>
		public void SampleAnimation(GameObject go, float time) { }
	}

	public sealed class AnimationState
	{
		internal readonly Animation owner_;
		float time_;
		float updatedAt_;
		bool enabled_;

		internal AnimationState(Animation owner, AnimationClip clip, string name)
		{
			owner_ = owner; this.clip = clip; this.name = name;
			wrapMode = clip.wrapMode;
		}

		public AnimationClip clip { get; private set; }
		public string name { get; set; }
		public float speed { get; set; } = 1f;
		public float weight { get; set; } = 1f;
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public float length { get { return clip.length; } }
		public bool enabled { get { advance(); return enabled_; } set { advance(); enabled_ = value; } }
		public float time { get { advance(); return time_; } set { advance(); time_ = value; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }

		WrapMode mode { get { return wrapMode != WrapMode.Default ? wrapMode : owner_.wrapMode; } }

		// Brings the state up to the game clock: time runs while enabled; Once/Default ends at the clip's end.
		void advance()
		{
			float now = Time.time;
			float dt = now - updatedAt_;
			updatedAt_ = now;
			if (!enabled_ || dt <= 0f) return;
			time_ += dt * speed;
			WrapMode m = mode;
			if (m == WrapMode.Loop || m == WrapMode.PingPong || m == WrapMode.ClampForever) return;
			if (speed >= 0f ? time_ >= length : time_ <= 0f) { enabled_ = false; time_ = 0f; }
		}
		internal void Start()
		{
			updatedAt_ = Time.time;
			enabled_ = true;
			WrapMode m = mode;
			if (length <= 0f && m != WrapMode.Loop && m != WrapMode.PingPong && m != WrapMode.ClampForever) { enabled_ = false; time_ = 0f; }
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states_ = new List<AnimationState>();
		// The clips that a prefab's Animation holds (Unity serializes them as m_Animations): given by the prefab shapes.
		[SerializeField] AnimationClip[] m_Animations = new AnimationClip[0];
		AnimationClip clip_;
		// A blank Animation (its art is missing) has a blank clip, and a blank state for any clip name asked of it.
		public AnimationClip clip { get { return clip_ == null && gameObject_.placeholder_ ? clip_ = new AnimationClip() : clip_; } set { clip_ = value; } }
		public WrapMode wrapMode { get; set; }
		public bool playAutomatically { get; set; } = true;
		public bool animatePhysics { get; set; }
		public AnimationCullingType cullingType { get; set; }

		public AnimationState this[string name] { get { return state(name); } }
		public IEnumerator GetEnumerator() { return states_.ToArray().GetEnumerator(); }
		public int GetClipCount() { return states_.Count; }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }
		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			states_.Add(new AnimationState(this, clip, newName));
		}
		// Instantiate gives the clone the original's clips, each under its name.
		internal void CopyClips(Animation original) { foreach (AnimationState s in original.states_) AddClip(s.clip, s.name); }
		public void RemoveClip(string clipName) { states_.RemoveAll(s => s.name == clipName); }
		public void RemoveClip(AnimationClip clip) { states_.RemoveAll(s => s.clip == clip); }

		AnimationState state(string name)
		{
			AnimationState s = states_.Find(o => o.name == name);
			AnimationClip held = s == null ? Array.Find(m_Animations, c => c.name == name) : null;
			if (held != null) states_.Add(s = new AnimationState(this, held, name));
			if (s == null && clip_ != null && clip_.name == name) states_.Add(s = new AnimationState(this, clip_, name));
			if (s == null && gameObject_.placeholder_) states_.Add(s = new AnimationState(this, new AnimationClip { name = name }, name));
			return s;
		}

		public bool isPlaying { get { foreach (AnimationState s in states_) if (s.enabled) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play() { return clip != null && Play(clip.name); }
		/// <summary>
		/// The play mode is dropped here, so only the states on the clip's layer stop, where
		/// Unity's PlayMode.StopAll would stop every state.
		/// </summary>
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = state(animation);
			if (s == null) return false;
			foreach (AnimationState o in states_) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.enabled = false;
			s.time = 0f;
			s.weight = 1f;
			s.Start();
			return true;
		}
		/// <summary>
		/// There is no fade here: the state starts at full weight at once and the others on its
		/// layer stop at once, where Unity fades them over fadeLength.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
		/// <summary>
		/// Unlike Unity's Blend, which moves only this state's weight toward the target and leaves
		/// the other states playing, this ignores targetWeight and stops the others on its layer.
		/// </summary>
		public void Blend(string animation) { Play(animation); }
		public void Blend(string animation, float targetWeight, float fadeLength) { Play(animation); }
		// No queue: the queued clip starts when nothing is playing, else it starts now as well.
		public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }
		public AnimationState PlayQueued(string animation, QueueMode queue) { Play(animation); return this[animation]; }
		public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }
		public void Stop() { foreach (AnimationState s in states_) { s.enabled = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }
		public void Rewind() { foreach (AnimationState s in states_) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }
		/// <summary>
		/// Empty, while Unity's Sample applies the current states to the object at once.
		/// </summary>
		public void Sample() { }
	}

	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;
		public int tangentMode;
		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; tangentMode = 0;
		}
	}

	[Serializable]
	public sealed class AnimationCurve
	{
		List<Keyframe> keys_ = new List<Keyframe>();
		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys { get { return keys_.ToArray(); } set { keys_ = new List<Keyframe>(value); keys_.Sort((a, b) => a.time.CompareTo(b.time)); } }
		public int length { get { return keys_.Count; } }
		public Keyframe this[int index] { get { return keys_[index]; } }
		public WrapMode preWrapMode { get; set; } = WrapMode.ClampForever;
		public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;

		public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
		public int AddKey(Keyframe key)
		{
			if (keys_.Exists(k => k.time == key.time)) return -1;
			int i = 0;
			while (i < keys_.Count && keys_[i].time < key.time) i++;
			keys_.Insert(i, key);
			return i;
		}
		public int MoveKey(int index, Keyframe key) { keys_.RemoveAt(index); return AddKey(key); }
		public void RemoveKey(int index) { keys_.RemoveAt(index); }

		/// <summary>Hermite interpolation between the keys around the time, clamped outside them (or looped).</summary>
		public float Evaluate(float time)
		{
			int n = keys_.Count;
			if (n == 0) return 0f;
			Keyframe first = keys_[0], last = keys_[n - 1];
			float span = last.time - first.time;
			if (span > 0f && (time < first.time && (preWrapMode == WrapMode.Loop || preWrapMode == WrapMode.PingPong) || time > last.time && (postWrapMode == WrapMode.Loop || postWrapMode == WrapMode.PingPong)))
			{
				WrapMode wm = time < first.time ? preWrapMode : postWrapMode;
				time = first.time + (wm == WrapMode.Loop ? repeat(time - first.time, span) : span - Math.Abs(repeat(time - first.time, span * 2f) - span));
			}
			if (time <= first.time) return first.value;
			if (time >= last.time) return last.value;
			int i = 1;
			while (keys_[i].time < time) i++;
			Keyframe a = keys_[i - 1], b = keys_[i];
			float dt = b.time - a.time;
			float t = (time - a.time) / dt;
			float t2 = t * t, t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
		}

		static float repeat(float t, float length) { return t - (float)Math.Floor(t / length) * length; }

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float s = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, s), new Keyframe(timeEnd, valueEnd, s, 0f));
		}
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
		}
		public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
		{
			return new AnimationCurve(new Keyframe(timeStart, value), new Keyframe(timeEnd, value));
		}
	}

	public class RuntimeAnimatorController : Object
	{
		/// <summary>
		/// This is always empty here, while in Unity it lists the clips the controller uses.
		/// </summary>
		public AnimationClip[] animationClips { get { return new AnimationClip[0]; } }
	}

	public struct AnimatorStateInfo
	{
		internal int nameHash_;
		internal float normalizedTime_;
		internal float length_;
		public bool IsName(string name) { return Animator.StringToHash(name) == nameHash_ || Animator.StringToHash(name.Substring(name.LastIndexOf('.') + 1)) == nameHash_; }
		public int shortNameHash { get { return nameHash_; } }
		public int fullPathHash { get { return nameHash_; } }
		public int nameHash { get { return nameHash_; } }
		public float normalizedTime { get { return normalizedTime_; } }
		public float length { get { return length_; } }
		/// <summary>
		/// These are fixed answers here: no state loops and no tag matches, whatever the controller
		/// holds.
		/// </summary>
		public bool loop { get { return false; } }
		public bool IsTag(string tag) { return false; }
	}

	/// <summary>An animator with no controller art: Play puts it in the named state, where it stays (its clip
	/// is empty, so the state counts as played through); parameters are kept and read back.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> params_ = new Dictionary<int, object>();
		readonly Dictionary<int, int> layerStates_ = new Dictionary<int, int>();

		/// <summary>
		/// Null gives 0 and any other name goes through string.GetHashCode, so these hashes need
		/// not equal the ones Unity gives for the same name.
		/// </summary>
		public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }

		public float speed { get; set; } = 1f;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public bool applyRootMotion { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }
		/// <summary>
		/// These are fixed here: the animator counts as initialized and has one layer, whatever
		/// controller is set.
		/// </summary>
		public bool isInitialized { get { return true; } }
		public int layerCount { get { return 1; } }

		public void Play(string stateName) { Play(StringToHash(stateName), -1, 0f); }
		public void Play(string stateName, int layer) { Play(StringToHash(stateName), layer, 0f); }
		public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
		/// <summary>
		/// A layer of -1 is taken as layer 0, and normalizedTime is ignored here rather than
		/// setting where the state starts.
		/// </summary>
		public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) { layerStates_[Math.Max(layer, 0)] = stateNameHash; }
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
		public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			int hash;
			layerStates_.TryGetValue(layerIndex, out hash);
			return new AnimatorStateInfo { nameHash_ = hash, normalizedTime_ = 1f };
		}
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
		/// <summary>
		/// This is never true here, since CrossFade switches the state at once and ignores
		/// transitionDuration.
		/// </summary>
		public bool IsInTransition(int layerIndex) { return false; }

		T get<T>(string name) { object v; return params_.TryGetValue(StringToHash(name), out v) && v is T ? (T)v : default(T); }
		public void SetTrigger(string name) { params_[StringToHash(name)] = true; }
		public void ResetTrigger(string name) { params_.Remove(StringToHash(name)); }
		public void SetBool(string name, bool value) { params_[StringToHash(name)] = value; }
		public bool GetBool(string name) { return get<bool>(name); }
		public void SetInteger(string name, int value) { params_[StringToHash(name)] = value; }
		public int GetInteger(string name) { return get<int>(name); }
		public void SetFloat(string name, float value) { params_[StringToHash(name)] = value; }
		public float GetFloat(string name) { return get<float>(name); }
		public void Rebind() { layerStates_.Clear(); }
		/// <summary>
		/// Empty here: Unity's Update advances the animator by deltaTime, while here states and
		/// parameters stay as they are.
		/// </summary>
		public void Update(float deltaTime) { }
	}

	public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}
}
