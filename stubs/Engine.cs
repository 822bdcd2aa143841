// Stand-in for the Unity engine: the frame loop, messages, coroutines, invokes, destruction,
// copies and the serializer's rules. Engine's public members are for the host only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Engine
	{
		public const float step = 1f / 30f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }

		/// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, invokes, LateUpdate, then destruction and scene loading;
		/// a scene loaded at its end has its Start run then, before any input reaches it.</summary>
		public static void Frame(float dt = step)
		{
			Time.Advance(dt);
			var live = StartNew();
			// FixedUpdate runs once per frame here, just before Update and with the same step.
			// Unity instead runs it on its own fixed timestep, zero or more times a frame.
			foreach (var message in new[] { "FixedUpdate", "Update" })
				foreach (var b in live)
					if (b.started && b.isActiveAndEnabled) Call(b, message);
			foreach (var c in coroutines.ToArray()) Tick(c);
			foreach (var i in invokes.Where(i => Time.time >= i.at).ToArray())
			{
				if (!i.owner || i.repeat <= 0f) invokes.Remove(i); else i.at += i.repeat;
				if (i.owner) Call(i.owner, i.method);
			}
			foreach (var b in live)
				if (b.started && b.isActiveAndEnabled) Call(b, "LateUpdate");
			foreach (var d in toDestroy.Where(d => Time.time >= d.Value).ToArray())
			{
				toDestroy.Remove(d);
				DestroyNow(d.Key);
			}
			if (SceneManagement.SceneManager.LoadPending()) StartNew();
			Input.EndFrame();
		}

		static MonoBehaviour[] StartNew()
		{
			var live = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (var b in live)
				if (!b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
			return live;
		}

		/// <summary>Runs the frames of that much game time; in slow motion or pause, of ten times that much real time at most.</summary>
		public static void Run(float seconds)
		{
			float end = Time.time + seconds, limit = Time.unscaledTime + seconds * 10f;
			while (Time.time < end - 1e-4f && Time.unscaledTime < limit - 1e-4f) Frame();
		}

		/// <summary>Takes a GameObject out of the scene, as a prefab or model asset that Instantiate copies.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.isAsset = true;
			objects.Remove(go);
			foreach (var child in go.transform.children) MakePrefab(child.gameObject);
			return go;
		}

		internal static object Call(Component target, string name, object arg = null)
		{
			var key = (target.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
			{
				for (var t = target.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			if (m == null || target.destroyed) return null;
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException, LogType.Exception);
				return null;
			}
		}

		internal static void Wake(Component c)
		{
			var b = c as Behaviour;
			if (b == null) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void SetHierarchyActive(GameObject go, bool active)
		{
			foreach (var c in go.components.ToArray())
			{
				if (active) { if (go.activeInHierarchy) Wake(c); }
				else if (c is Behaviour b && b.awoken && b.enabled)
				{
					Call(b, "OnDisable");
					if (b is MonoBehaviour mb) StopCoroutines(mb, x => true);
				}
			}
			foreach (var child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) SetHierarchyActive(child.gameObject, active);
		}

		internal static void Activate(GameObject go)
		{
			if (go.activeInHierarchy) SetHierarchyActive(go, true);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var c = new Coroutine { owner = owner, routine = routine, methodName = name };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines.Where(c => c.owner == (object)owner && which(c)).ToArray())
			{
				c.done = true;
				coroutines.Remove(c);
			}
		}

		static void Step(Coroutine c)
		{
			c.steppedFrame = Time.frameCount;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.Log(e, LogType.Exception); more = false; }
			if (!more || c.done)
			{
				c.done = true;
				coroutines.Remove(c);
				return;
			}
			c.waitFor = c.routine.Current;
			if (c.waitFor is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
		}

		static void Tick(Coroutine c)
		{
			if (c.done || c.steppedFrame == Time.frameCount) return;
			if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); return; }
			if (c.waitFor is WaitForSeconds && Time.time < c.resumeAt) return;
			if (c.waitFor is Coroutine inner && !inner.done) return;
			Step(c);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj) toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) SetHierarchyActive(go, false);
				foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (var c in go.components.ToArray()) if (c is Behaviour b && b.awoken) Call(b, "OnDestroy");
				go.destroyed = true;
				go.transform.SetParent(null, true);
				foreach (var c in go.components) c.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is Behaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable");
				if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
				if (c is Behaviour d && d.awoken) Call(d, "OnDestroy");
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		internal static void UnloadScene()
		{
			foreach (var go in objects.Where(g => g.transform.parent == null && !g.dontDestroy).ToArray()) DestroyNow(go);
		}

		internal static GameObject Clone(GameObject source, Dictionary<object, object> map)
		{
			var pairs = new List<KeyValuePair<Component, Component>>();
			var copy = CloneTree(source, map, pairs);
			foreach (var p in pairs)
				foreach (var f in Serializer.Fields(p.Key.GetType()))
					f.SetValue(p.Value, Serializer.Copy(f.GetValue(p.Key), map));
			return copy;
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var rect = src.transform as RectTransform;
			var go = new GameObject(src.name, rect ? new[] { typeof(RectTransform) } : new Type[0]) { tag = src.tag };
			if (!src.activeSelf) go.SetActive(false);
			var t = go.transform;
			if (rect) ((RectTransform)t).sizeDelta = rect.sizeDelta;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = t;
			foreach (var c in src.components.Skip(1))
			{
				var n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = go;
				if (c is Behaviour b) ((Behaviour)n).enabledField = b.enabled;
				go.components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (var child in src.transform.children)
			{
				CloneTree(child.gameObject, map, pairs).transform.SetParentQuiet(t);
			}
			return go;
		}
	}

	static class Serializer
	{
		static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
		static readonly Type[] bases = { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject), typeof(Transform) };

		internal static FieldInfo[] Fields(Type type)
		{
			if (fields.TryGetValue(type, out var result)) return result;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && Array.IndexOf(bases, t) < 0; t = t.BaseType)
				list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(f => !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
						&& !typeof(Delegate).IsAssignableFrom(f.FieldType)));
			return fields[type] = list.ToArray();
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && t.IsSerializable && t.Assembly != typeof(object).Assembly
				&& !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;
		}

		internal static void SetDefaults(object o, int depth = 0)
		{
			foreach (var f in Fields(o.GetType()))
				if (f.GetValue(o) == null)
				{
					var t = f.FieldType;
					object v = null;
					if (t == typeof(string)) v = "";
					else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
					else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
					else if (IsSerializableClass(t) && depth < 7) { v = Activator.CreateInstance(t); SetDefaults(v, depth + 1); }
					if (v != null) f.SetValue(o, v);
				}
		}

		internal static object Copy(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
			if (v is Events.UnityEventBase e) return e.Copy(map);
			if (v is Array a)
			{
				var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (var item in list) n.Add(Copy(item, map));
				return n;
			}
			// An object of a non-serializable class, such as a Dictionary in a public field, is
			// returned as is, so the clone shares it with the original. Unity's Instantiate leaves
			// such a field as the new object's constructor set it.
			if (!IsSerializableClass(v.GetType())) return v;
			var c = Activator.CreateInstance(v.GetType());
			foreach (var f in Fields(v.GetType())) f.SetValue(c, Copy(f.GetValue(v), map));
			return c;
		}

		internal static void Fill(object target, JsonElement json)
		{
			foreach (var f in Fields(target.GetType()))
				if (json.TryGetProperty(f.Name, out var value))
					f.SetValue(target, Read(value, f.FieldType, f.GetValue(target)));
		}

		static object Read(JsonElement e, Type t, object existing)
		{
			if (e.ValueKind == JsonValueKind.Null) return null;
			if (t == typeof(string)) return e.GetString();
			if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt32());
			if (t.IsPrimitive) return e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.False
				? Convert.ChangeType(e.GetBoolean(), t) : Convert.ChangeType(e.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
			if (typeof(Object).IsAssignableFrom(t)) return Resources.Resolve(e.GetString(), t);
			if (t.IsArray)
			{
				var items = e.EnumerateArray().Select(x => Read(x, t.GetElementType(), null)).ToArray();
				var a = Array.CreateInstance(t.GetElementType(), items.Length);
				Array.Copy(items, a, items.Length);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (var x in e.EnumerateArray()) list.Add(Read(x, t.GetGenericArguments()[0], null));
				return list;
			}
			var o = existing ?? Activator.CreateInstance(t);
			if (existing == null && !t.IsValueType) SetDefaults(o);
			foreach (var f in t.IsValueType ? t.GetFields() : Fields(t))
				if (e.TryGetProperty(f.Name, out var v)) f.SetValue(o, Read(v, f.FieldType, f.GetValue(o)));
			return o;
		}
	}
}
