// Stand-in for the Unity engine: the host side (frame loop, scenes, lifecycle messages, coroutines, Invoke, destroy queue, placeholders)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>Children made for a null array field of a placeholder component.</summary>
		public const int PlaceholderArrayLength = 10;
		/// <summary>Placeholder fields are filled this many levels deep (a field's child's component fills its own fields, ...).</summary>
		public const int PlaceholderDepthLimit = 8;
		public const float FrameTime = 1f / 30f;

		static string s_dataFolder;
		public static string DataFolder
		{
			get { return s_dataFolder; }
			set
			{
				s_dataFolder = value;
				if (!string.IsNullOrEmpty(value)) System.IO.Directory.CreateDirectory(value);
				PlayerPrefs.LoadFrom(PrefsPath);
			}
		}
		internal static string PrefsPath { get { return string.IsNullOrEmpty(s_dataFolder) ? null : System.IO.Path.Combine(s_dataFolder, "PlayerPrefs.json"); } }

		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static Dictionary<string, Type[]> PrefabComponents = new Dictionary<string, Type[]>();
		/// <summary>Fields ("Type.field") a scene leaves unassigned: the engine gives them null, so no placeholder fills them.</summary>
		public static readonly HashSet<string> EmptyFields = new HashSet<string>();
		public static Func<string, string, object[], object> JavaCall;
		public static GameObject Pointer;
		/// <summary>The objects under the finger's points in the current press (a drag's path), in order.</summary>
		public static readonly List<GameObject> PointerPath = new List<GameObject>();
		public static string GuiButtonToPress;
		/// <summary>Texts of the GUI buttons and labels drawn by the last OnGUI pass.</summary>
		public static readonly List<string> GuiTexts = new List<string>();
		/// <summary>Exceptions thrown by the game's messages, coroutines and invokes (also logged to standard error).</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;
		/// <summary>Layer names by index (Unity's built-in ones preset; LayerMask.GetMask gives an unknown name the next free slot from 8).</summary>
		public static readonly string[] LayerNames = new string[32];

		// ---- state ----
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
		static List<Action> s_posted = new List<Action>();
		static readonly List<Component> s_pendingAwake = new List<Component>();
		static int s_loading, s_objectCounter;
		static string s_pendingLevel;
		static AsyncOperation s_pendingOp;
		static bool s_inGui;

		class InvokeEntry { public MonoBehaviour owner; public string method; public float time, rate; }

		static EngineHost() { ResetLayers(); }
		static void ResetLayers()
		{
			Array.Clear(LayerNames, 0, 32);
			LayerNames[0] = "Default"; LayerNames[1] = "TransparentFX"; LayerNames[2] = "Ignore Raycast"; LayerNames[4] = "Water"; LayerNames[5] = "UI";
		}
		internal static int LayerOf(string name, bool assign)
		{
			for (int i = 0; i < 32; i++) if (LayerNames[i] == name) return i;
			if (!assign) return -1;
			// Unity never adds a layer at run time: a name not set in the project's layers gives
			// -1 from LayerMask.NameToLayer and adds nothing to LayerMask.GetMask.
			for (int i = 8; i < 32; i++) if (LayerNames[i] == null) { LayerNames[i] = name; return i; }
			return -1;
		}

		// ==== objects ====
		internal static void Register(GameObject go)
		{
			go.m_order = ++s_objectCounter;
			if (s_loading > 0) go.m_placeholder = true;
			s_objects.Add(go);
		}
		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in s_objects.ToArray()) if (!go.m_destroyed && !go.m_asset) yield return go;
		}
		public static IEnumerable<GameObject> RootObjects()
		{
			foreach (GameObject go in SceneObjects()) if (go.m_transform.m_parent == null) yield return go;
		}
		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (GameObject go in SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.m_components.ToArray()) if (!c.m_destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		static readonly Dictionary<string, Type> s_typeCache = new Dictionary<string, Type>();
		internal static Type FindType(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			if (s_typeCache.TryGetValue(name, out Type found)) return found;
			Type best = null;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
				{
					if (t == null || !typeof(Component).IsAssignableFrom(t)) continue;
					if (t.FullName == name) { best = t; break; }
					if (t.Name == name && (best == null || t.Namespace == null)) best = t;
				}
			}
			s_typeCache[name] = best;
			return best;
		}

		internal static GameObject MakeBlankChild(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.m_placeholder = true;
			go.m_placeholderDepth = parent.m_placeholderDepth + 1;
			go.m_transform.SetParent(parent.m_transform, false);
			return go;
		}

		// ==== components and lifecycle ====
		internal static void ComponentAdded(Component c)
		{
			GameObject go = c.m_gameObject;
			if (c is MonoBehaviour mb && !go.m_asset) s_behaviours.Add(mb);
			if (s_loading > 0 && !go.m_asset) { s_pendingAwake.Add(c); return; }
			if (go.m_placeholder) FillPlaceholders(c);
			if (!go.m_asset && go.activeInHierarchy && c is Behaviour b) Activate(b);
		}

		static void Activate(Behaviour b)
		{
			if (b.m_destroyed || b.m_gameObject.m_asset) return;
			if (!b.m_awoken)
			{
				b.m_awoken = true;
				if (b is MonoBehaviour) CallLifecycle(b, "Awake");
			}
			if (b.m_enabled && !b.m_onEnabled && !b.m_destroyed && b.m_gameObject.activeInHierarchy)
			{
				b.m_onEnabled = true;
				if (b is MonoBehaviour) CallLifecycle(b, "OnEnable");
			}
		}
		static void Deactivate(Behaviour b)
		{
			if (!b.m_onEnabled) return;
			b.m_onEnabled = false;
			if (b is MonoBehaviour) CallLifecycle(b, "OnDisable");
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (go.m_asset || s_loading > 0) return;
			foreach (Transform t in go.m_transform.Subtree())
			{
				GameObject g = t.m_gameObject;
				if (g.m_destroyed || g.activeInHierarchy != nowActive) continue;
				foreach (Component c in g.m_components.ToArray())
				{
					if (!(c is Behaviour b) || c.m_destroyed) continue;
					if (nowActive) Activate(b);
					else
					{
						Deactivate(b);
						if (b is MonoBehaviour mb) StopCoroutines(mb, x => true);
					}
				}
			}
		}
		internal static void EnabledChanged(Behaviour b)
		{
			if (b.m_gameObject == null || b.m_gameObject.m_asset || s_loading > 0 || !b.m_gameObject.activeInHierarchy) return;
			if (b.m_enabled) Activate(b); else Deactivate(b);
		}

		// ==== reflection calls ====
		static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();
		static MethodInfo[] Methods(Type type, string name)
		{
			if (s_methods.TryGetValue((type, name), out MethodInfo[] r)) return r;
			List<MethodInfo> l = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) l.Add(m);
			r = l.ToArray();
			s_methods[(type, name)] = r;
			return r;
		}
		internal static void ReportException(Exception e, string where)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Errors.Add(e);
			Debug.LogError("Exception in " + where + ": " + e);
		}
		static object Invoke(MethodInfo m, object target, object[] args, string where)
		{
			try { return m.Invoke(target, args); }
			catch (Exception e) { ReportException(e, where); return null; }
		}
		/// <summary>Calls a method by name with no or one argument; an IEnumerator result is returned, not started.</summary>
		internal static object CallByName(Component target, string name, object arg, bool hasArg, out bool found)
		{
			MethodInfo[] ms = Methods(target.GetType(), name);
			found = ms.Length > 0;
			if (!found) return null;
			MethodInfo pick = null;
			foreach (MethodInfo m in ms) if ((m.GetParameters().Length == 1) == hasArg) { pick = m; break; }
			if (pick == null) pick = ms[0];
			ParameterInfo[] ps = pick.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				object v = arg;
				Type pt = ps[0].ParameterType;
				if (v == null) v = pt.IsValueType ? Activator.CreateInstance(pt) : null;
				else if (!pt.IsInstanceOfType(v))
				{
					try { v = pt.IsEnum ? Enum.ToObject(pt, v) : Convert.ChangeType(v, pt); }
					catch { Debug.LogError("Failed to call function " + name + " of class " + target.GetType().Name + ": wrong argument type " + arg.GetType().Name); return null; }
				}
				args = new[] { v };
			}
			return Invoke(pick, target, args, target.GetType().Name + "." + name);
		}
		static void CallLifecycle(Behaviour b, string name)
		{
			MethodInfo[] ms = Methods(b.GetType(), name);
			foreach (MethodInfo m in ms)
			{
				if (m.GetParameters().Length != 0) continue;
				object r = Invoke(m, b, null, b.GetType().Name + "." + name);
				// Any lifecycle message that returns an IEnumerator is run as a coroutine here,
				// Awake, Update, LateUpdate and FixedUpdate included; Unity runs Start that way
				// but gives an error for Awake and the per-frame messages.
				if (r is IEnumerator e && b is MonoBehaviour mb && !mb.m_destroyed) StartCoroutine(mb, e, null);
				return;
			}
		}
		internal static bool Deliver(GameObject go, string method, object value)
		{
			if (go == null || go.m_destroyed || (!go.activeInHierarchy && !go.m_asset)) return false;
			bool found = false;
			foreach (Component c in go.m_components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || c.m_destroyed) continue;
				object r = CallByName(mb, method, value, value != null, out bool f);
				if (r is IEnumerator e) StartCoroutine(mb, e, method);
				found |= f;
			}
			return found;
		}

		// ==== coroutines ====
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner.m_destroyed || owner.m_gameObject == null || !owner.m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_owner = owner, m_methodName = methodName };
			c.m_stack.Push(routine);
			s_coroutines.Add(c);
			Advance(c);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
				if (c.m_owner == (object)owner && !c.m_done && which(c)) Finish(c);
		}
		static void Finish(Coroutine c)
		{
			c.m_done = true; c.m_stack.Clear(); c.m_wait = null; s_coroutines.Remove(c);
			// a coroutine waiting for this one goes on at once
			foreach (Coroutine w in s_coroutines.ToArray())
				if (w.m_wait == c && !w.m_done && !w.m_owner.m_destroyed && w.m_owner.m_gameObject.activeInHierarchy) { w.m_wait = null; Advance(w); }
		}
		static void Advance(Coroutine c)
		{
			while (!c.m_done)
			{
				IEnumerator top = c.m_stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { ReportException(e, "coroutine of " + c.m_owner.GetType().Name); Finish(c); return; }
				if (c.m_done) return; // stopped from inside
				if (!more)
				{
					c.m_stack.Pop();
					if (c.m_stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.m_stack.Push(nested); continue; }
				if (y is Coroutine other && other.m_done) continue;
				if (y is AsyncOperation op && op.isDone) { c.m_wait = null; c.m_yieldFrame = Time.frameCount; return; }
				c.m_wait = y;
				c.m_yieldFrame = Time.frameCount;
				if (y is WaitForSeconds ws) c.m_resumeAt = Time.time + ws.m_Seconds;
				return;
			}
		}
		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.m_wait;
			if (endOfFrame) return w is WaitForEndOfFrame;
			if (w is WaitForEndOfFrame) return false;
			if (c.m_yieldFrame >= Time.frameCount) return false;
			if (w is WaitForSeconds) return Time.time >= c.m_resumeAt;
			if (w is Coroutine other) return other.m_done;
			if (w is AsyncOperation op) return op.isDone;
			return true;
		}
		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (c.m_done) continue;
				if (c.m_owner.m_destroyed || !c.m_owner.m_gameObject.activeInHierarchy) { Finish(c); continue; }
				if (Ready(c, endOfFrame)) { c.m_wait = null; Advance(c); }
			}
		}

		// ==== Invoke ====
		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			s_invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, rate = rate });
		}
		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			s_invokes.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method));
		}
		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_invokes.ToArray())
			{
				if (!s_invokes.Contains(e)) continue;
				if (e.owner.m_destroyed) { s_invokes.Remove(e); continue; }
				if (Time.time < e.time) continue;
				if (e.rate > 0f) e.time += e.rate; else if (e.rate == 0f) e.time = Time.time + FrameTime; else s_invokes.Remove(e);
				object r = CallByName(e.owner, e.method, null, false, out bool found);
				if (!found) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
				else if (r is IEnumerator en && !e.owner.m_destroyed && e.owner.m_gameObject.activeInHierarchy) StartCoroutine(e.owner, en, e.method);
			}
		}

		// ==== destroying ====
		internal static void QueueDestroy(Object obj, float delay)
		{
			if (Object.IsDead(obj)) return;
			s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}
		static void RunDestroyQueue()
		{
			for (int pass = 0; pass < 100; pass++)
			{
				List<Object> due = new List<Object>();
				for (int i = s_destroyQueue.Count - 1; i >= 0; i--)
				{
					KeyValuePair<Object, float> p = s_destroyQueue[i];
					if (p.Key.m_destroyed) s_destroyQueue.RemoveAt(i);
					else if (p.Value <= Time.time) { due.Insert(0, p.Key); s_destroyQueue.RemoveAt(i); }
				}
				if (due.Count == 0) return;
				foreach (Object o in due) DestroyNow(o);
			}
		}
		internal static void DestroyNow(Object obj)
		{
			if (Object.IsDead(obj)) return;
			if (obj is GameObject go) DestroyGameObject(go);
			else if (obj is Transform t) Debug.LogError("Destroying the transform component is not permitted: destroy the GameObject " + t.name);
			else if (obj is Component c) DestroyComponent(c);
			else obj.m_destroyed = true;
		}
		static void DestroyComponent(Component c)
		{
			if (c is Behaviour b)
			{
				Deactivate(b);
				if (b is MonoBehaviour mb)
				{
					if (b.m_awoken) CallLifecycle(b, "OnDestroy");
					StopCoroutines(mb, x => true);
					CancelInvokes(mb, null);
				}
			}
			c.m_destroyed = true;
			c.m_gameObject.m_components.Remove(c);
		}
		static void DestroyGameObject(GameObject go)
		{
			List<Transform> all = new List<Transform>(go.m_transform.Subtree());
			foreach (Transform t in all)
				foreach (Component c in t.m_gameObject.m_components.ToArray())
					if (c is Behaviour b && !c.m_destroyed) Deactivate(b);
			foreach (Transform t in all)
			{
				foreach (Component c in t.m_gameObject.m_components.ToArray())
				{
					if (c.m_destroyed) continue;
					if (c is MonoBehaviour mb)
					{
						if (mb.m_awoken) CallLifecycle(mb, "OnDestroy");
						StopCoroutines(mb, x => true);
						CancelInvokes(mb, null);
					}
					c.m_destroyed = true;
				}
				t.m_gameObject.m_destroyed = true;
			}
			Transform tr = go.m_transform;
			if (tr.m_parent != null) { tr.m_parent.m_children.Remove(tr); tr.m_parent = null; }
			if (Pointer == go) Pointer = null;
		}
		static void Compact()
		{
			s_objects.RemoveAll(g => g.m_destroyed);
			s_behaviours.RemoveAll(b => b.m_destroyed);
		}

		// ==== placeholders ====
		internal static void FillPlaceholders(Component c)
		{
			// Unity never fills a field the scene left unassigned; here a placeholder component
			// gets new child objects and components in its empty GameObject, Transform and
			// component fields, down to PlaceholderDepthLimit levels.
			GameObject go = c.m_gameObject;
			if (go.m_placeholderDepth >= PlaceholderDepthLimit) return;
			if (c.GetType().Assembly == typeof(EngineHost).Assembly) return;
			// a type already filled further up this chain of placeholders is not filled again (fields that point back up)
			for (Transform t = go.m_transform.m_parent; t != null && t.m_gameObject.m_placeholder; t = t.m_parent)
				if (t.m_gameObject.FindExisting(c.GetType()) is Component up && up.GetType() == c.GetType()) return;
			foreach (FieldInfo f in Cloner.SerializedFields(c.GetType()))
			{
				// [HideInInspector] only hides a field in the editor: the engine still keeps what the scene set in it
				if (EmptyFields.Contains(f.DeclaringType.Name + "." + f.Name)) continue;
				Type ft = f.FieldType;
				if (ft.IsArray && ft.GetArrayRank() == 1 && IsFillable(ft.GetElementType()))
				{
					Array a = (Array)f.GetValue(c);
					if (a == null) { a = Array.CreateInstance(ft.GetElementType(), PlaceholderArrayLength); f.SetValue(c, a); }
					for (int i = 0; i < a.Length; i++)
						if (Object.IsDead(a.GetValue(i) as Object)) a.SetValue(MakeFieldValue(go, f.Name, ft.GetElementType()), i);
				}
				else if (IsFillable(ft) && Object.IsDead(f.GetValue(c) as Object))
					f.SetValue(c, MakeFieldValue(go, f.Name, ft));
			}
		}
		static bool IsFillable(Type t)
		{
			return t == typeof(GameObject) || t == typeof(Transform) || GameObject.CanCreate(t);
		}
		static Object MakeFieldValue(GameObject owner, string name, Type t)
		{
			// a scene component the host built itself stands for the one the field would point at (keeps singletons single)
			if (!owner.m_asset && t != typeof(GameObject) && t != typeof(Transform))
				foreach (GameObject go in SceneObjects())
					if (go.m_sceneBuilt)
						foreach (Component c in go.m_components)
							if (!c.m_destroyed && c.GetType() == t) return c;
			GameObject child = MakeBlankChild(owner, name);
			if (t == typeof(GameObject)) return child;
			if (t == typeof(Transform)) return child.m_transform;
			return child.AddComponent(t);
		}

		// ==== scenes ====
		public static void LoadScene(string name)
		{
			if (name == null || !Scenes.TryGetValue(name, out Action builder))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it is not in the scene table");
				return;
			}
			foreach (GameObject root in new List<GameObject>(RootObjects()))
				if (!root.m_dontDestroy) DestroyGameObject(root);
			Compact();
			Application.s_loadedLevelName = name;
			// Unity's loadedLevel is the scene's index in the build settings; here it is the
			// position of the name among the Scenes keys.
			Application.s_loadedLevel = new List<string>(Scenes.Keys).IndexOf(name);
			int first = s_pendingAwake.Count, firstObject = s_objectCounter;
			s_loading++;
			try { builder?.Invoke(); }
			catch (Exception e) { ReportException(e, "scene builder " + name); }
			finally
			{
				foreach (GameObject go in s_objects) if (go.m_order > firstObject && !go.m_asset) go.m_sceneBuilt = true;
				for (int i = first; i < s_pendingAwake.Count; i++)
				{
					Component c = s_pendingAwake[i];
					if (!c.m_destroyed && c.m_gameObject.m_placeholder) FillPlaceholders(c);
				}
				s_loading--;
			}
			if (s_loading > 0) return;
			List<Component> pending = new List<Component>(s_pendingAwake);
			s_pendingAwake.Clear();
			foreach (Component c in pending)
				if (c is Behaviour b && !c.m_destroyed && c.m_gameObject.activeInHierarchy) Activate(b);
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (!mb.m_destroyed && mb.m_gameObject.activeInHierarchy && mb.m_enabled)
					foreach (MethodInfo m in Methods(mb.GetType(), "OnLevelWasLoaded"))
					{ Invoke(m, mb, m.GetParameters().Length == 1 ? new object[] { Application.s_loadedLevel } : null, mb.GetType().Name + ".OnLevelWasLoaded"); break; }
		}
		internal static AsyncOperation RequestLoad(string name)
		{
			s_pendingLevel = name;
			s_pendingOp = new AsyncOperation();
			return s_pendingOp;
		}

		// ==== frame ====
		public static void Post(Action action) { if (action != null) s_posted.Add(action); }
		public static void UnitySendMessage(string objectName, string method, string message)
		{
			Post(() =>
			{
				GameObject go = GameObject.Find(objectName);
				if (go == null) { Debug.LogWarning("UnitySendMessage: object " + objectName + " not found"); return; }
				go.SendMessage(method, message);
			});
		}
		public static void SetTouch(Vector2 screenPos, TouchPhase phase) { Input.SetNext(screenPos, phase); }
		public static void ClearTouch() { Input.ClearNext(); }
		public static void PressKey(KeyCode key) { Input.s_nextKeys.Add(key); }

		public static void Step()
		{
			Time.Advance();
			List<Action> posted = s_posted;
			s_posted = new List<Action>();
			foreach (Action a in posted)
			{
				try { a(); } catch (Exception e) { ReportException(e, "posted action"); }
			}
			RunStarts();
			Input.BeginFrame();
			MouseMessages();
			// FixedUpdate runs exactly once per step here, before Update; Unity runs it zero or
			// more times a frame to keep its fixed timestep.
			ForEachBehaviour("FixedUpdate");
			ForEachBehaviour("Update");
			RunCoroutines(false);
			RunInvokes();
			ForEachBehaviour("LateUpdate");
			RunGui();
			RunCoroutines(true);
			RunDestroyQueue();
			Input.EndFrame();
			Compact();
			if (s_pendingLevel != null && (s_pendingOp == null || s_pendingOp.allowSceneActivation))
			{
				string level = s_pendingLevel; AsyncOperation op = s_pendingOp;
				s_pendingLevel = null; s_pendingOp = null;
				LoadScene(level);
				if (op != null) op.Complete();
			}
		}
		static void RunStarts()
		{
			for (int round = 0; round < 10; round++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in s_behaviours.ToArray())
				{
					if (mb.m_started || !mb.m_awoken || mb.m_destroyed || !mb.m_enabled || !mb.m_gameObject.activeInHierarchy) continue;
					mb.m_started = true; any = true;
					CallLifecycle(mb, "Start");
				}
				if (!any) return;
			}
		}
		static void ForEachBehaviour(string message)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (!mb.m_started || mb.m_destroyed || !mb.m_enabled || !mb.m_gameObject.activeInHierarchy) continue;
				if (Methods(mb.GetType(), message).Length == 0) continue;
				CallLifecycle(mb, message);
			}
		}
		static void RunGui()
		{
			GuiTexts.Clear();
			s_inGui = true;
			try { ForEachBehaviour("OnGUI"); }
			finally { s_inGui = false; }
		}
		internal static bool GuiButton(string text)
		{
			if (text != null) GuiTexts.Add(text);
			if (!s_inGui || GuiButtonToPress == null || text != GuiButtonToPress) return false;
			GuiButtonToPress = null;
			return true;
		}
		static GameObject s_mouseDownOn;
		/// <summary>
		/// Only the first touch is read, and only OnMouseDown, OnMouseUp and OnMouseUpAsButton are
		/// sent; Unity also sends OnMouseEnter, OnMouseOver, OnMouseExit and OnMouseDrag.
		/// </summary>
		static void MouseMessages()
		{
			if (Input.touchCount == 0) return;
			TouchPhase ph = Input.GetTouch(0).phase;
			if (ph == TouchPhase.Began)
			{
				s_mouseDownOn = Physics.PointerHit(Physics.DefaultRaycastLayers) ? Pointer : null;
				if (s_mouseDownOn != null) Deliver(s_mouseDownOn, "OnMouseDown", null);
			}
			else if (ph == TouchPhase.Ended || ph == TouchPhase.Canceled)
			{
				GameObject down = s_mouseDownOn; s_mouseDownOn = null;
				if (down == null) return;
				Deliver(down, "OnMouseUp", null);
				if (down == Pointer) Deliver(down, "OnMouseUpAsButton", null);
			}
		}

		public static void Shutdown()
		{
			foreach (GameObject go in SceneObjects()) Deliver(go, "OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		public static void Reset()
		{
			foreach (GameObject go in s_objects.ToArray()) if (!go.m_destroyed) { go.m_destroyed = true; foreach (Component c in go.m_components) c.m_destroyed = true; }
			s_objects.Clear(); s_behaviours.Clear(); s_coroutines.Clear(); s_invokes.Clear(); s_destroyQueue.Clear();
			s_posted.Clear(); s_pendingAwake.Clear(); s_loading = 0; s_pendingLevel = null; s_pendingOp = null;
			Pointer = null; PointerPath.Clear(); GuiButtonToPress = null; GuiTexts.Clear(); Errors.Clear(); QuitRequested = false; s_mouseDownOn = null;
			ResetLayers();
			Time.Reset(); Input.Reset(); Resources.Reset(); Application.Reset(); Random.Reset();
			s_dataFolder = null; PlayerPrefs.LoadFrom(null);
		}
	}
}
