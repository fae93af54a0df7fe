// Stand-in for the game engine's player loop: the host (the example or a test) builds scenes and runs frames through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
		static string _pendingLevel;
		static float _fixedTime;
		internal static float movieEnd = -1;

		public static Action<string> sceneBuilder;
		public static string[] levels = new string[0];
		public static List<string> levelRequests = new List<string>();
		public static List<string> log = new List<string>();
		public static float frameTime = 0.02f;

		public static void Reset(string playerPrefsPath = null)
		{
			foreach (GameObject go in objects.ToArray()) if (go) go.DestroyTree();
			objects.Clear();
			coroutines.Clear();
			levelRequests.Clear();
			log.Clear();
			sceneBuilder = null;
			levels = new string[0];
			_pendingLevel = null;
			_fixedTime = 0;
			movieEnd = -1;
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Application.Reset();
			GUI.focused = null;
			// Random is reseeded with a fixed seed of 0 on every reset, so runs repeat exactly;
			// Unity seeds its generator differently on each start.
			Random.rng = new System.Random(0);
			MovieTexture.playing.Clear();
			LayerMask.names = new string[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water" };
			QualitySettings.currentLevel = QualityLevel.Good;
			SystemInfo.graphicsShaderLevel = 30;
			SystemInfo.graphicsDeviceName = "Stand-in graphics device";
			PlayerPrefs.Open(playerPrefsPath);
		}

		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++) Step();
		}

		public static void RunSeconds(float seconds)
		{
			Run((int)Math.Ceiling(seconds / frameTime - 1e-3));
		}

		public static void Step()
		{
			if (_pendingLevel != null) {
				string level = _pendingLevel;
				_pendingLevel = null;
				LoadLevel(level);
			}
			Screen.ApplyPending();
			Input.BeginFrame();
			Time.frameCount++;
			Time.time += frameTime;
			// Real time advances by the fixed frameTime like game time. In Unity,
			// realtimeSinceStartup follows the wall clock and varies from frame to frame.
			Time.realtimeSinceStartup += frameTime;
			Time.deltaTime = frameTime;
			foreach (MovieTexture movie in MovieTexture.playing.ToArray()) movie.Advance(frameTime);
			if (movieEnd >= 0 && Time.time >= movieEnd) {
				movieEnd = -1;
				Broadcast("OnApplicationPause", false);
			}
			RunStarts();
			for (_fixedTime += frameTime; _fixedTime >= Time.fixedDeltaTime - 1e-5f; _fixedTime -= Time.fixedDeltaTime) {
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
			}
			Time.deltaTime = frameTime;
			Broadcast("Update");
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.owner.destroyed) coroutines.Remove(co);
				else if (co.owner.gameObject.active && co.Ready) {
					co.Step();
					if (co.done) coroutines.Remove(co);
				}
			}
			Broadcast("LateUpdate");
			Broadcast("OnGUI");
			Input.EndFrame();
		}

		internal static void RequestLevel(string name)
		{
			levelRequests.Add(name);
			_pendingLevel = name;
		}

		public static void LoadLevel(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (go && go.transform.parent == null && !go.kept) go.DestroyTree();
			coroutines.RemoveAll(c => c.owner.destroyed);
			Application.loadedLevelName = name;
			if (sceneBuilder != null) sceneBuilder(name);
			Broadcast("OnLevelWasLoaded", Array.IndexOf(levels, name));
		}

		public static void PressKey(KeyCode key) { Input.pendingDown.Add(key); }
		public static void ReleaseKey(KeyCode key) { Input.pendingUp.Add(key); }
		public static void PressMouse(int button) { PressKey(KeyCode.Mouse0 + button); }
		public static void ReleaseMouse(int button) { ReleaseKey(KeyCode.Mouse0 + button); }

		public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject go in objects.ToArray()) {
				if (!go.active) continue;
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed && mb.enabled && mb.awoken && go.active) yield return mb;
				}
			}
		}

		static void RunStarts()
		{
			for (bool any = true; any;) {
				any = false;
				foreach (MonoBehaviour mb in Behaviours()) {
					if (mb.started) continue;
					mb.started = any = true;
					Send(mb, "Start");
				}
			}
		}

		public static void Broadcast(string message, object value = null)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started || message == "OnLevelWasLoaded" || message == "OnApplicationPause") Send(mb, message, value);
		}

		internal static void Wake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			if (!(c is MonoBehaviour)) return;
			Send(c, "Awake");
			if (((Behaviour)c).enabled && !c.destroyed) Send(c, "OnEnable");
		}

		static MethodInfo Find(Type type, string name)
		{
			MethodInfo m;
			if (_methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 1);
			return _methods[(type, name)] = m;
		}

		/// <summary>
		/// An exception thrown by a message method is rethrown with its original stack trace and
		/// leaves Step, skipping the rest of the frame. Unity logs such an exception and goes on
		/// calling the other scripts.
		/// </summary>
		internal static object Call(Component c, string name, object value = null)
		{
			MethodInfo m = Find(c.GetType(), name);
			if (m == null) return null;
			try {
				return m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}

		internal static void Send(Component c, string name, object value = null)
		{
			IEnumerator routine = Call(c, name, value) as IEnumerator;
			if (routine != null) ((MonoBehaviour)c).StartCoroutine(routine);
		}
	}
}
