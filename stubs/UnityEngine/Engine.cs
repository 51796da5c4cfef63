// Stand-in for the Unity engine: the driver that plays the Unity player's part (frames, life cycle, scenes,
// placeholders, clones, destroys). The host program and the tests call its public part; the game's code never does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// The scene table: scene name -> code that builds the scene's root objects (placeholders and the
		// components that must run). Filled by the host.
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		// Set by Application.Quit.
		public static bool QuitRequested;

		/// <summary>
		/// Each frame here advances exactly Step (0.02 s) of unscaled time, and Step times
		/// timeScale of game time, whatever real time passes; in the Unity player deltaTime is the
		/// measured length of the frame.
		/// </summary>
		const double Step = 0.02, Eps = 1e-6;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeCall> invokes = new List<InvokeCall>();
		static readonly List<Object> destroys = new List<Object>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static List<Component> building;
		static string pendingScene;
		static int pass, fillDepth;
		static readonly Dictionary<Assembly, HashSet<FieldInfo>> stored = new Dictionary<Assembly, HashSet<FieldInfo>>();
		internal static string activeScene = "";
		internal static double time, fixedTime, levelLoadTime, deltaTime, unscaledDeltaTime;
		internal static int frameCount;
		internal static bool inFixed;

		class InvokeCall { public MonoBehaviour owner; public string method; public double due; }

		// Clears every object, the time, the input and the pending scene (tests start from here).
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Kill(go);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
			building = null; pendingScene = null; activeScene = ""; QuitRequested = false;
			time = fixedTime = levelLoadTime = deltaTime = unscaledDeltaTime = 0; frameCount = 0; inFixed = false;
			Time.timeScale = 1f; Time.fixedDeltaTime = 0.02f;
			Input.Reset();
			PlayerPrefs.Forget();
		}

		// Loads a scene at once (as the player does for the first scene).
		public static void LoadScene(string name)
		{
			if (!Scenes.TryGetValue(name, out Action build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it is not in the scene table"); return; }
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.kept) Kill(go);
			activeScene = name;
			levelLoadTime = time;
			List<Component> outer = building;
			building = new List<Component>();
			try { build(); }
			catch (Exception e) { Debug.LogException(e); }
			List<Component> built = building;
			building = outer;
			foreach (Component c in built) if (!c.destroyed && c.owner.placeholder) Fill(c);
			foreach (Component c in built) if (!c.destroyed) Wake(c);
		}

		internal static void RequestScene(string name)
		{
			if (Scenes.ContainsKey(name)) pendingScene = name;
			else Debug.LogError("Scene '" + name + "' couldn't be loaded because it is not in the scene table");
		}

		// One frame: FixedUpdate, Update, coroutines and Invokes, LateUpdate, destroys, pending scene load.
		public static void Frame()
		{
			frameCount++;
			Input.BeginFrame();
			unscaledDeltaTime = Step;
			deltaTime = Step * Time.timeScale;
			time += deltaTime;
			Behaviour[] snap = behaviours.Where(b => b.addedFrame < frameCount).ToArray();
			foreach (Behaviour b in snap)
				if (Runs(b) && !b.started) { b.started = true; Call(b, "Start"); }
			// FixedUpdate runs exactly once per frame while timeScale is above zero, and fixedTime
			// grows by fixedDeltaTime each time. The Unity player instead runs as many fixed steps
			// as the scaled time passed covers, which can be none or several in one frame.
			if (Time.timeScale > 0f)
			{
				inFixed = true;
				fixedTime += Time.fixedDeltaTime;
				Each(snap, "FixedUpdate");
				inFixed = false;
				Resume(c => c.wait == Wait.Fixed && c.yieldPass < pass);
			}
			Each(snap, "Update");
			Resume(c => c.yieldFrame < frameCount && (c.wait == Wait.Frame || c.wait == Wait.Scaled && time + Eps >= c.due));
			RunInvokes();
			Each(snap, "LateUpdate");
			for (int i = 0; i < destroys.Count; i++) { Object o = destroys[i]; destroys.RemoveAt(i--); DestroyNow(o); }
			if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadScene(s); }
			Input.EndFrame();
		}

		// Runs frames until that much game time has passed (or, while timeScale is 0, that many frames' worth of real time).
		public static void Run(float seconds)
		{
			double passed = 0;
			while (passed + Eps < seconds && !QuitRequested)
			{
				Frame();
				passed += deltaTime > 0 ? deltaTime : unscaledDeltaTime;
			}
		}

		// Input for the next frame only.
		public static void Touch(float x, float y) { Input.Feed(x, y, true); }
		public static void Release(float x, float y) { Input.Feed(x, y, false); }
		public static void Key(KeyCode key) { Input.FeedKey(key); }

		// A placeholder root object for the scene table (GetComponent adds what it lacks, Find adds missing children).
		public static GameObject Placeholder(string name, params Type[] components)
		{
			var go = new GameObject(name, true);
			foreach (Type t in components) AddComponent(go, t);
			return go;
		}

		// Every live object, for the host's commands.
		public static IEnumerable<GameObject> AllObjects() { return objects.Where(g => !g.destroyed).ToArray(); }

		internal static GameObject Placeholder(string name, Transform parent)
		{
			var go = new GameObject(name, true);
			if (parent != null) go.transform.SetParent(parent, false);
			return go;
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		// ---- components and the life cycle ----

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (go.destroyed) return null;
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(go.transform is RectTransform)) MakeRect(go);
				return go.transform;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			if (NeedsRect(type) && !(go.transform is RectTransform)) MakeRect(go);
			c.owner = go;
			go.components.Add(c);
			if (c is Behaviour b) { b.addedFrame = frameCount; behaviours.Add(b); }
			if (building != null) { building.Add(c); return c; }
			if (go.placeholder) Fill(c);
			Wake(c);
			return c;
		}

		internal static Component AddMissing(GameObject go, Type type)
		{
			if (go.destroyed || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type.ContainsGenericParameters
				|| type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) return null;
			return AddComponent(go, type);
		}

		static bool NeedsRect(Type type)
		{
			if (type.Namespace == "UnityEngine.UI" || type.Name == "Canvas") return true;
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
				foreach (CustomAttributeData a in t.GetCustomAttributesData())
					if (a.AttributeType.Name == "RequireComponent" && a.ConstructorArguments.Any(x => (x.Value as Type) == typeof(RectTransform))) return true;
			return false;
		}

		static void MakeRect(GameObject go)
		{
			Transform old = go.transform;
			var rt = new RectTransform { owner = go, parentTr = old.parentTr };
			rt.CopyFrom(old);
			if (old.parentTr != null) old.parentTr.children[old.parentTr.children.IndexOf(old)] = rt;
			foreach (Transform c in old.children) { c.parentTr = rt; rt.children.Add(c); }
			go.transform = rt;
			old.destroyed = true;
		}

		static void Wake(Component c)
		{
			if (!(c is Behaviour b) || b.awoken || b.destroyed || !c.owner.activeInHierarchy) return;
			b.awoken = true;
			Call(b, "Awake");
			Refresh(b);
		}

		internal static void Refresh(Behaviour b)
		{
			bool want = !b.destroyed && b.awoken && b.isActiveAndEnabled;
			if (want == b.enableCalled) return;
			b.enableCalled = want;
			Call(b, want ? "OnEnable" : "OnDisable");
		}

		internal static void RefreshTree(GameObject go)
		{
			if (building != null || go.destroyed) return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is Behaviour b)) continue;
				if (active && !b.awoken) Wake(b); else Refresh(b);
				if (!active && b is MonoBehaviour m) StopCoroutines(m);
			}
			foreach (Transform t in go.transform.children.ToArray()) RefreshTree(t.gameObject);
		}

		static bool Runs(Behaviour b) { return !b.destroyed && b.owner != null && b.awoken && b.isActiveAndEnabled; }

		static void Each(Behaviour[] snap, string message)
		{
			foreach (Behaviour b in snap)
				if (Runs(b) && b.started && Method(b.GetType(), message, 0) != null) Call(b, message);
		}

		static MethodInfo Method(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name, args), out MethodInfo mi)) return mi;
			for (Type t = type; mi == null && t != null && t != typeof(Behaviour); t = t.BaseType)
				mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethodDefinition);
			return methods[(type, name, args)] = mi;
		}

		// Exceptions are printed and the frame goes on; a Start that is an iterator runs as a coroutine, as in Unity.
		static void Invoke(Component c, MethodInfo mi, object[] args)
		{
			try
			{
				if (mi.Invoke(c, args) is IEnumerator e && mi.Name == "Start" && c is MonoBehaviour m) m.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
		}

		static void Call(Component c, string message)
		{
			MethodInfo mi = Method(c.GetType(), message, 0);
			if (mi != null) Invoke(c, mi, null);
		}

		// SendMessage: the method of that name with one parameter (given the value) or none.
		internal static bool Message(Component c, string name, object value)
		{
			MethodInfo mi = Method(c.GetType(), name, 1);
			if (mi != null) { Invoke(c, mi, new[] { value }); return true; }
			mi = Method(c.GetType(), name, 0);
			if (mi != null) { Invoke(c, mi, null); return true; }
			return false;
		}

		// ---- inspector fields ----

		static void Fill(Component c)
		{
			if (fillDepth > 8) return;
			fillDepth++;
			try { FillFields(c); }
			finally { fillDepth--; }
		}

		static void FillFields(Component c)
		{
			// A null public field gets a filler here: a new child GameObject or Transform named
			// after the field, an existing or new component of the field's type, or a new object
			// of another type, where Unity leaves an unassigned reference null. Empty arrays and
			// lists of objects and new UnityEvents match what Unity's serializer gives.
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type ft = f.FieldType;
				if (f.IsInitOnly || f.GetValue(c) != null) continue;
				object v = null;
				if (ft.IsArray && IsObject(ft.GetElementType())) v = Array.CreateInstance(ft.GetElementType(), 0);
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsObject(ft.GetGenericArguments()[0])) v = Activator.CreateInstance(ft);
				else if (!IsObject(ft))
				{
					if (ft.Namespace == "UnityEngine.Events" && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null) v = Activator.CreateInstance(ft);
				}
				else if (ft == typeof(GameObject)) v = Placeholder(f.Name, c.transform);
				else if (typeof(Transform).IsAssignableFrom(ft)) v = Placeholder(f.Name, c.transform).transform;
				else if (typeof(Component).IsAssignableFrom(ft))
				{
					if (ft.Assembly != typeof(Engine).Assembly && SetByCode(f)) continue;
					if (ft.Assembly != typeof(Engine).Assembly) v = FindObjectOfType(ft);
					if (v == null && !ft.IsAbstract) v = AddMissing(Placeholder(f.Name, c.transform), ft);
				}
				else if (!ft.IsAbstract && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				{
					var asset = (Object)Activator.CreateInstance(ft, true);
					asset.name = f.Name;
					v = asset;
				}
				if (v != null) f.SetValue(c, v);
			}
		}

		static bool IsObject(Type t) { return typeof(Object).IsAssignableFrom(t); }

		// A field of a game component type that the game's own methods assign (a stfld in their IL) holds run-time
		// state, not an inspector link: it stays null as in Unity, so no phantom Team/Player/Ball comes to life.
		static bool SetByCode(FieldInfo field)
		{
			Assembly asm = field.DeclaringType.Assembly;
			if (!stored.TryGetValue(asm, out HashSet<FieldInfo> set))
			{
				stored[asm] = set = new HashSet<FieldInfo>();
				foreach (Type t in asm.GetTypes())
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						byte[] il = m.GetMethodBody()?.GetILAsByteArray();
						for (int i = 0; il != null && i + 4 < il.Length; i++)
							if (il[i] == 0x7D && (il[i + 4] == 0x04 || il[i + 4] == 0x0A))
								try { set.Add(m.Module.ResolveField(BitConverter.ToInt32(il, i + 1))); } catch (ArgumentException) { }
					}
			}
			return set.Contains(field);
		}

		// ---- finding ----

		internal static GameObject FindActive(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in objects)
			{
				if (go.destroyed || go.name != path[path.Length - 1] || !go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = path.Length - 2;
				for (; i >= 0 && t.parent != null && path[i] == t.parent.name; i--) t = t.parent;
				if (i < 0 || i == 0 && path[0] == "" && t.parent == null) return go;
			}
			return null;
		}

		static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in objects)
				if (!go.destroyed)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		// ---- destroying ----

		internal static void Destroy(Object obj)
		{
			if (obj != null) destroys.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go) Kill(go);
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
			else if (obj is Component c) { KillComponent(c); c.owner?.components.Remove(c); }
			else obj.destroyed = true;
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed) return;
			KillTree(go);
			Transform p = go.transform.parentTr;
			if (p != null) p.children.Remove(go.transform);
		}

		static void KillTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) KillComponent(c);
			foreach (Transform t in go.transform.children.ToArray()) KillTree(t.gameObject);
			go.destroyed = true;
			objects.Remove(go);
		}

		static void KillComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour b)
			{
				if (b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable"); }
				if (b.awoken) Call(b, "OnDestroy");
				behaviours.Remove(b);
				if (b is MonoBehaviour m) { StopCoroutines(m); CancelInvokes(m); }
			}
			c.destroyed = true;
		}

		internal static void Keep(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.kept = true;
		}

		// ---- clones ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			// Any other object is copied member by member, sharing the objects it refers to and
			// keeping its name. Unity's Instantiate copies the object's serialized data and
			// appends (Clone) to the name.
			if (src == null) return (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(src, map);
			root.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> p in map.ToArray())
				if (p.Key is Component) CopyFields(p.Key, p.Value, map);
			if (!position.HasValue) { root.transform.position = src.transform.position; root.transform.rotation = src.transform.rotation; }
			if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
			foreach (Object o in map.Values)
				if (o is Component c) { if (building != null) building.Add(c); else Wake(c); }
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, src.placeholder) { tag = src.tag, activeFlag = src.activeFlag };
			if (src.transform is RectTransform && !(go.transform is RectTransform)) MakeRect(go);
			go.transform.CopyFrom(src.transform);
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.owner = go;
				go.components.Add(copy);
				if (copy is Behaviour b) { b.addedFrame = frameCount; behaviours.Add(b); b.enabledField = ((Behaviour)c).enabledField; }
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = CopyTree(child.gameObject, map);
				cc.transform.parentTr = go.transform;
				go.transform.children.Add(cc.transform);
			}
			return go;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			Assembly stubs = typeof(Engine).Assembly;
			// Every instance field of the classes below MonoBehaviour, Behaviour, Component or
			// Transform is copied, private and non-serialized ones included. References into the
			// cloned tree point to the copies. Unity's Instantiate copies only serialized fields,
			// and the copy's other fields keep their initial values.
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(from);
					if (v is Object o) { if (map.TryGetValue(o, out Object mapped)) v = mapped; }
					else if (v is Array a)
					{
						var na = (Array)a.Clone();
						for (int i = 0; i < na.Length; i++) if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) na.SetValue(me, i);
						v = na;
					}
					else if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
					{
						var nl = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in l) nl.Add(e is Object eo && map.TryGetValue(eo, out Object me) ? me : e);
						v = nl;
					}
					else if (v != null && v.GetType().Assembly == stubs && (v.GetType().Namespace ?? "").StartsWith("UnityEngine") && !v.GetType().IsValueType) continue;
					f.SetValue(to, v);
				}
		}

		// ---- coroutines and Invoke ----

		internal enum Wait { Frame, Scaled, Fixed, Child }

		internal static Coroutine StartCoroutine(MonoBehaviour m, IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (m.owner == null || !m.owner.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + m.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = m };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				if (co.stack.Count == 0) { Finish(co); return; }
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(co); return; }
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				co.yieldFrame = frameCount;
				co.yieldPass = pass;
				co.wait = Wait.Frame;
				switch (y)
				{
					case WaitForSeconds w: co.wait = Wait.Scaled; co.due = Time.time + w.seconds; return;
					case WaitForFixedUpdate _: co.wait = Wait.Fixed; return;
					case Coroutine child:
						if (child.done) continue;
						co.wait = Wait.Child;
						child.waiter = co;
						return;
					case IEnumerator nested: co.stack.Push(nested); continue;
					default: return;
				}
			}
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
			Coroutine w = co.waiter;
			co.waiter = null;
			if (w != null && !w.done && w.wait == Wait.Child) Advance(w);
		}

		static void Resume(Func<Coroutine, bool> due)
		{
			pass++;
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || co.owner.owner == null || !co.owner.owner.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
				if (co.wait != Wait.Child && due(co)) Advance(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour m)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == (object)m) { co.done = true; coroutines.Remove(co); }
		}

		internal static void AddInvoke(MonoBehaviour m, string method, float delay)
		{
			invokes.Add(new InvokeCall { owner = m, method = method, due = Time.time + delay });
		}

		internal static void CancelInvokes(MonoBehaviour m)
		{
			invokes.RemoveAll(i => i.owner == (object)m);
		}

		static void RunInvokes()
		{
			foreach (InvokeCall i in invokes.OrderBy(i => i.due).ToArray())
			{
				if (!invokes.Contains(i) || time + Eps < i.due) continue;
				invokes.Remove(i);
				if (i.owner.destroyed) continue;
				MethodInfo mi = Method(i.owner.GetType(), i.method, 0);
				if (mi == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				else Invoke(i.owner, mi, null);
			}
		}
	}
}
