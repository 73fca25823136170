// Stand-in for the Unity engine: only what src/, the start and the tests call, with Unity's meaning.
// Not a rebuild: no rendering, physics or sound. Host is the host program's side, not Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = source.Clone(null);
			copy.asset = false;
			copy.name += "(Clone)";
			if (copy.activeInHierarchy)
			{
				Host.Send(copy, true);
			}
			return original is GameObject ? copy : copy.components[source.components.IndexOf((Component)original)];
		}

		/// <summary>
		/// Only GameObjects can be destroyed here: a component argument fails the cast and throws,
		/// while Unity removes just that component.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Host.destroyQueue.Add((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			Transform root = (obj as GameObject ?? ((Component)obj).gameObject).transform;
			while (root.parent != null)
			{
				root = root.parent;
			}
			root.gameObject.kept = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Component> found = Host.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).Where(type.IsInstanceOfType).ToList();
			Array array = Array.CreateInstance(type, found.Count);
			Array.Copy(found.ToArray(), array, found.Count);
			return (Object[])array;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool asset;
		internal bool kept;
		private bool _active = true;

		public Transform transform { get; private set; }

		public GameObject(string name, params Type[] components) : this(name, false, components)
		{
		}

		internal GameObject(string name, bool asset, Type[] types)
		{
			this.name = name;
			this.asset = asset;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
			foreach (Type type in types)
			{
				AddComponent(type);
			}
		}

		public bool activeSelf
		{
			get { return _active; }
		}

		public bool activeInHierarchy
		{
			get { return _active && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			_active = value;
			if (was != activeInHierarchy)
			{
				Host.Send(this, !was);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		private Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (activeInHierarchy && component is MonoBehaviour behaviour)
			{
				behaviour.Wake();
			}
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(name, true, Type.EmptyTypes) { _active = _active };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			foreach (Component source in components.Skip(1))
			{
				Component component = copy.AddComponent(source.GetType());
				// Only public instance fields are copied, and object references keep pointing at
				// the original's objects; Unity also copies serialized private fields and points
				// references within the copied hierarchy at the copies.
				foreach (FieldInfo field in source.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					field.SetValue(component, field.GetValue(source));
				}
				if (source is MonoBehaviour behaviour)
				{
					((MonoBehaviour)component)._enabled = behaviour.enabled;
				}
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Clone(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		/// <summary>
		/// Setting a component's name here stores it on the component and leaves the GameObject's
		/// name unchanged, while Unity renames the GameObject.
		/// </summary>
		public override string name
		{
			get { return gameObject.name; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform _parent;

		public Vector3 localPosition;
		public Quaternion rotation;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				_parent?.children.Remove(this);
				_parent = value;
				_parent?.children.Add(this);
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool _enabled = true;
		internal bool awoken;
		internal bool started;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (value != _enabled)
				{
					_enabled = value;
					if (awoken && gameObject.activeInHierarchy)
					{
						Send(value ? "OnEnable" : "OnDisable");
					}
				}
			}
		}

		internal void Send(string message)
		{
			for (Type type = GetType(); type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null)
				{
					method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}

		internal void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				Send("Awake");
			}
			if (_enabled)
			{
				Send("OnEnable");
			}
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Host.Coroutine coroutine = new Host.Coroutine { owner = this, body = routine };
			Host.coroutines.Add(coroutine);
			coroutine.Advance();
		}

		public void StopCoroutine(string methodName)
		{
			// Only coroutines started by name stop here, and the project starts none that way.
		}

		public void StopAllCoroutines()
		{
			Host.coroutines.RemoveAll(coroutine => coroutine.owner == this);
		}

		public void CancelInvoke()
		{
			// Only Invoke's calls are cancelled, and the project makes none.
		}
	}

	public class ScriptableObject : Object
	{
	}

	/// <summary>
	/// The host program's side: scene builders by name, and the frame loop that Unity runs.
	/// </summary>
	public static class Host
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static bool quit;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static KeyCode[] keysUp = new KeyCode[0];
		internal static string levelToLoad;
		internal static AsyncOperation asyncLoad;
		internal static int frameCount;
		internal static double time;

		internal class Coroutine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			private int _frame;
			private double _until;

			public bool ready
			{
				get { return frameCount > _frame && time >= _until - 0.0001; }
			}

			public void Advance()
			{
				if (!body.MoveNext())
				{
					coroutines.Remove(this);
					return;
				}
				_frame = frameCount;
				_until = time + ((body.Current as WaitForSeconds)?.seconds ?? 0f);
			}
		}

		public static GameObject Prefab(string name, params Type[] components)
		{
			return new GameObject(name, true, components);
		}

		public static void Frame(float deltaTime, params KeyCode[] keys)
		{
			frameCount++;
			time += deltaTime;
			Time.deltaTime = deltaTime;
			keysUp = keys;
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (!behaviour.started && Live(behaviour))
				{
					behaviour.started = true;
					behaviour.Send("Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour.started && Live(behaviour))
				{
					behaviour.Send("Update");
				}
			}
			foreach (Coroutine coroutine in coroutines.ToList())
			{
				if (coroutines.Contains(coroutine) && coroutine.ready)
				{
					coroutine.Advance();
				}
			}
			foreach (GameObject go in destroyQueue.ToList())
			{
				DestroyNow(go);
			}
			destroyQueue.Clear();
			keysUp = new KeyCode[0];
			if (asyncLoad != null && asyncLoad.allowSceneActivation)
			{
				asyncLoad.isDone = true;
				levelToLoad = asyncLoad.sceneName;
				asyncLoad = null;
			}
			if (levelToLoad != null)
			{
				Load(levelToLoad);
			}
		}

		internal static List<MonoBehaviour> Behaviours()
		{
			return objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
		}

		private static bool Live(MonoBehaviour behaviour)
		{
			return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		private static void Load(string sceneName)
		{
			levelToLoad = null;
			if (!scenes.ContainsKey(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not in the build");
				return;
			}
			foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.kept).ToList())
			{
				DestroyNow(go);
			}
			Application.loadedLevelName = sceneName;
			scenes[sceneName]();
		}

		/// <summary>
		/// Sends Awake and OnEnable (enable) or OnDisable to go and the children that follow it.
		/// </summary>
		internal static void Send(GameObject go, bool enable)
		{
			foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (enable)
				{
					behaviour.Wake();
				}
				else
				{
					if (behaviour.enabled)
					{
						behaviour.Send("OnDisable");
					}
					behaviour.StopAllCoroutines();
				}
			}
			foreach (Transform child in go.transform.children.ToList())
			{
				if (child.gameObject.activeSelf)
				{
					Send(child.gameObject, enable);
				}
			}
		}

		private static void DestroyNow(GameObject go)
		{
			if (go.destroyed)
			{
				return;
			}
			if (go.activeInHierarchy)
			{
				Send(go, false);
			}
			go.transform.parent = null;
			Kill(go);
		}

		private static void Kill(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToList())
			{
				Kill(child.gameObject);
			}
			foreach (Component component in go.components)
			{
				if (component is MonoBehaviour behaviour && behaviour.awoken)
				{
					behaviour.Send("OnDestroy");
				}
				component.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
		}
	}

	public class AsyncOperation
	{
		internal string sceneName;

		public bool isDone;
		public bool allowSceneActivation = true;
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName;

		public static RuntimePlatform platform
		{
			// Always LinuxPlayer, whatever the machine, where Unity reports the platform the
			// player runs on.
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static void LoadLevel(string name)
		{
			Host.levelToLoad = name;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			return Host.asyncLoad = new AsyncOperation { sceneName = name };
		}

		public static void Quit()
		{
			foreach (MonoBehaviour behaviour in Host.Behaviours())
			{
				behaviour.Send("OnApplicationQuit");
			}
			Host.quit = true;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url + " (no browser here)");
		}
	}

	public static class PlayerPrefs
	{
		private static readonly string _path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		private static Dictionary<string, string> _values;

		private static Dictionary<string, string> values
		{
			get
			{
				return _values ??= File.Exists(_path) ? File.ReadAllLines(_path).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			return values.TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value.ToString();
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return values.TryGetValue(key, out string value) ? float.Parse(value, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		public static void DeleteAll()
		{
			values.Clear();
		}

		/// <summary>
		/// Prefs reach the file only through this call; Unity also writes them when the application
		/// quits, which nothing here does.
		/// </summary>
		public static void Save()
		{
			File.WriteAllLines(_path, values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key)
		{
			return Host.keysUp.Contains(key);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public struct Vector3
	{
		public static readonly Vector3 zero = new Vector3();

		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion
	{
		/// <summary>
		/// Has no components here, unlike Unity's identity, which is (0, 0, 0, 1).
		/// </summary>
		public static readonly Quaternion identity = new Quaternion();
	}

	public static class Mathf
	{
		public static float Max(float a, float b)
		{
			return Math.Max(a, b);
		}

		public static int Max(int a, int b)
		{
			return Math.Max(a, b);
		}

		public static float Abs(float value)
		{
			return Math.Abs(value);
		}

		public static float Clamp01(float value)
		{
			return Math.Clamp(value, 0f, 1f);
		}

		public static int CeilToInt(float value)
		{
			return (int)Math.Ceiling(value);
		}

		public static float Sqrt(float value)
		{
			return (float)Math.Sqrt(value);
		}
	}

	public static class Random
	{
		private static readonly System.Random _random = new System.Random();

		public static int Range(int min, int max)
		{
			return _random.Next(min, max);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored: AddComponent adds no required component here, as Unity would.
		/// </summary>
		public RequireComponent(Type type)
		{
		}
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class WWW : IDisposable
	{
		public bool isDone = true;
		public byte[] bytes;

		public WWW(string url)
		{
			// Only local files can be read here: there is no network.
			Uri uri;
			if (Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile && File.Exists(uri.LocalPath))
			{
				bytes = File.ReadAllBytes(uri.LocalPath);
			}
		}

		public void Dispose()
		{
			bytes = null;
		}
	}

	/// <summary>
	/// Android's Java bridge compiles only: Application.platform is never Android here.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className)
		{
			throw new PlatformNotSupportedException(className);
		}

		public T Call<T>(string methodName)
		{
			return default(T);
		}

		public void Call(string methodName, params object[] args)
		{
		}

		public T Get<T>(string fieldName)
		{
			return default(T);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		public T GetStatic<T>(string fieldName)
		{
			return default(T);
		}
	}

	/// <summary>
	/// Game Center, a sign-in service: signs in, keeps what is reported after sign-in, logs each call.
	/// </summary>
	public static class Social
	{
		private static readonly Dictionary<string, long> _scores = new Dictionary<string, long>();
		private static readonly Dictionary<string, double> _progress = new Dictionary<string, double>();

		public static readonly LocalUser localUser = new LocalUser();

		public class LocalUser
		{
			public bool authenticated;

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Debug.Log("Social.Authenticate: signed in");
				callback(true);
			}
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("Social.ReportScore " + board + " " + score);
			if (localUser.authenticated)
			{
				_scores[board] = score;
			}
			callback(localUser.authenticated);
		}

		public static void ReportProgress(string achievement, double progress, Action<bool> callback)
		{
			Debug.Log("Social.ReportProgress " + achievement + " " + progress);
			if (localUser.authenticated)
			{
				_progress[achievement] = progress;
			}
			callback(localUser.authenticated);
		}

		public static void ShowLeaderboardUI()
		{
			Debug.Log("Social.ShowLeaderboardUI " + string.Join(" ", _scores));
		}

		public static void ShowAchievementsUI()
		{
			Debug.Log("Social.ShowAchievementsUI " + string.Join(" ", _progress));
		}
	}
}
