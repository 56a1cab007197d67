// Plain stand-in for the Unity player's loop: the scene's objects, messages by name, Awake, Start,
// FixedUpdate, Update, coroutines, Instantiate, Destroy at the end of the frame with OnDestroy and
// scene loads through the builders that the player registers. One frame is 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame advances time by exactly 1/60 s here, where Unity measures real elapsed
		/// time.
		/// </summary>
		public const float FrameTime = 1f / 60f;

		private static readonly List<GameObject> _objects = new List<GameObject>();
		private static readonly List<Object> _pendingDestroys = new List<Object>();
		private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		private static readonly Dictionary<string, Action> _sceneBuilders = new Dictionary<string, Action>();
		private static readonly List<string> _sceneNames = new List<string>();
		private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
		private static readonly Dictionary<string, Action<object>> _calls = new Dictionary<string, Action<object>>();
		private static List<Component> _deferredAwakes;
		private static string _pendingLoad;

		public static System.IO.TextWriter Out = Console.Out;

		/// <summary>
		/// How many scenes were loaded since the start.
		/// </summary>
		public static int SceneLoads { get; private set; }

		public static void Print(string line)
		{
			Out.WriteLine(line);
		}

		/// <summary>
		/// Clears every object, setting and time, as at a new start of the program.
		/// </summary>
		public static void Reset()
		{
			_objects.Clear();
			_pendingDestroys.Clear();
			_coroutines.Clear();
			_sceneBuilders.Clear();
			_sceneNames.Clear();
			_pendingLoad = null;
			_deferredAwakes = null;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Physics.Reset();
			// The screen is fixed at 480x320 until something sets it. Unity reports the real
			// display or window size.
			Screen.width = 480;
			Screen.height = 320;
			Application.loadedLevelName = null;
		}

		public static void RegisterScene(string name, Action builder)
		{
			_sceneBuilders[name] = builder;
			_sceneNames.Add(name);
		}

		/// <summary>
		/// Builds the first scene, as the player does at start: no OnLevelWasLoaded for it.
		/// </summary>
		public static void StartWith(string sceneName)
		{
			BuildScene(sceneName, false);
		}

		public static GameObject[] SceneObjects()
		{
			return _objects.ToArray();
		}

		internal static void Register(GameObject go)
		{
			go.inScene = true;
			_objects.Add(go);
		}

		/// <summary>
		/// Takes an object and its children out of the scene, to be copied by Instantiate.
		/// </summary>
		public static void MakePrefab(GameObject go)
		{
			go.inScene = false;
			_objects.Remove(go);
			for (int i = 0; i < go.transform.childCount; i++)
			{
				MakePrefab(go.transform.GetChild(i).gameObject);
			}
		}

		internal static void ComponentAdded(Component component)
		{
			if (_deferredAwakes != null)
			{
				_deferredAwakes.Add(component);
			}
			else
			{
				Awake(component);
			}
		}

		private static void Awake(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null && !behaviour.awoken && !behaviour.destroyed && behaviour.gameObject.inScene && behaviour.gameObject.activeSelf)
			{
				behaviour.awoken = true;
				Call(behaviour, "Awake");
			}
		}

		internal static void SetActive(GameObject go, bool state)
		{
			go.activeSelf = state;
			if (state)
			{
				foreach (Component component in go.components.ToArray())
				{
					Awake(component);
				}
			}
			else
			{
				// Deactivation stops the object's coroutines, as in Unity.
				foreach (Coroutine coroutine in _coroutines)
				{
					if (coroutine.owner.gameObject == go)
					{
						coroutine.done = true;
					}
				}
			}
		}

		public static Object Instantiate(Object original)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyHierarchy(source, null, map);
			foreach (Object made in map.Values)
			{
				Component component = made as Component;
				if (component != null)
				{
					RemapFields(component, map);
				}
			}
			foreach (Object made in new List<Object>(map.Values))
			{
				if (made is Component)
				{
					Awake((Component)made);
				}
			}
			return original is Component ? map[original] : copy;
		}

		private static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name, true);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			foreach (Component component in source.components)
			{
				if (component.destroyed)
				{
					continue;
				}
				Component componentCopy = component.Copy();
				MonoBehaviour behaviour = componentCopy as MonoBehaviour;
				if (behaviour != null)
				{
					behaviour.awoken = false;
					behaviour.started = false;
				}
				Transform transform = componentCopy as Transform;
				if (transform != null)
				{
					transform.SetParentRaw(null);
				}
				copy.AddComponentRaw(componentCopy);
				map[component] = componentCopy;
			}
			if (parent != null)
			{
				Vector3 local = copy.transform.localPosition;
				copy.transform.parent = parent;
				copy.transform.localPosition = local;
			}
			for (int i = 0; i < source.transform.childCount; i++)
			{
				CopyHierarchy(source.transform.GetChild(i).gameObject, copy.transform, map);
			}
			return copy;
		}

		/// <summary>
		/// References to objects inside the copied hierarchy point to their copies, as in Unity.
		/// </summary>
		private static void RemapFields(Component component, Dictionary<Object, Object> map)
		{
			for (Type type = component.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(component);
					Object mapped;
					if (value is Object && map.TryGetValue((Object)value, out mapped))
					{
						field.SetValue(component, mapped);
					}
					else if (value is Object[])
					{
						Object[] array = (Object[])((Array)value).Clone();
						for (int i = 0; i < array.Length; i++)
						{
							if (array[i] != null && map.TryGetValue(array[i], out mapped))
							{
								array[i] = mapped;
							}
						}
						field.SetValue(component, array);
					}
				}
			}
		}

		public static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null))
			{
				_pendingDestroys.Add(obj);
			}
		}

		private static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray())
				{
					DestroyNow(child.gameObject);
				}
				if (go.transform.parent != null)
				{
					go.transform.parent.children.Remove(go.transform);
				}
				foreach (Component component in go.components)
				{
					OnDestroy(component);
					component.destroyed = true;
				}
				go.destroyed = true;
				go.inScene = false;
				_objects.Remove(go);
			}
			else
			{
				Component component = (Component)obj;
				OnDestroy(component);
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			}
			foreach (Coroutine coroutine in _coroutines)
			{
				if (coroutine.owner.destroyed)
				{
					coroutine.done = true;
				}
			}
		}

		/// <summary>
		/// As in Unity, OnDestroy reaches only a behaviour that had its Awake.
		/// </summary>
		private static void OnDestroy(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null && behaviour.awoken)
			{
				Call(behaviour, "OnDestroy");
			}
		}

		internal static void LoadLevel(string name)
		{
			_pendingLoad = name;
		}

		private static void BuildScene(string name, bool sendLevelLoaded)
		{
			Action builder;
			if (!_sceneBuilders.TryGetValue(name, out builder))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in SceneObjects())
			{
				if (!go.transform.root.gameObject.keepOnLoad && !go.destroyed)
				{
					DestroyNow(go);
				}
			}
			Print("Scene loaded: " + name);
			SceneLoads++;
			Application.loadedLevelName = name;
			Application.loadedLevel = _sceneNames.IndexOf(name);
			_deferredAwakes = new List<Component>();
			builder();
			List<Component> awakes = _deferredAwakes;
			_deferredAwakes = null;
			foreach (Component component in awakes)
			{
				Awake(component);
			}
			if (sendLevelLoaded)
			{
				foreach (GameObject go in SceneObjects())
				{
					SendMessage(go, "OnLevelWasLoaded", Application.loadedLevel, true);
				}
			}
		}

		/// <summary>
		/// One frame: time, Start, FixedUpdate and physics, Update, coroutines, destroys, a scene load.
		/// </summary>
		public static void Frame()
		{
			Time.Advance(FrameTime);
			Input.BeginFrame();
			ForEachBehaviour(null);
			if (Time.timeScale > 0f)
			{
				// FixedUpdate runs exactly once a frame here, with the frame's own deltaTime.
				// Unity runs it on its own fixed step, 0.02 s by default, so a frame may get none
				// or several.
				ForEachBehaviour("FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			ForEachBehaviour("Update");
			StepCoroutines();
			while (_pendingDestroys.Count > 0)
			{
				Object obj = _pendingDestroys[0];
				_pendingDestroys.RemoveAt(0);
				if (!obj.destroyed)
				{
					DestroyNow(obj);
				}
			}
			if (_pendingLoad != null)
			{
				string name = _pendingLoad;
				_pendingLoad = null;
				BuildScene(name, true);
			}
		}

		private static void ForEachBehaviour(string message)
		{
			foreach (GameObject go in SceneObjects())
			{
				foreach (Component component in go.components.ToArray())
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour == null || !behaviour.enabled || !go.activeSelf || !go.inScene)
					{
						continue;
					}
					if (!behaviour.started)
					{
						behaviour.started = true;
						Call(behaviour, "Start");
					}
					if (message != null && !behaviour.destroyed && go.activeSelf)
					{
						Call(behaviour, message);
					}
				}
			}
		}

		internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue)
		{
			if (!go.activeSelf || go.destroyed)
			{
				return;
			}
			foreach (Component component in go.components.ToArray())
			{
				if (component is MonoBehaviour)
				{
					Invoke(component, methodName, value, hasValue);
				}
			}
		}

		private static MethodInfo FindMethod(Type type, string methodName)
		{
			string key = type.FullName + "." + methodName;
			MethodInfo method;
			if (!_methods.TryGetValue(key, out method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
				{
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (candidate.Name == methodName && candidate.GetParameters().Length <= 1)
						{
							method = candidate;
							break;
						}
					}
				}
				_methods[key] = method;
			}
			return method;
		}

		/// <summary>
		/// Calls a message without an argument through a compiled delegate, for the per-frame calls.
		/// </summary>
		private static void Call(Component target, string methodName)
		{
			string key = target.GetType().FullName + "." + methodName;
			Action<object> call;
			if (!_calls.TryGetValue(key, out call))
			{
				MethodInfo method = FindMethod(target.GetType(), methodName);
				if (method != null && method.GetParameters().Length == 0)
				{
					ParameterExpression parameter = Expression.Parameter(typeof(object));
					Expression body = Expression.Call(Expression.Convert(parameter, method.DeclaringType), method);
					call = Expression.Lambda<Action<object>>(body, parameter).Compile();
				}
				_calls[key] = call;
			}
			if (call == null)
			{
				Invoke(target, methodName, null, false);
				return;
			}
			try
			{
				call(target);
			}
			catch (Exception e)
			{
				LogException(e);
			}
		}

		internal static object Invoke(Component target, string methodName, object value, bool hasValue)
		{
			MethodInfo method = FindMethod(target.GetType(), methodName);
			if (method == null)
			{
				return null;
			}
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = new object[parameters.Length];
			if (parameters.Length == 1)
			{
				args[0] = hasValue ? value : (parameters[0].HasDefaultValue ? parameters[0].DefaultValue : null);
			}
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				LogException(e);
			}
			return null;
		}

		private static void LogException(Exception e)
		{
			Print(e.GetType().Name + ": " + e.Message);
			string trace = e.StackTrace ?? string.Empty;
			// Only the first line of the stack trace is printed. Unity's log keeps the whole
			// trace.
			Print("  " + trace.Split('\n')[0].Trim());
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine();
			coroutine.owner = owner;
			coroutine.routine = routine;
			coroutine.done = routine == null;
			if (!coroutine.done)
			{
				Step(coroutine);
				_coroutines.Add(coroutine);
			}
			return coroutine;
		}

		private static void Step(Coroutine coroutine)
		{
			try
			{
				if (!coroutine.routine.MoveNext())
				{
					coroutine.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				LogException(e);
				coroutine.done = true;
				return;
			}
			coroutine.waitFor = coroutine.routine.Current;
			WaitForSeconds wait = coroutine.waitFor as WaitForSeconds;
			if (wait != null)
			{
				coroutine.waitUntil = Time.time + wait.seconds;
			}
		}

		private static void StepCoroutines()
		{
			foreach (Coroutine coroutine in _coroutines.ToArray())
			{
				if (coroutine.done)
				{
					continue;
				}
				if (coroutine.waitFor is WaitForSeconds && Time.time < coroutine.waitUntil)
				{
					continue;
				}
				Coroutine nested = coroutine.waitFor as Coroutine;
				if (nested != null && !nested.done)
				{
					continue;
				}
				Step(coroutine);
			}
			_coroutines.RemoveAll(c => c.done);
		}
	}
}
