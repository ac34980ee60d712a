// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and ScriptableObject. Lifecycle messages, SendMessage, Invoke, Instantiate and Destroy work
// as the engine runs them; the frames themselves come from Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		readonly int id = ++lastId;
		internal bool destroyed;

		public virtual string name { get; set; }

		public int GetInstanceID() => id;

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		/// <summary>A destroyed object equals null, as in the engine.</summary>
		public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => id;
		public override string ToString() => name;

		public static Object Instantiate(Object original) => Scene.Clone(original, null, null);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			Scene.Clone(original, position, rotation);

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj) Scene.doomed.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			// This stub keeps the whole root hierarchy alive even when given a child, unlike
			// Unity, which applies DontDestroyOnLoad only to root objects.
			go.transform.root.gameObject.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab, kept;

		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Scene.objects.Add(this);
		}

		public GameObject gameObject => this;
		public Camera camera => GetComponent<Camera>();

		internal bool activeInHierarchy =>
			activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>In the running scene: not destroyed and not part of a prefab.</summary>
		internal bool InScene => !destroyed && !transform.root.gameObject.prefab;

		internal bool Live => InScene && activeInHierarchy;

		internal IEnumerable<GameObject> Tree() =>
			new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Tree()));

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// This stub includes components on inactive objects, unlike Unity's
		/// GetComponentsInChildren, which skips inactive ones unless asked to include them.
		/// </summary>
		internal T[] GetComponentsInChildren<T>() => Tree().SelectMany(g => g.components.OfType<T>()).ToArray();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes<RequireComponent>(true))
			{
				if (!components.Any(need.type.IsInstanceOfType)) AddComponent(need.type);
			}
			Component component = (Component)Activator.CreateInstance(type);
			Serializer.FillEmpty(component);
			Attach(component);
			if (component is MonoBehaviour behaviour && Live) behaviour.Awaken();
			return component;
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour) Scene.behaviours.Add(behaviour);
		}

		/// <summary>Awake (first time) and OnEnable on what turns active; OnDisable on what turns inactive.</summary>
		public void SetActive(bool value)
		{
			List<GameObject> before = Tree().Where(g => g.Live).ToList();
			activeSelf = value;
			List<GameObject> after = Tree().Where(g => g.Live).ToList();
			foreach (MonoBehaviour b in before.Except(after).SelectMany(g => g.components.OfType<MonoBehaviour>()))
			{
				if (b.awoken && b.enabled) b.Call("OnDisable");
			}
			foreach (MonoBehaviour b in after.Except(before).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
			{
				if (!b.awoken) b.Awaken();
				else if (b.enabled) b.Call("OnEnable");
			}
		}

		public void SendMessage(string methodName) => Send(methodName, Array.Empty<object>());

		public void SendMessage(string methodName, object value) => Send(methodName, new[] { value });

		void Send(string methodName, object[] args)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
			{
				received |= b.Call(methodName, args) || (args.Length > 0 && b.Call(methodName));
			}
			if (!received) Debug.LogError($"SendMessage {methodName} has no receiver!");
		}

		/// <summary>The first active scene object with that name.</summary>
		public static GameObject Find(string name) => Scene.objects.FirstOrDefault(g => g.name == name && g.Live);

		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Scene.objects.Where(g => g.tag == tag && g.Live).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public GUIText guiText => GetComponent<GUIText>();
		public Camera camera => GetComponent<Camera>();

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		/// <summary>This object's components of that type and those of all objects below it.</summary>
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour b && b.awoken && gameObject.Live) b.Call(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal bool awoken, started;
		readonly List<(string method, float due, float rate)> invokes = new List<(string, float, float)>();

		internal void Awaken()
		{
			awoken = true;
			Call("Awake");
			if (enabled) Call("OnEnable");
		}

		/// <summary>Calls this script's method of that name, public or private; false when it has none.</summary>
		internal bool Call(string method, params object[] args)
		{
			(Type, string, int) key = (GetType(), method, args.Length);
			if (!methods.TryGetValue(key, out MethodInfo info))
			{
				for (Type t = GetType(); info == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					info = t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
				}
				methods[key] = info;
			}
			info?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			return info != null;
		}

		/// <summary>Calls the method after that many seconds of scaled time.</summary>
		public void Invoke(string methodName, float time) => invokes.Add((methodName, Time.time + time, -1));

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			invokes.Add((methodName, Time.time + time, repeatRate));

		public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);

		internal void RunInvokes()
		{
			foreach (var pending in invokes.Where(i => i.due <= Time.time).ToList())
			{
				if (!invokes.Remove(pending)) continue;
				if (pending.rate >= 0) invokes.Add((pending.method, pending.due + Math.Max(pending.rate, 1e-4f), pending.rate));
				// This stub skips a method the script lacks without a word, unlike Unity, which
				// logs that the invoked method couldn't be called.
				Call(pending.method);
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		/// <summary>
		/// This stub stores rotation per object and never combines it with the parent's, unlike
		/// Unity, where rotation is the world rotation.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>World position: the parent's world position plus localPosition (parent rotation and scale are ignored).</summary>
		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		/// <summary>Setting it keeps the world position.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		internal Transform root => parent == null ? this : parent.root;

		/// <summary>Turns by these degrees about the object's own axes.</summary>
		public void Rotate(Vector3 eulerAngles) => rotation = rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);

		public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));

		/// <summary>The direct child with that name.</summary>
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			// This stub runs no Awake or OnEnable on the new instance, unlike Unity, which calls
			// both when CreateInstance makes a ScriptableObject.
			T instance = new T();
			Serializer.FillEmpty(instance);
			return instance;
		}
	}

	/// <summary>What the editor's serializer does to a script's fields: fills empty ones, copies them on Instantiate.</summary>
	static class Serializer
	{
		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsPublic || f.IsDefined(typeof(SerializeField))) yield return f;
				}
			}
		}

		internal static void FillEmpty(object target)
		{
			foreach (FieldInfo f in Fields(target.GetType()).Where(f => f.GetValue(target) == null))
			{
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(target, string.Empty);
				else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
			}
		}

		internal static void Copy(Component from, Component to, Dictionary<Object, Object> copies)
		{
			foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), copies));
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
		}

		/// <summary>References into the cloned hierarchy point at the copies, also inside arrays and lists.</summary>
		static object Remap(object value, Dictionary<Object, Object> copies)
		{
			switch (value)
			{
				case Object o:
					return copies.TryGetValue(o, out Object copy) ? copy : o;
				case Array array:
					Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
					for (int i = 0; i < array.Length; i++) newArray.SetValue(Remap(array.GetValue(i), copies), i);
					return newArray;
				case IList list when value.GetType().IsGenericType:
					IList newList = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list) newList.Add(Remap(item, copies));
					return newList;
				// In this stub, other references, such as plain class instances, are shared by the
				// original and the copy, unlike Unity, whose serializer gives the copy its own
				// instance of each serializable class field.
				default:
					return value;
			}
		}
	}

	/// <summary>The engine's running scene: its objects, scripts, and what waits for the end of the frame.</summary>
	static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static string levelToLoad;

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, copies);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component).ToList())
			{
				Serializer.Copy((Component)pair.Key, (Component)pair.Value, copies);
			}
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			foreach (MonoBehaviour b in copy.Tree().Where(g => g.Live).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
			{
				b.Awaken();
			}
			return copies[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component made = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(made);
				copies[c] = made;
			}
			foreach (Transform child in source.transform.children)
			{
				Transform childCopy = CloneTree(child.gameObject, copies).transform;
				childCopy.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy);
			}
			return copy;
		}

		/// <summary>Destroys what was marked this frame, then loads the scene asked for, if any.</summary>
		internal static void EndOfFrame()
		{
			while (doomed.Count > 0)
			{
				List<Object> batch = doomed.ToList();
				doomed.Clear();
				batch.ForEach(Kill);
			}
			if (levelToLoad == null) return;
			string level = levelToLoad;
			levelToLoad = null;
			objects.Where(g => g.transform.parent == null && g.InScene && !g.kept).ToList().ForEach(Kill);
			Application.loadedLevelName = level;
			Host.Build(level);
		}

		internal static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
				go.components.ToList().ForEach(Kill);
				go.transform.parent?.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour b && b.awoken && c.gameObject.InScene)
				{
					if (b.enabled && c.gameObject.activeInHierarchy) b.Call("OnDisable");
					b.Call("OnDestroy");
				}
				c.gameObject.components.Remove(c);
				behaviours.Remove(c as MonoBehaviour);
			}
			obj.destroyed = true;
		}
	}
}
