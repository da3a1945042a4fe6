// Host-facing part of the Unity stand-in: plays the engine's player loop at a fixed frame time
// (Start, Update, coroutines, LateUpdate), sends application pause, and resets everything between boots.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		public const float FrameTime = 1f / 60f;

		// Raised by Reset so other stand-ins can clear their statics
		public static event Action OnReset;

		private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		private static readonly Dictionary<string, MethodInfo> _messages = new Dictionary<string, MethodInfo>();

		public static void RunFrame()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.smoothDeltaTime = Time.deltaTime;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += FrameTime;
			Time.frameCount++;

			// Behaviours added during this frame wait for the next one
			MonoBehaviour[] current = _behaviours.ToArray();
			for (int i = 0; i < current.Length; i++)
			{
				MonoBehaviour behaviour = current[i];
				if (IsLive(behaviour) && !behaviour.engineStarted)
				{
					behaviour.engineStarted = true;
					object result = Send(behaviour, "Start");
					if (result is IEnumerator) StartCoroutine(behaviour, (IEnumerator)result);
				}
			}
			for (int i = 0; i < current.Length; i++)
			{
				if (IsLive(current[i]) && current[i].engineStarted) Send(current[i], "Update");
			}

			StepCoroutines();

			for (int i = 0; i < current.Length; i++)
			{
				if (IsLive(current[i]) && current[i].engineStarted) Send(current[i], "LateUpdate");
			}

			Input.ClearFrame();
		}

		public static void SendApplicationPause(bool paused)
		{
			MonoBehaviour[] current = _behaviours.ToArray();
			for (int i = 0; i < current.Length; i++)
			{
				if (!current[i].engineDestroyed) Send(current[i], "OnApplicationPause", paused);
			}
		}

		public static void Reset()
		{
			for (int i = 0; i < _behaviours.Count; i++)
			{
				_behaviours[i].engineDestroyed = true;
			}
			_behaviours.Clear();
			_coroutines.Clear();
			Time.Reset();
			Input.ClearFrame();
			Application.ResetHostState();
			PlayerPrefs.Forget();
			SystemInfo.Forget();
			Social.Forget();
			if (OnReset != null) OnReset();
		}

		internal static void Register(MonoBehaviour behaviour)
		{
			_behaviours.Add(behaviour);
			Send(behaviour, "Awake");
		}

		internal static void Unregister(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour == null || behaviour.engineDestroyed) return;
			behaviour.engineDestroyed = true;
			_behaviours.Remove(behaviour);
			StopCoroutines(behaviour);
			Send(behaviour, "OnDestroy");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) throw new ArgumentNullException("routine");
			Coroutine coroutine = new Coroutine(owner, routine);
			_coroutines.Add(coroutine);
			coroutine.Step();
			if (coroutine.isDone) _coroutines.Remove(coroutine);
			return coroutine;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			for (int i = _coroutines.Count - 1; i >= 0; i--)
			{
				if (_coroutines[i].owner == owner)
				{
					_coroutines[i].isDone = true;
					_coroutines.RemoveAt(i);
				}
			}
		}

		private static void StepCoroutines()
		{
			Coroutine[] current = _coroutines.ToArray();
			for (int i = 0; i < current.Length; i++)
			{
				Coroutine coroutine = current[i];
				if (coroutine.isDone || !coroutine.IsReady()) continue;
				while (coroutine != null)
				{
					try
					{
						coroutine.Step();
					}
					finally
					{
						if (coroutine.isDone) _coroutines.Remove(coroutine);
					}
					if (!coroutine.isDone) break;
					Coroutine waiter = coroutine.waiter;
					coroutine = waiter != null && !waiter.isDone && waiter.IsReady() ? waiter : null;
				}
			}
		}

		private static bool IsLive(MonoBehaviour behaviour)
		{
			return !behaviour.engineDestroyed && behaviour.enabled;
		}

		// Calls a message method found by name on the runtime type or its bases, any visibility
		private static object Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			MethodInfo method = FindMessage(behaviour.GetType(), message, args.Length);
			if (method == null) return null;
			return method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		private static MethodInfo FindMessage(Type type, string message, int argCount)
		{
			string key = type.AssemblyQualifiedName + ":" + message;
			MethodInfo found;
			if (_messages.TryGetValue(key, out found)) return found;
			found = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo[] methods = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				for (int i = 0; i < methods.Length; i++)
				{
					MethodInfo m = methods[i];
					if (m.Name != message || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length != argCount) continue;
					if (argCount == 1 && ps[0].ParameterType != typeof(bool)) continue;
					found = m;
					break;
				}
				if (found != null) break;
			}
			_messages[key] = found;
			return found;
		}
	}
}
