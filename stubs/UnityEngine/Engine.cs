// The engine stand-in's own driver (not part of the engine's API): the build settings' scenes,
// the frame loop that sends the MonoBehaviour messages in the engine's order, coroutines,
// invokes, destruction at the end of the frame and level loading. The player and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static int loading;
		static int? levelToLoad;

		/// <summary>Called at each fixed step after FixedUpdate (physics).</summary>
		public static event Action FixedStep;
		/// <summary>Called each frame before Update (pointer messages, network messages).</summary>
		public static event Action BeforeUpdate;

		/// <summary>True when the player runs as the editor: OnDrawGizmos is sent each frame.</summary>
		public static bool EditorMode { get; set; }

		public static int AddScene(string name, Action build)
		{
			scenes.Add((name, build));
			return scenes.Count - 1;
		}
		public static int SceneIndex(string name)
		{
			int index = scenes.FindIndex(s => s.name == name);
			if (index < 0 && int.TryParse(name, out int number) && number >= 0 && number < scenes.Count) index = number;
			return index;
		}

		public static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => !o.destroyed).ToArray(); }

		internal static void Register(GameObject go) { objects.Add(go); }

		/// <summary>Takes a built object out of the scene: it becomes an asset (a prefab) that does not
		/// run until it is instantiated.</summary>
		public static T MakeAsset<T>(T prefab) where T : Object
		{
			GameObject go = prefab as GameObject ?? (prefab as Component)?.gameObject;
			foreach (Transform t in go.transform.SelfAndDescendants())
			{
				t.gameObject.isAsset = true;
				objects.Remove(t.gameObject);
				foreach (Component c in t.gameObject.components)
					if (c is MonoBehaviour mb) { pendingAwake.Remove(mb); pendingStart.Remove(mb); }
			}
			return prefab;
		}

		/// <summary>Objects built inside Loading run no message until it ends, as a scene file's objects do.</summary>
		public static void Loading(Action build)
		{
			loading++;
			try { build(); }
			finally { loading--; }
			if (loading == 0) FlushAwake();
		}

		public static void LoadLevelNow(int index)
		{
			if (index < 0 || index >= scenes.Count) throw new ArgumentException("Level " + index + " is not in the build settings");
			levelToLoad = null;
			foreach (GameObject go in SceneObjects().ToArray())
				if (go.transform.parentTransform == null && !go.transform.root.gameObject.keepOnLoad) DestroyNow(go);
			Application.loadedLevel = index;
			Loading(scenes[index].build);
			foreach (MonoBehaviour mb in ActiveBehaviours(false)) Message(mb, "OnLevelWasLoaded", index);
		}
		internal static void RequestLoad(int index)
		{
			if (index < 0 || index >= scenes.Count) { Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings."); return; }
			levelToLoad = index;
		}

		/// <summary>Destroys every object, kept ones too, and the queues: a fresh start for a test.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentTransform == null) DestroyNow(go);
			objects.Clear();
			pendingAwake.Clear();
			pendingStart.Clear();
			destroyQueue.Clear();
			levelToLoad = null;
			pressed = hovered = null;
			Time.Reset();
			Input.Reset();
		}

		/// <summary>One frame of the game.</summary>
		public static void Frame()
		{
			Time.BeginFrame();
			Input.BeginFrame();
			RunStarts();
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-6f)
			{
				Time.BeginFixedStep();
				foreach (MonoBehaviour mb in ActiveBehaviours()) Message(mb, "FixedUpdate", null);
				FixedStep?.Invoke();
				Time.EndFixedStep();
			}
			PointerMessages();
			Safe(BeforeUpdate);
			RunStarts();
			foreach (MonoBehaviour mb in ActiveBehaviours()) Message(mb, "Update", null);
			RunInvokes();
			RunCoroutines(false);
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is IFrameComponent fc && !c.destroyed)
						{
							try { fc.FrameUpdate(); }
							catch (Exception e) { Debug.LogException(e); }
						}
			foreach (MonoBehaviour mb in ActiveBehaviours()) Message(mb, "LateUpdate", null);
			GUILayout.BeginFrame();
			foreach (MonoBehaviour mb in ActiveBehaviours()) Message(mb, "OnGUI", null);
			GUILayout.EndFrame();
			if (EditorMode)
				foreach (MonoBehaviour mb in ActiveBehaviours()) Message(mb, "OnDrawGizmos", null);
			RunCoroutines(true);
			RunDestroys();
			if (levelToLoad.HasValue) LoadLevelNow(levelToLoad.Value);
		}

		public static void Run(float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time < end - 1e-5f) Frame();
		}

		/// <summary>Sends OnApplicationQuit and keeps the prefs, as quitting the game does.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour mb in ActiveBehaviours(false)) Message(mb, "OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		static void Safe(Action hook)
		{
			if (hook == null) return;
			foreach (Action a in hook.GetInvocationList())
			{
				try { a(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		internal static List<MonoBehaviour> ActiveBehaviours(bool started = true)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && mb.enabledFlag && (started ? mb.started : mb.awakened) && !mb.destroyed) list.Add(mb);
			}
			return list;
		}

		// ----- messages

		static MethodInfo[] Methods(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1));
			found = list.ToArray();
			methods[(type, name)] = found;
			return found;
		}

		/// <summary>Calls the method of that name, any access level, with the argument where it takes one.</summary>
		internal static object Call(MonoBehaviour mb, string name, object arg, out bool found)
		{
			MethodInfo[] candidates = Methods(mb.GetType(), name);
			found = candidates.Length > 0;
			if (!found) return null;
			MethodInfo m = candidates.FirstOrDefault(c => c.GetParameters().Length == (arg == null ? 0 : 1)
				&& (arg == null || c.GetParameters()[0].ParameterType.IsInstanceOfType(arg))) ?? candidates[0];
			// When no argument is given, a method that takes one parameter still runs here and
			// receives that type's default value, whereas Unity reports a script error when a
			// message such as Start or Update is declared with a parameter.
			object[] args = m.GetParameters().Length == 0 ? null : new[] { arg ?? DefaultOf(m.GetParameters()[0].ParameterType) };
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}
		static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

		/// <summary>An engine message: a returned IEnumerator runs as a coroutine, as Start may.</summary>
		public static void Message(MonoBehaviour mb, string name, object arg)
		{
			if (mb.destroyed) return;
			object result = Call(mb, name, arg, out bool found);
			// Here every message whose method returns an IEnumerator starts a coroutine, including
			// Update and OnGUI, whereas Unity reports a script error for an Update written as a
			// coroutine.
			if (found && result is IEnumerator routine) StartCoroutine(mb, routine, null);
		}

		internal static bool Send(GameObject go, string name, object arg)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && Methods(mb.GetType(), name).Length > 0)
				{
					received = true;
					Message(mb, name, arg);
				}
			return received;
		}

		/// <summary>Sends a message to every behaviour of an active object, enabled or not, as the engine sends collision, pointer and network messages.</summary>
		public static void SendToActive(GameObject go, string name, object arg)
		{
			if (go == null || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && mb.awakened && !mb.destroyed) Message(mb, name, arg);
		}

		static GameObject pressed, hovered;

		/// <summary>OnMouseDown/Up/UpAsButton/Enter/Exit to the collider under the pointer, through the cameras.</summary>
		static void PointerMessages()
		{
			// Only Enter, Exit, Down, Up and UpAsButton are sent here; Unity also sends
			// OnMouseOver each frame the pointer rests on a collider and OnMouseDrag each frame
			// while the button stays held, and this stub never sends those.
			GameObject under = null;
			foreach (Camera cam in Camera.allCameras)
			{
				Rect screen = cam.pixelRect;
				if (!screen.Contains(Input.mousePosition)) continue;
				if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, cam.farClipPlane, cam.cullingMask))
				{
					under = hit.collider.gameObject;
					break;
				}
			}
			if (hovered != under)
			{
				if (hovered != null) SendToActive(hovered, "OnMouseExit", null);
				hovered = under;
				if (under != null) SendToActive(under, "OnMouseEnter", null);
			}
			if (Input.GetMouseButtonDown(0) && under != null)
			{
				pressed = under;
				SendToActive(under, "OnMouseDown", null);
			}
			if (Input.GetMouseButtonUp(0) && pressed != null)
			{
				GameObject was = pressed;
				pressed = null;
				SendToActive(was, "OnMouseUp", null);
				if (was == under) SendToActive(was, "OnMouseUpAsButton", null);
			}
		}

		// ----- life cycle

		internal static void Awaken(MonoBehaviour mb)
		{
			if (loading > 0) { pendingAwake.Add(mb); return; }
			if (!mb.awakened)
			{
				mb.awakened = true;
				Message(mb, "Awake", null);
			}
			if (mb.enabledFlag && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				Message(mb, "OnEnable", null);
				QueueStart(mb);
			}
		}
		static void FlushAwake()
		{
			while (pendingAwake.Count > 0)
			{
				MonoBehaviour[] batch = pendingAwake.ToArray();
				pendingAwake.Clear();
				foreach (MonoBehaviour mb in batch)
					if (!mb.destroyed && !mb.gameObject.isAsset && mb.gameObject.activeInHierarchy) Awaken(mb);
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb && !mb.awakened) Awaken(mb);
		}
		static void QueueStart(MonoBehaviour mb)
		{
			if (!mb.started && !mb.startQueued) { mb.startQueued = true; pendingStart.Add(mb); }
		}
		static void RunStarts()
		{
			while (true)
			{
				MonoBehaviour[] ready = pendingStart.Where(mb => mb.destroyed || (mb.enabledFlag && mb.gameObject.activeInHierarchy)).ToArray();
				if (ready.Length == 0) return;
				foreach (MonoBehaviour mb in ready)
				{
					pendingStart.Remove(mb);
					if (mb.destroyed) continue;
					mb.started = true;
					Message(mb, "Start", null);
				}
			}
		}

		internal static void Activate(GameObject go)
		{
			if (loading > 0) return;
			foreach (Transform t in go.transform.SelfAndDescendants())
			{
				if (!t.gameObject.activeInHierarchy) continue;
				foreach (Component c in t.gameObject.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed)
					{
						if (!mb.awakened) Awaken(mb);
						else if (mb.enabledFlag) { Message(mb, "OnEnable", null); QueueStart(mb); }
					}
			}
		}
		internal static void Deactivate(GameObject go)
		{
			if (loading > 0) return;
			foreach (Transform t in go.transform.SelfAndDescendants())
			{
				if (!t.gameObject.activeInHierarchy) continue;
				foreach (Component c in t.gameObject.components.ToArray())
					if (c is MonoBehaviour mb && mb.awakened && !mb.destroyed)
					{
						if (mb.enabledFlag) Message(mb, "OnDisable", null);
						mb.StopAllCoroutines();
					}
			}
		}
		internal static void Enable(MonoBehaviour mb)
		{
			if (loading > 0) return;
			if (!mb.awakened) Awaken(mb);
			else { Message(mb, "OnEnable", null); QueueStart(mb); }
		}
		internal static void Disable(MonoBehaviour mb)
		{
			if (loading > 0 || !mb.awakened) return;
			Message(mb, "OnDisable", null);
		}

		internal static void QueueDestroy(Object obj, float delay) { destroyQueue.Add((obj, Time.time + delay)); }
		static void RunDestroys()
		{
			foreach (var entry in destroyQueue.ToArray())
				if (entry.at <= Time.time + 1e-6f)
				{
					destroyQueue.Remove(entry);
					if (!entry.obj.destroyed) DestroyNow(entry.obj);
				}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				bool wasActive = go.activeInHierarchy && !go.isAsset;
				foreach (Transform t in go.transform.SelfAndDescendants().Reverse())
				{
					bool active = wasActive && t.gameObject.activeInHierarchy;
					foreach (Component c in t.gameObject.components.ToArray()) EndComponent(c, active);
					t.gameObject.destroyed = true;
					objects.Remove(t.gameObject);
				}
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
			}
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
			else if (obj is Component comp)
			{
				EndComponent(comp, comp.gameObject.activeInHierarchy && !comp.gameObject.isAsset);
				comp.gameObject.components.Remove(comp);
			}
			else obj.destroyed = true;
		}
		static void EndComponent(Component c, bool active)
		{
			if (c is MonoBehaviour mb && mb.awakened)
			{
				if (active && mb.enabledFlag) Message(mb, "OnDisable", null);
				Message(mb, "OnDestroy", null);
				mb.StopAllCoroutines();
				mb.CancelInvoke();
			}
			c.destroyed = true;
		}

		// ----- invokes and coroutines

		static void RunInvokes()
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
					foreach (Invocation inv in mb.invocations.ToArray())
					{
						if (inv.at > Time.time + 1e-6f || !mb.invocations.Contains(inv)) continue;
						if (inv.repeat > 0f) inv.at += inv.repeat; else mb.invocations.Remove(inv);
						Call(mb, inv.method, null, out bool found);
						if (!found) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.method + " couldn't be called.");
					}
				}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(mb, routine, name);
			mb.coroutines.Add(co);
			Step(co);
			return co;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
					foreach (Coroutine co in mb.coroutines.ToArray())
					{
						if (co.done || co.endOfFrame != endOfFrame) continue;
						if (co.waitingFor != null && !co.waitingFor.done) continue;
						if (co.waitUntil != null && !co.waitUntil()) continue;
						if (co.resumeAt > Time.time + 1e-6f) continue;
						Step(co);
					}
				}
		}

		static void Step(Coroutine co)
		{
			co.resumeAt = -1f;
			co.endOfFrame = false;
			co.waitingFor = null;
			co.waitUntil = null;
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; co.stack.Clear(); }
				if (!more)
				{
					if (co.stack.Count > 0) co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; co.owner.coroutines.Remove(co); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
				else if (y is WaitForEndOfFrame) co.endOfFrame = true;
				else if (y is Coroutine other) co.waitingFor = other;
				else if (y is IWait wait) co.waitUntil = () => !wait.keepWaiting;
				return;
			}
		}
	}

	/// <summary>Something a coroutine can wait on (a web request, an async operation).</summary>
	internal interface IWait { bool keepWaiting { get; } }
}
