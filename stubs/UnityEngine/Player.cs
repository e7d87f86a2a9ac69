// Part of the UnityEngine stand-in (the engine can't be had here): the player loop that the host drives.
// It calls the behaviours' messages as Unity does, runs coroutines and invokes, destroys at frame end and
// loads scenes from the host's scene table (scenes themselves can't be had: the table builds their roots).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Player
	{
		internal static readonly List<GameObject> all_ = new List<GameObject>();
		internal static readonly List<Object> destroyQueue_ = new List<Object>();
		static readonly List<KeyValuePair<float, Object>> delayed_ = new List<KeyValuePair<float, Object>>();
		static readonly List<InvokeEntry> invokes_ = new List<InvokeEntry>();
		static readonly List<string> sceneNames_ = new List<string>();
		static readonly Dictionary<string, Action> scenes_ = new Dictionary<string, Action>();
		static string pendingScene_;
		static readonly List<AsyncOperation> pendingOps_ = new List<AsyncOperation>();

		class InvokeEntry { public MonoBehaviour target; public string method; public float at; public float repeat; }

		/// <summary>The scene table: name and build index (order of adding) to what builds the scene.</summary>
		public static void AddScene(string name, Action build) { sceneNames_.Add(name); scenes_[name] = build; }
		public static IList<string> sceneNames { get { return sceneNames_; } }
		public static string loadedLevelName { get; private set; } = "";
		public static int loadedLevel { get { return sceneNames_.IndexOf(loadedLevelName); } }
		public static int frameCount { get; private set; }

		/// <summary>Every live game object of the scene (not loaded assets).</summary>
		public static IEnumerable<GameObject> Live()
		{
			foreach (GameObject go in all_.ToArray()) if (!go.destroyed_ && !go.transform.root.gameObject_.asset_) yield return go;
		}

		/// <summary>Asks for a scene by name or build index; it loads at the end of the frame.</summary>
		public static void RequestScene(string name, AsyncOperation op)
		{
			if (!scenes_.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' is not in the scene table"); return; }
			pendingScene_ = name;
			if (op != null) pendingOps_.Add(op);
		}
		public static string SceneName(int index) { return index >= 0 && index < sceneNames_.Count ? sceneNames_[index] : "#" + index; }

		/// <summary>Loads a scene now: every object not kept by DontDestroyOnLoad goes, then the table builds the new one.</summary>
		public static void LoadSceneNow(string name)
		{
			foreach (GameObject go in Live())
				if (go.transform.parent_ == null && !go.persistent_) DestroyNow(go);
			loadedLevelName = name;
			scenes_[name]();
			// What the new scene's Awake destroys goes before its first Start, as in Unity.
			FlushDestroys();
			foreach (GameObject go in Live())
				foreach (Component c in go.components_.ToArray())
					if (c is MonoBehaviour) CallMessage((MonoBehaviour)c, "OnLevelWasLoaded", loadedLevel);
		}

		/// <summary>One frame: Start, FixedUpdate (once per fixed step passed), Update, coroutines, invokes, LateUpdate,
		/// OnGUI (one GUI pass), then frame-end destroys and scene loads.</summary>
		public static void RunFrame()
		{
			frameCount++;
			Time.Advance();
			List<MonoBehaviour> behaviours = ActiveBehaviours();
			foreach (MonoBehaviour m in behaviours) if (Runs(m) && !m.started_) { m.started_ = true; Call(m, "Start"); }
			while (Time.FixedStep())
				foreach (MonoBehaviour m in behaviours) if (Runs(m)) Call(m, "FixedUpdate");
			foreach (MonoBehaviour m in behaviours) if (Runs(m)) Call(m, "Update");
			foreach (MonoBehaviour m in behaviours)
			{
				if (!Runs(m)) continue;
				foreach (Coroutine co in m.coroutines_.ToArray()) co.Step();
				m.coroutines_.RemoveAll(c => c.done_);
			}
			RunInvokes();
			foreach (MonoBehaviour m in behaviours) if (Runs(m)) Call(m, "LateUpdate");
			GUI.BeginPass();
			foreach (MonoBehaviour m in behaviours) if (Runs(m)) Call(m, "OnGUI");
			GUI.EndPass();
			EndOfFrame();
			Input.EndFrame();
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes_.ToArray())
			{
				if (Time.time < e.at) continue;
				if (!e.target || !e.target.isActiveAndEnabled && e.repeat < 0f) { invokes_.Remove(e); continue; }
				if (e.repeat < 0f) invokes_.Remove(e); else e.at += Mathf.Max(e.repeat, 0.0001f);
				CallMessage(e.target, e.method, null);
			}
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<float, Object> d in delayed_.ToArray())
				if (Time.time >= d.Key) { delayed_.Remove(d); destroyQueue_.Add(d.Value); }
			FlushDestroys();
			if (pendingScene_ != null)
			{
				string name = pendingScene_;
				pendingScene_ = null;
				LoadSceneNow(name);
				foreach (AsyncOperation op in pendingOps_) op.isDone = true;
				pendingOps_.Clear();
			}
			all_.RemoveAll(go => go.destroyed_);
		}

		static void FlushDestroys()
		{
			while (destroyQueue_.Count > 0)
			{
				Object[] queue = destroyQueue_.ToArray();
				destroyQueue_.Clear();
				foreach (Object o in queue) DestroyNow(o);
			}
		}

		static bool Runs(MonoBehaviour m) { return !m.destroyed_ && m.enabled_ && m.gameObject_.activeInHierarchy; }

		static List<MonoBehaviour> ActiveBehaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in Live())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components_) if (c is MonoBehaviour && Runs((MonoBehaviour)c)) list.Add((MonoBehaviour)c);
			}
			return list;
		}

		internal static void DestroyLater(Object obj, float at) { delayed_.Add(new KeyValuePair<float, Object>(at, obj)); }

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed_) return;
			var go = obj as GameObject;
			if (go != null)
			{
				// As Unity: the object's own OnDestroy runs before its children go, so it can still reach them.
				bool active = go.activeInHierarchy;
				foreach (Component c in go.components_.ToArray()) DestroyComponent(c, active);
				foreach (Transform child in go.transform.children_.ToArray()) DestroyNow(child.gameObject_);
				if (go.transform.parent_ != null) go.transform.parent_.children_.Remove(go.transform);
				go.OnDestroyed();
				return;
			}
			var comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform) { DestroyNow(comp.gameObject_); return; }
				DestroyComponent(comp, comp.gameObject_.activeInHierarchy);
				comp.gameObject_.components_.Remove(comp);
				return;
			}
			obj.OnDestroyed();
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c.destroyed_) return;
			var m = c as MonoBehaviour;
			if (m != null)
			{
				if (m.onEnabled_) { m.onEnabled_ = false; Call(m, "OnDisable"); }
				m.coroutines_.Clear();
				invokes_.RemoveAll(e => e.target == m);
				if (m.awoken_) Call(m, "OnDestroy");
			}
			c.OnDestroyed();
		}

		internal static void ComponentAdded(Component c)
		{
			var m = c as MonoBehaviour;
			if (m != null && m.gameObject_.activeInHierarchy) Wake(m);
		}

		static void Wake(MonoBehaviour m)
		{
			if (!m.awoken_) { m.awoken_ = true; Call(m, "Awake"); }
			if (!m.destroyed_ && m.enabled_ && !m.onEnabled_ && m.gameObject_.activeInHierarchy) { m.onEnabled_ = true; Call(m, "OnEnable"); }
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			foreach (MonoBehaviour m in Collect<MonoBehaviour>(go, true, true))
			{
				if (active) { if (m.gameObject_.activeInHierarchy) Wake(m); }
				else if (m.onEnabled_)
				{
					m.onEnabled_ = false;
					m.coroutines_.Clear();
					Call(m, "OnDisable");
				}
			}
		}

		internal static void EnabledChanged(MonoBehaviour m, bool enabled)
		{
			if (enabled) Wake(m);
			else if (m.onEnabled_) { m.onEnabled_ = false; Call(m, "OnDisable"); }
		}

		internal static T[] Collect<T>(GameObject go, bool children, bool includeInactive)
		{
			var list = new List<T>();
			CollectInto(go, children, includeInactive, list);
			return list.ToArray();
		}
		static void CollectInto<T>(GameObject go, bool children, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy && !go.transform.root.gameObject_.asset_) return;
			foreach (Component c in go.components_) if (!c.destroyed_ && c is T) list.Add((T)(object)c);
			if (!children) return;
			foreach (Transform t in go.transform.children_.ToArray()) CollectInto(t.gameObject_, true, includeInactive, list);
		}

		// ---- messages ----
		static readonly Dictionary<string, MethodInfo> methods_ = new Dictionary<string, MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "::" + name;
			MethodInfo m;
			if (methods_.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
			}
			methods_[key] = m;
			return m;
		}

		static void Call(MonoBehaviour m, string name) { CallMessage(m, name, null); }

		/// <summary>The program ends: every behaviour gets OnApplicationQuit, as Unity sends it.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour m in ActiveBehaviours()) Call(m, "OnApplicationQuit");
		}

		internal static void CallMessage(MonoBehaviour m, string name, object arg)
		{
			MethodInfo mi = FindMethod(m.GetType(), name);
			if (mi == null) return;
			object[] args = mi.GetParameters().Length == 0 ? null : new[] { arg };
			try
			{
				object result = mi.Invoke(m, args);
				if (result is IEnumerator && (name == "Start" || name == "Awake")) m.StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		internal static void AddInvoke(MonoBehaviour m, string method, float time, float repeat)
		{
			invokes_.Add(new InvokeEntry { target = m, method = method, at = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour m, string method) { invokes_.RemoveAll(e => e.target == m && (method == null || e.method == method)); }
		internal static bool IsInvoking(MonoBehaviour m, string method) { return invokes_.Exists(e => e.target == m && (method == null || e.method == method)); }

		// ---- assets and instantiation ----

		/// <summary>A blank asset named after what was asked for: the art does not exist here.</summary>
		public static GameObject Placeholder(string name)
		{
			var go = new GameObject(System.IO.Path.GetFileNameWithoutExtension(name ?? "placeholder"));
			go.asset_ = true;
			go.placeholder_ = true;
			// The components that the shapes name for this prefab ("<Prefab>/<Type>") are on it, as its art holds them.
			foreach (string type in PrefabShapes.TypesOf(go.name)) go.AddComponent(TypeNamed(type, typeof(Component)));
			return go;
		}

		/// <summary>A blank asset of the type asked for (a GameObject, a component on one, or another asset).</summary>
		public static Object BlankAsset(string name, Type type)
		{
			if (type == null || type == typeof(Object) || type == typeof(GameObject)) return Placeholder(name);
			if (typeof(Component).IsAssignableFrom(type)) return Placeholder(name).GetComponent(type);
			if (type.IsAbstract) return Placeholder(name);
			var o = (Object)Activator.CreateInstance(type, true);
			o.name = System.IO.Path.GetFileNameWithoutExtension(name ?? "");
			return o;
		}

		/// <summary>The concrete type of that name that derives from the given one, in any loaded assembly.</summary>
		internal static Type TypeNamed(string name, Type baseType)
		{
			Type found;
			if (typesNamed_.TryGetValue(baseType.FullName + ":" + name, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && t.Name == name && !t.IsAbstract && baseType.IsAssignableFrom(t)) found = t;
			}
			return typesNamed_[baseType.FullName + ":" + name] = found;
		}
		static readonly Dictionary<string, Type> typesNamed_ = new Dictionary<string, Type>();

		internal static Transform TransformOf(Object o)
		{
			if (o is GameObject) return ((GameObject)o).transform;
			if (o is Component) return ((Component)o).transform;
			return null;
		}

		internal static Object Clone(Object original, Transform parent)
		{
			if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original is Component ? ((Component)original).gameObject_ : original as GameObject;
			if (srcGo == null)
			{
				var copy = (Object)MemberwiseCopy(original);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(srcGo, map);
			clone.name = srcGo.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
				if (pair.Key is Animation) ((Animation)pair.Value).CopyClips((Animation)pair.Key);
			}
			if (parent != null) clone.transform.SetParent(parent, false);
			clone.activeSelf_ = srcGo.activeSelf_;
			if (clone.activeInHierarchy)
				foreach (MonoBehaviour m in Collect<MonoBehaviour>(clone, true, false)) Wake(m);
			return original is Component ? map[original] : clone;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			go.activeSelf_ = false;
			go.layer = src.layer; go.tag = src.tag; go.placeholder_ = src.placeholder_;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components_)
			{
				if (c is Transform || c.destroyed_) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject_ = go;
				go.components_.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in src.transform.children_)
			{
				GameObject cc = CloneTree(child.gameObject_, map);
				cc.activeSelf_ = child.gameObject_.activeSelf_;
				cc.transform.parent_ = go.transform;
				go.transform.children_.Add(cc.transform);
			}
			return go;
		}

		static object MemberwiseCopy(object o)
		{
			return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
		}

		static IEnumerable<FieldInfo> Fields(Type type, Type stop)
		{
			for (Type t = type; t != null && t != stop; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(src.GetType(), typeof(Component)))
			{
				if (f.IsInitOnly || f.Name.EndsWith("_", StringComparison.Ordinal) && f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
				f.SetValue(dst, Serialized.IsSerialized(f) ? CopyValue(f.GetValue(src), map) : MapReference(f.GetValue(src), map));
			}
		}

		static object MapReference(object v, Dictionary<Object, Object> map)
		{
			var o = v as Object;
			Object mapped;
			return !ReferenceEquals(o, null) && map.TryGetValue(o, out mapped) ? mapped : v;
		}

		// A serialized value copied as Instantiate copies it: arrays, lists and plain objects by value, references to
		// the original's objects pointed at the clone's.
		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is Object) return MapReference(v, map);
			Type t = v.GetType();
			if (Serialized.ElementType(t) != null)
			{
				IList list = Serialized.NewList(t, ((IList)v).Count);
				for (int i = 0; i < list.Count; i++) list[i] = CopyValue(((IList)v)[i], map);
				return list;
			}
			if (!Serialized.IsPlain(t)) return v;
			object copy = MemberwiseCopy(v);
			foreach (FieldInfo f in Fields(t, null)) if (Serialized.IsSerialized(f)) f.SetValue(copy, CopyValue(f.GetValue(v), map));
			return copy;
		}

		/// <summary>Fills a blank component's null serialized references to engine objects with blank objects, so
		/// that code that reaches into a prefab that does not exist finds something to talk to; what a blank can't
		/// know (array lengths, sizes, references the prefab does not hold) comes from the prefab shapes.</summary>
		internal static void FillBlankReferences(Component c) { Fill(c, 0); }

		static void Fill(Component c, int depth)
		{
			if (depth > 3) return;
			JsonElement shape = PrefabShapes.For(c), clips;
			FillFields(c, c, depth, shape);
			// An Animation's clips (m_Animations): their names and lengths, the motions being art that is not here.
			if (c is Animation && shape.ValueKind == JsonValueKind.Object && shape.TryGetProperty("m_Animations", out clips))
				foreach (JsonElement clip in clips.EnumerateArray())
				{
					var blank = new AnimationClip { name = clip.GetProperty("name").GetString(), length = clip.GetProperty("length").GetSingle() };
					((Animation)c).AddClip(blank, blank.name);
				}
		}

		static void FillFields(object o, Component owner, int depth, JsonElement shape)
		{
			foreach (FieldInfo f in Fields(o.GetType(), typeof(Component)))
			{
				JsonElement given = default(JsonElement);
				bool named = shape.ValueKind == JsonValueKind.Object && shape.TryGetProperty(f.Name, out given);
				// An engine object's own serialized fields take only what the shape names (an Animation's clips).
				if (!Serialized.IsSerialized(f) || f.DeclaringType.Assembly == typeof(Object).Assembly && !named || f.GetCustomAttribute<HideInInspector>() != null && !f.IsPublic) continue;
				Type ft = f.FieldType, et = Serialized.ElementType(ft);
				if (named)
				{
					// null: a reference the prefab does not hold; a number for an array: that many blank elements.
					if (given.ValueKind == JsonValueKind.Null) continue;
					f.SetValue(o, et != null && given.ValueKind == JsonValueKind.Number ? Serialized.NewList(ft, given.GetInt32()) : Serialized.Value(given, ft));
				}
				object v = f.GetValue(o);
				if (et != null)
				{
					// A serialized array is never null in a prefab: without art it is empty; one the class sizes keeps its size.
					if (v == null) f.SetValue(o, v = Serialized.NewList(ft, 0));
					var list = (IList)v;
					for (int i = 0; i < list.Count; i++)
						if (list[i] == null) list[i] = Blank(et, f.Name, owner, depth, named && given.ValueKind == JsonValueKind.Array ? given[i] : default(JsonElement));
						else if (Serialized.IsPlain(et) && !et.IsValueType) FillFields(list[i], owner, depth + 1, default(JsonElement));
				}
				else if (v == null) f.SetValue(o, Blank(ft, f.Name, owner, depth, named ? given : default(JsonElement)));
				else if (Serialized.IsPlain(ft) && !ft.IsValueType) FillFields(v, owner, depth + 1, default(JsonElement));
			}
		}

		static readonly Dictionary<Type, Type> concreteKinds_ = new Dictionary<Type, Type>();
		static Type ConcreteKind(Type ft)
		{
			Type kind;
			if (concreteKinds_.TryGetValue(ft, out kind)) return kind;
			Type[] types;
			try { types = ft.Assembly.GetTypes(); }
			catch (ReflectionTypeLoadException e) { types = e.Types; }
			return concreteKinds_[ft] = types.Where(t => t != null && !t.IsAbstract && ft.IsAssignableFrom(t)).OrderBy(t => t.Name).FirstOrDefault() ?? ft;
		}

		// A blank of a serialized field's type: an engine object on a blank child of the owner, or a plain object; where
		// the shape gives the object's fields (a JSON object), it takes them.
		static object Blank(Type ft, string name, Component owner, int depth, JsonElement shape)
		{
			// An abstract component (a tweener) stands in the prefab as one of its concrete kinds: the first by name.
			if (ft.IsAbstract && typeof(Component).IsAssignableFrom(ft)) ft = ConcreteKind(ft);
			if (ft.IsAbstract || depth > 3) return null;
			if (ft == typeof(GameObject) || ft == typeof(Transform))
			{
				var child = new GameObject(name);
				child.placeholder_ = true;
				child.transform.SetParent(owner.transform, false);
				return ft == typeof(GameObject) ? child : child.transform;
			}
			if (typeof(Component).IsAssignableFrom(ft))
			{
				var child = new GameObject(name);
				child.placeholder_ = true;
				child.activeSelf_ = false;
				child.transform.SetParent(owner.transform, false);
				var nc = (Component)Activator.CreateInstance(ft, true);
				nc.gameObject_ = child;
				child.components_.Add(nc);
				if (depth < 3) FillFields(nc, nc, depth + 1, shape.ValueKind == JsonValueKind.Object ? shape : PrefabShapes.For(nc));
				child.activeSelf_ = true;
				if (child.activeInHierarchy) foreach (MonoBehaviour m in Collect<MonoBehaviour>(child, false, false)) Wake(m);
				return nc;
			}
			if (!typeof(Object).IsAssignableFrom(ft) && (!Serialized.IsPlain(ft) || ft.IsValueType)) return null;
			if (ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
			object blank = Activator.CreateInstance(ft, true);
			if (!(blank is Object)) FillFields(blank, owner, depth + 1, default(JsonElement));
			else if (shape.ValueKind == JsonValueKind.Object) Serialized.ReadFields(blank, shape);
			return blank;
		}
	}

	public static class Time
	{
		static readonly System.Diagnostics.Stopwatch clock_ = System.Diagnostics.Stopwatch.StartNew();
		static double lastFrame_;
		static float unscaledDelta_;
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get { return unscaledDelta_; } }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float timeSinceLevelLoad { get { return time; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime { get; private set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		public static int frameCount { get { return Player.frameCount; } }
		public static float realtimeSinceStartup { get { return (float)clock_.Elapsed.TotalSeconds; } }

		/// <summary>A frame waits for its turn at targetFrameRate (30 a second when unset, as on a phone) and lasts the
		/// real time since the last one, at most maximumDeltaTime.</summary>
		internal static void Advance()
		{
			int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
			double wait = lastFrame_ + 1.0 / rate - clock_.Elapsed.TotalSeconds;
			if (wait > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(wait));
			double now = clock_.Elapsed.TotalSeconds;
			unscaledDelta_ = (float)(now - lastFrame_);
			lastFrame_ = now;
			deltaTime = Mathf.Min(unscaledDelta_, maximumDeltaTime) * timeScale;
			time += deltaTime;
			unscaledTime += unscaledDelta_;
		}

		/// <summary>Moves fixedTime one fixedDeltaTime on while it stays within time: one FixedUpdate each.</summary>
		internal static bool FixedStep()
		{
			if (fixedTime + fixedDeltaTime > time) return false;
			fixedTime += fixedDeltaTime;
			return true;
		}
	}
}
