// Part of the UnityEngine stand-in (the engine can't be had here): objects, game objects, components and
// behaviours with Unity's lifetime rules (Awake/OnEnable on creation, Start before the first Update,
// Destroy at frame end, a destroyed object compares equal to null).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId_;
		internal readonly int id_ = ++nextId_;
		internal bool destroyed_;
		string name_;

		public string name { get { return name_ ?? GetType().Name; } set { name_ = value; } }
		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() { return id_; }
		public override int GetHashCode() { return id_; }
		public override bool Equals(object other) { return other is Object ? (Object)other == this : (other == null && destroyed_); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed_; }
		public static implicit operator bool(Object o) { return alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (!alive(a)) return !alive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!alive(obj)) return;
			if (t > 0f) { Player.DestroyLater(obj, Time.time + t); return; }
			Player.destroyQueue_.Add(obj);
		}
		public static void DestroyObject(Object obj) { Destroy(obj); }
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		/// <summary>
		/// allowDestroyingAssets is ignored, so assets are destroyed like scene objects, where
		/// Unity refuses to destroy an asset unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Player.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			// As Unity: only a root object is kept; a child goes with its scene's root.
			if (go != null && go.transform.parent_ == null) go.persistent_ = true;
		}

		internal virtual void OnDestroyed() { destroyed_ = true; }

		public static Object Instantiate(Object original) { return Player.Clone(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Player.Clone(original, null);
			Transform t = Player.TransformOf(o);
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}
		public static Object Instantiate(Object original, Transform parent) { return Player.Clone(original, parent); }
		/// <summary>
		/// instantiateInWorldSpace is ignored, so this acts like the two-argument overload, where
		/// Unity keeps the world pose only when it is true.
		/// </summary>
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Player.Clone(original, parent); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Player.Clone(original, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Player.Clone(original, parent); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Player.Live())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components_) if (type.IsInstanceOfType(c) && !c.destroyed_) found.Add(c);
			}
			return found.ToArray();
		}
	}

	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSave = 52, HideAndDontSave = 61 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components_ = new List<Component>();
		internal bool activeSelf_ = true;
		internal bool persistent_;
		// A loaded asset that is not in the scene: its behaviours get no events.
		internal bool asset_;
		// Art that does not exist: GetComponent gives a blank component instead of null.
		internal bool placeholder_;
		Transform transform_;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform_ = new Transform();
			transform_.gameObject_ = this;
			components_.Add(transform_);
			Player.all_.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return transform_; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag here, where Unity throws when a tag is set that the
		/// project does not define.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool isStatic { get; set; }
		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed_) return false;
				for (Transform t = transform_; t != null; t = t.parent_) if (!t.gameObject_.activeSelf_ || t.gameObject_.asset_) return false;
				return true;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActiveRecursively(bool state) { SetActive(state); }

		public void SetActive(bool value)
		{
			if (activeSelf_ == value) return;
			bool wasActive = activeInHierarchy;
			activeSelf_ = value;
			bool isActive = activeInHierarchy;
			if (wasActive != isActive) Player.ActivationChanged(this, isActive);
		}

		/// <summary>
		/// This is a plain string comparison, so an undefined tag just gives false, where Unity
		/// reports an error for it.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return transform_;
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject_ = this;
			components_.Add(c);
			if (placeholder_) Player.FillBlankReferences(c);
			Player.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components_) if (!c.destroyed_ && type.IsInstanceOfType(c)) return c;
			if (placeholder_ && typeof(Component).IsAssignableFrom(type))
			{
				// A blank prefab holds the subclass of the type asked that it is named after (a "ContinueDialog" holds a
				// ContinueDialog, which is a Dialog), else the type itself.
				string n = name.Replace("(Clone)", "");
				n = n.Substring(n.LastIndexOf('/') + 1);
				Type t = n != type.Name ? Player.TypeNamed(n, type) : null;
				if (t != null) return AddComponent(t);
				if (!type.IsAbstract) return AddComponent(type);
			}
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components_) if (!c.destroyed_ && c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>() { return Player.Collect<T>(this, false, true); }
		public Component[] GetComponents(Type type) { return Player.Collect<Component>(this, false, true).FindAll(type); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T c = GetComponent<T>();
			if (c != null && (includeInactive || activeInHierarchy)) return c;
			T[] all = Player.Collect<T>(this, true, includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrNull(); }
		public T[] GetComponentsInChildren<T>() { return Player.Collect<T>(this, true, false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Player.Collect<T>(this, true, includeInactive); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return Player.Collect<Component>(this, true, includeInactive).FindAll(type); }
		/// <summary>
		/// Inactive objects are searched too, where Unity returns only components on active
		/// GameObjects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform_; t != null; t = t.parent_)
			{
				T c = t.gameObject_.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
		/// <summary>
		/// includeInactive is ignored, and components of inactive parents are always included,
		/// where Unity leaves them out unless it is true.
		/// </summary>
		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			var list = new List<T>();
			for (Transform t = transform_; t != null; t = t.parent_) list.AddRange(t.gameObject_.GetComponents<T>());
			return list.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		/// <summary>
		/// options is never passed on, so both options act alike, where Unity logs an error under
		/// RequireReceiver when no method receives the message.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			foreach (Component c in components_.ToArray())
				if (c is MonoBehaviour && !c.destroyed_) Player.CallMessage((MonoBehaviour)c, methodName, value);
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		/// <summary>
		/// options is ignored here as well.
		/// </summary>
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			foreach (MonoBehaviour m in Player.Collect<MonoBehaviour>(this, true, false)) Player.CallMessage(m, methodName, parameter);
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			for (Transform t = transform_; t != null; t = t.parent_) t.gameObject_.SendMessage(methodName, value, options);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Player.Live())
			{
				if (!go.activeInHierarchy) continue;
				if (name.IndexOf('/') < 0) { if (go.name == name) return go; continue; }
				if (go.transform.parent_ != null) continue;
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				if (slash < 0) { if (go.name == path) return go; continue; }
				if (go.name != path.Substring(0, slash)) continue;
				Transform t = go.transform.Find(path.Substring(slash + 1));
				if (t != null) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (GameObject go in Player.Live()) if (go.activeInHierarchy && go.tag == tag) list.Add(go);
			return list.ToArray();
		}
		/// <summary>
		/// Only a named empty object is made, where Unity also adds the primitive's mesh filter,
		/// renderer and collider.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type) { return new GameObject(type.ToString()); }
	}

	static class ComponentArrays
	{
		public static Component[] FindAll(this Component[] all, Type type) { return Array.FindAll(all, c => type.IsInstanceOfType(c)); }
		public static Component FirstOrNull(this Component[] all) { return all.Length > 0 ? all[0] : null; }
	}

	public class Component : Object
	{
		internal GameObject gameObject_;
		public GameObject gameObject { get { return gameObject_; } }
		public Transform transform { get { return gameObject_ == null ? null : gameObject_.transform; } }
		public new string name { get { return gameObject_ == null ? base.name : gameObject_.name; } set { if (gameObject_ != null) gameObject_.name = value; else base.name = value; } }
		public string tag { get { return gameObject_.tag; } set { gameObject_.tag = value; } }
		public bool CompareTag(string t) { return gameObject_.CompareTag(t); }

		public T GetComponent<T>() { return gameObject_.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject_.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject_.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject_.GetComponents<T>(); }
		public Component[] GetComponents(Type type) { return gameObject_.GetComponents(type); }
		public T GetComponentInChildren<T>() { return gameObject_.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return gameObject_.GetComponentInChildren<T>(includeInactive); }
		public Component GetComponentInChildren(Type type) { return gameObject_.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return gameObject_.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject_.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type) { return gameObject_.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return gameObject_.GetComponentsInChildren(type, includeInactive); }
		public T GetComponentInParent<T>() { return gameObject_.GetComponentInParent<T>(); }
		public T[] GetComponentsInParent<T>() { return gameObject_.GetComponentsInParent<T>(); }
		public T[] GetComponentsInParent<T>(bool includeInactive) { return gameObject_.GetComponentsInParent<T>(includeInactive); }
		public void SendMessage(string methodName) { gameObject_.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject_.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject_.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject_.SendMessage(methodName, options); }
		public void BroadcastMessage(string methodName) { gameObject_.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { gameObject_.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObject_.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { gameObject_.BroadcastMessage(methodName, parameter, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject_.SendMessageUpwards(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool enabled_ = true;
		public bool enabled
		{
			get { return enabled_; }
			set
			{
				if (enabled_ == value) return;
				enabled_ = value;
				if (this is MonoBehaviour && gameObject_ != null && gameObject_.activeInHierarchy)
					Player.EnabledChanged((MonoBehaviour)this, value);
			}
		}
		public bool isActiveAndEnabled { get { return enabled_ && gameObject_ != null && gameObject_.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken_, started_, onEnabled_;
		internal readonly List<Coroutine> coroutines_ = new List<Coroutine>();
		public bool useGUILayout { get; set; }

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine(this, routine);
			coroutines_.Add(co);
			co.Step();
			return co;
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Player.FindMethod(GetType(), methodName);
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			Coroutine co = StartCoroutine(routine);
			co.methodName_ = methodName;
			return co;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines_) if (c.root_ == routine) c.done_ = true; }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done_ = true; }
		public void StopCoroutine(string methodName) { foreach (Coroutine c in coroutines_) if (c.methodName_ == methodName) c.done_ = true; }
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines_) c.done_ = true; }

		public void Invoke(string methodName, float time) { Player.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Player.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Player.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Player.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return Player.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Player.IsInvoking(this, methodName); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds_;
		public WaitForSeconds(float seconds) { seconds_ = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float until_;
		public WaitForSecondsRealtime(float time) { until_ = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < until_; } }
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate_;
		public WaitUntil(Func<bool> predicate) { predicate_ = predicate; }
		public override bool keepWaiting { get { return !predicate_(); } }
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate_;
		public WaitWhile(Func<bool> predicate) { predicate_ = predicate; }
		public override bool keepWaiting { get { return predicate_(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress is only 0 or 1 here, where Unity reports values in between while the operation
		/// runs.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	/// <summary>A running coroutine: steps after Update each frame until its enumerator ends.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner_;
		internal readonly IEnumerator root_;
		internal string methodName_;
		internal bool done_;
		readonly Stack<IEnumerator> stack_ = new Stack<IEnumerator>();
		object wait_;
		float waitUntil_;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			owner_ = owner;
			root_ = routine;
			stack_.Push(routine);
		}

		bool Waiting()
		{
			if (wait_ == null) return false;
			if (wait_ is WaitForSeconds) return Time.time < waitUntil_;
			if (wait_ is AsyncOperation) return !((AsyncOperation)wait_).isDone;
			if (wait_ is Coroutine) return !((Coroutine)wait_).done_;
			// WaitForEndOfFrame, WaitForFixedUpdate and any other yielded value wait only until
			// the next step, not until the end of the current frame or the next physics step as in
			// Unity.
			return false;
		}

		internal void Step()
		{
			if (done_ || Waiting()) return;
			wait_ = null;
			while (stack_.Count > 0)
			{
				IEnumerator top = stack_.Peek();
				if (!top.MoveNext())
				{
					stack_.Pop();
					if (top is CustomYieldInstruction) return;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { stack_.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) waitUntil_ = Time.time + ((WaitForSeconds)y).seconds_;
				wait_ = y;
				return;
			}
			done_ = true;
		}
	}
}
