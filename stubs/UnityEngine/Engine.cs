// Stand-in for the Unity engine's player loop. Engine holds the only members that Unity lacks: the
// host calls that the example and the tests use to reset the world, run frames, make prefabs,
// give input and build scenes. Everything else here is the engine's own work done plainly:
// lifecycle messages, coroutines, invokes, destruction, scene loads and 2D trigger physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool makingPrefab, building;
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string sceneToLoad;
		static float fixedClock;
		static int frame;

		/// <summary>The host's scene builder: given a scene's name, it makes that scene's objects.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>The scenes in build order: a scene's index is its place here.</summary>
		public static string[] Scenes = new string[0];
		/// <summary>Seconds of unscaled time that one Frame() takes.</summary>
		public static float FrameTime = 1f / 60f;
		/// <summary>Errors and exceptions logged since the last Reset.</summary>
		public static int Errors;

		class Invocation { public MonoBehaviour owner; public string method; public float next, rate; }

		/// <summary>An empty world: no objects, time 0, prefs and input cleared.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear(); touching.Clear();
			sceneToLoad = null; fixedClock = 0; frame = 0; Errors = 0; building = makingPrefab = false;
			Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
			PlayerPrefs.DeleteAll();
			Input.Clear();
			Application.loadedLevel = -1; Application.loadedLevelName = "";
		}

		/// <summary>A GameObject that is an asset: not in the scene, not found, not updated.</summary>
		public static GameObject Prefab(string name)
		{
			makingPrefab = true;
			try { return new GameObject(name); } finally { makingPrefab = false; }
		}

		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void Press(string name) { Input.next.Add(name); }

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			for (int i = 0; i < frames; i++) Frame();
		}

		/// <summary>One frame: Start, the fixed steps with physics, Update, invokes and coroutines, then
		/// the destructions and scene load that the frame asked for.</summary>
		public static void Frame()
		{
			frame++;
			Input.NextFrame();
			float delta = FrameTime * Time.timeScale;
			Time.time += delta;
			// What a Start makes starts in the same pass, before the physics step, as in Unity.
			for (bool starting = true; starting; )
			{
				starting = false;
				foreach (Behaviour b in Live())
					if (!b.started && b.isActiveAndEnabled && !b.destroyed) { b.started = starting = true; Call(b, "Start", null); }
			}
			fixedClock += delta;
			while (fixedClock >= Time.fixedDeltaTime - 1e-5f)
			{
				fixedClock -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				PhysicsStep(Time.fixedDeltaTime);
			}
			Time.deltaTime = delta;
			Broadcast("Update");
			RunInvokes();
			RunCoroutines();
			Broadcast("LateUpdate");
			DestroyDue();
			LoadPendingScene();
		}

		static void Broadcast(string message)
		{
			foreach (Behaviour b in Live())
				if (b.started && b.isActiveAndEnabled && !b.destroyed && b.gameObject.InScene) Call(b, message, null);
		}

		static List<Behaviour> Live()
		{
			List<Behaviour> live = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.InScene && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour b && b.awoken && !b.destroyed) live.Add(b);
			return live;
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			methods[(type, name)] = found;
			return found;
		}

		/// <summary>Calls a method by name on one behaviour, as Unity's messages do; false when it has none.</summary>
		internal static bool Call(Component target, string name, object value)
		{
			if (!(target is MonoBehaviour mono)) return false;
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] parameters = m.GetParameters();
			object[] args = null;
			if (parameters.Length == 1)
			{
				Type type = parameters[0].ParameterType;
				object arg = value;
				if (arg == null && type.IsValueType) arg = Activator.CreateInstance(type);
				else if (arg != null && !type.IsInstanceOfType(arg) && arg is IConvertible) arg = Convert.ChangeType(arg, type);
				args = new[] { arg };
			}
			try
			{
				object result = m.Invoke(target, args);
				if (result is IEnumerator routine) StartCoroutine(mono, routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			if (!go.InScene || !go.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (!c.destroyed) received |= Call(c, name, value);
			return received;
		}

		internal static bool Broadcast(GameObject go, string name)
		{
			bool received = Send(go, name, null);
			foreach (Transform child in go.transform.children.ToArray()) received |= Broadcast(child.gameObject, name);
			return received;
		}

		// ---- lifecycle ----

		static List<GameObject> Hierarchy(GameObject go)
		{
			List<GameObject> all = new List<GameObject> { go };
			foreach (Transform child in go.transform.children) all.AddRange(Hierarchy(child.gameObject));
			return all;
		}

		/// <summary>Awake and OnEnable for what has come alive on an active scene object.</summary>
		internal static void Activate(GameObject root)
		{
			if (building || !root.InScene || !root.activeInHierarchy) return;
			foreach (GameObject go in Hierarchy(root))
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is Behaviour b) || b.destroyed || !go.activeInHierarchy) continue;
					if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
					if (b.enabled && !b.enableSent && go.activeInHierarchy && !b.destroyed) { b.enableSent = true; Call(b, "OnEnable", null); }
				}
		}

		internal static void Deactivate(GameObject root)
		{
			if (!root.activeInHierarchy) return;
			foreach (GameObject go in Hierarchy(root))
			{
				if (!go.activeSelf) continue;
				foreach (Component c in go.components.ToArray())
					if (c is Behaviour b) { Disable(b); coroutines.RemoveAll(co => co.owner == b); }
			}
		}

		internal static void Disable(Behaviour b)
		{
			if (!b.enableSent) return;
			b.enableSent = false;
			Call(b, "OnDisable", null);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void DestroyDue()
		{
			foreach (KeyValuePair<Object, float> entry in doomed.ToArray())
				if (entry.Value <= Time.time + 1e-5f) { doomed.Remove(entry); DestroyNow(entry.Key); }
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.asset) return;
				List<GameObject> parts = Hierarchy(go);
				foreach ((Collider2D a, Collider2D b) in new List<(Collider2D, Collider2D)>(touching))
					if (parts.Contains(a.gameObject) || parts.Contains(b.gameObject))
					{
						touching.Remove((a, b));
						Send(a.gameObject, "OnTriggerExit2D", b);
						Send(b.gameObject, "OnTriggerExit2D", a);
					}
				Deactivate(go);	// as Unity: OnDisable for the whole hierarchy before any part is destroyed
				foreach (GameObject part in Hierarchy(go))
					foreach (Component c in part.components.ToArray()) DestroyNow(c);
				foreach (GameObject part in Hierarchy(go)) { part.destroyed = true; objects.Remove(part); }
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			}
			else if (obj is Component c)
			{
				if (c is Behaviour b)
				{
					if (c.gameObject.activeInHierarchy) Disable(b);
					if (b.awoken) Call(b, "OnDestroy", null);
				}
				c.destroyed = true;
				if (!(c is Transform)) c.gameObject.components.Remove(c);
			}
		}

		// ---- copies ----

		internal static Object Copy(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyHierarchy(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			Activate(copy);
			return map[original];
		}

		static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag };
			copy.SetActiveQuietly(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component clone = c.Clone();
				if (clone is Behaviour b) { b.awoken = b.started = b.enableSent = false; }
				copy.Attach(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children)
				CopyHierarchy(child.gameObject, map).transform.SetParentQuietly(copy.transform);
			return copy;
		}

		/// <summary>References inside the copied hierarchy point at the copies.</summary>
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
					else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
					{
						Array fresh = (Array)array.Clone();
						for (int i = 0; i < fresh.Length; i++)
							if (fresh.GetValue(i) is Object item && map.TryGetValue(item, out Object m)) fresh.SetValue(m, i);
						f.SetValue(c, fresh);
					}
				}
		}

		// ---- coroutines and invokes ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			Coroutine co = new Coroutine { owner = owner, startFrame = frame };
			co.stack.Push(routine);
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.waitUntil = 0;
			co.waitFor = null;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; return; }
				if (!more) { co.stack.Pop(); continue; }
				object current = top.Current;
				if (current is WaitForSeconds wait) { co.waitUntil = Time.time + wait.seconds; return; }
				if (current is Coroutine other) { co.waitFor = other; return; }
				if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
				// Any other yielded value, such as null, WaitForEndOfFrame or WaitForFixedUpdate,
				// resumes on the next frame's coroutine pass after Update in this stub. Unity
				// instead resumes WaitForFixedUpdate after the physics step and WaitForEndOfFrame
				// after rendering.
				return;
			}
			co.done = true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
				if (co.startFrame == frame || (co.waitFor != null && !co.waitFor.done) || Time.time < co.waitUntil - 1e-5f) continue;
				Step(co);
				if (co.done) coroutines.Remove(co);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			invokes.Add(new Invocation { owner = owner, method = method, next = Time.time + time, rate = rate });
		}

		static void RunInvokes()
		{
			foreach (Invocation call in invokes.ToArray())
			{
				if (call.owner.destroyed) { invokes.Remove(call); continue; }
				if (Time.time < call.next - 1e-5f || !call.owner.gameObject.activeInHierarchy) continue;
				call.next += Math.Max(call.rate, 0);
				Call(call.owner, call.method, null);
			}
		}

		// ---- scenes ----

		internal static void RequestLoad(string name) { sceneToLoad = name; }

		static void LoadPendingScene()
		{
			if (sceneToLoad == null) return;
			string name = sceneToLoad;
			sceneToLoad = null;
			// What the old scene's OnDestroy makes goes with it.
			for (int pass = 0; pass < 3; pass++)
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parent == null && !go.keep && !go.destroyed) DestroyNow(go);
			doomed.RemoveAll(entry => entry.Key.destroyed);
			Application.loadedLevelName = name;
			Application.loadedLevel = Array.IndexOf(Scenes, name);
			building = true;
			try { SceneBuilder?.Invoke(name); }
			finally { building = false; }
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) Activate(go);
			foreach (Behaviour b in Live())
				if (b.isActiveAndEnabled) Call(b, "OnLevelWasLoaded", Application.loadedLevel);
		}

		// ---- 2D physics ----

		static void PhysicsStep(float dt)
		{
			List<Collider2D> colliders = new List<Collider2D>();
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.InScene || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (c is Rigidbody2D body && !body.destroyed) body.Step(dt);
					if (c is Collider2D collider && collider.enabled && !collider.destroyed) colliders.Add(collider);
				}
			}
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			// Bodies and bounds once a step, not for every pair; only pairs whose bounds meet take the exact test.
			Rigidbody2D[] bodies = colliders.ConvertAll(c => c.attachedRigidbody).ToArray();
			Bounds[] boxes = colliders.ConvertAll(c => c.bounds).ToArray();
			Vector3[] mins = Array.ConvertAll(boxes, box => box.min), maxs = Array.ConvertAll(boxes, box => box.max);
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					if (ReferenceEquals(bodies[i], bodies[j])) continue;	// both without a body, or on the same one
					Collider2D a = colliders[i], b = colliders[j];
					// Two solid colliders are skipped, so this stub never sends
					// OnCollisionEnter2D, OnCollisionStay2D or OnCollisionExit2D and never pushes
					// bodies apart. Unity does both.
					if (!a.isTrigger && !b.isTrigger) continue;
					if (mins[i].x >= maxs[j].x || mins[j].x >= maxs[i].x || mins[i].y >= maxs[j].y || mins[j].y >= maxs[i].y) continue;
					if (Collider2D.Overlap(a, boxes[i], b, boxes[j])) now.Add((a, b));
				}
			foreach ((Collider2D a, Collider2D b) in now)
			{
				string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				if (Live(a) && Live(b)) Send(a.gameObject, message, b);
				if (Live(a) && Live(b)) Send(b.gameObject, message, a);
			}
			// A pair that stops touching, also by a collider switched off or destroyed, says so to each side still there.
			foreach ((Collider2D a, Collider2D b) in touching)
				if (!now.Contains((a, b)))
				{
					if (!a.destroyed) Send(a.gameObject, "OnTriggerExit2D", b);
					if (!b.destroyed) Send(b.gameObject, "OnTriggerExit2D", a);
				}
			touching = now;
		}

		static bool Live(Collider2D c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }
	}
}
