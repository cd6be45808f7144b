// Stand-in for the Unity engine: the player loop that a host program drives. It keeps the scene's
// objects, sends the engine's messages by reflection, runs coroutines, deferred destroys and level
// loads, and turns taps into mouse messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly HashSet<MonoBehaviour> coroutineOwners = new HashSet<MonoBehaviour>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();
		static string pendingLevel;
		static float fixedAccumulator;
		internal static bool building;

		/// <summary>Every line the engine and the game printed, for tests to read.</summary>
		public static readonly List<string> Output = new List<string>();
		/// <summary>Exceptions thrown by the game's messages; the engine logs them and goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool Echo = true;
		public static string LoadedLevel { get; private set; }
		/// <summary>Raised for every copy Instantiate makes, after its Awake.</summary>
		public static event Action<GameObject> Instantiated;

		public static void Print(string line)
		{
			Output.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		public static void RegisterScene(string sceneName, Action build)
		{
			scenes[sceneName] = build;
		}

		/// <summary>
		/// Forgets every object, scene and setting, as a fresh start of the player would.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			coroutineOwners.Clear();
			destroyQueue.Clear();
			scenes.Clear();
			Output.Clear();
			Errors.Clear();
			pendingLevel = null;
			LoadedLevel = null;
			fixedAccumulator = 0;
			Time.Reset();
			Input.mousePosition = Vector3.zero;
			PlayerPrefs.DeleteAll();
			Physics2D.Reset();
			Instantiated = null;
		}

		/// <summary>
		/// Removes the object and its children from the scene: it is kept only to be instantiated.
		/// </summary>
		public static T MakePrefab<T>(T obj) where T : Object
		{
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			foreach (GameObject o in Hierarchy(go)) {
				objects.Remove(o);
				o.registered = false;
			}
			return obj;
		}

		internal static void Register(GameObject go)
		{
			foreach (GameObject o in Hierarchy(go)) {
				if (o.registered) continue;
				o.registered = true;
				objects.Add(o);
			}
		}

		static List<GameObject> Hierarchy(GameObject go)
		{
			var list = new List<GameObject> { go };
			foreach (Transform child in go.transform.children) list.AddRange(Hierarchy(child.gameObject));
			return list;
		}

		public static void LoadLevel(string levelName)
		{
			Action build;
			if (!scenes.TryGetValue(levelName, out build)) {
				Debug.LogError("Level '" + levelName + "' is not registered");
				return;
			}
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.root.gameObject.keepOnLoad) continue;
				DestroyNow(go);
			}
			int first = objects.Count;
			building = true;
			try {
				build();
			}
			finally {
				building = false;
			}
			LoadedLevel = levelName;
			List<GameObject> created = objects.GetRange(first, objects.Count - first);
			foreach (GameObject go in created) {
				if (go.activeInHierarchy && !go.pendingDestroy) AwakeObject(go);
			}
		}

		internal static void OnInstantiated(GameObject copy)
		{
			Instantiated?.Invoke(copy);
		}

		internal static void RequestLevel(string levelName)
		{
			pendingLevel = levelName;
		}

		internal static void AwakeHierarchy(GameObject go)
		{
			foreach (GameObject o in Hierarchy(go)) {
				if (o.activeInHierarchy) AwakeObject(o);
			}
		}

		static void AwakeObject(GameObject go)
		{
			if (go.pendingDestroy) return;
			foreach (Component c in go.components.ToArray()) Awake(c);
		}

		internal static void Awake(Component c)
		{
			if (c is MonoBehaviour mb) {
				if (mb.awoken) return;
				mb.awoken = true;
				Send(mb, "Awake");
			}
			else {
				c.OnEngineAwake();
			}
		}

		static bool Live(Behaviour b)
		{
			GameObject go = b.gameObject;
			return !b.destroyed && go != null && go.registered && !go.pendingDestroy && !go.destroyed && go.activeInHierarchy;
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) {
				if (!go.activeInHierarchy || go.pendingDestroy) continue;
				foreach (Component c in go.components) {
					if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) list.Add(mb);
				}
			}
			return list;
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in LiveBehaviours()) {
				if (mb.started || !mb.awoken || !Live(mb)) continue;
				mb.started = true;
				Send(mb, "Start");
			}
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in LiveBehaviours()) {
				if (mb.started && Live(mb) && mb.enabled) Send(mb, message);
			}
		}

		static MethodInfo FindMessage(Type type, string message)
		{
			MethodInfo m;
			if (messageCache.TryGetValue((type, message), out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (candidate.Name == message && candidate.GetParameters().Length <= 1) {
						m = candidate;
						break;
					}
				}
				if (m != null) break;
			}
			messageCache[(type, message)] = m;
			return m;
		}

		internal static void Send(MonoBehaviour mb, string message, object argument = null)
		{
			MethodInfo m = FindMessage(mb.GetType(), message);
			if (m == null) return;
			try {
				object result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { argument } : null);
				if (result is IEnumerator routine) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) {
				Report(e.InnerException);
			}
		}

		static void Report(Exception e)
		{
			Errors.Add(e);
			Print("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		/// <summary>
		/// Sends a message to every behaviour on the object that is alive and enabled.
		/// </summary>
		internal static void SendToObject(GameObject go, string message, object argument = null)
		{
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour mb && mb.enabled && Live(mb)) Send(mb, message, argument);
			}
		}

		internal static void Advance(Coroutine co)
		{
			if (co.done) return;
			try {
				if (!co.routine.MoveNext()) {
					co.done = true;
					return;
				}
			}
			catch (Exception e) {
				co.done = true;
				Report(e);
				return;
			}
			object current = co.routine.Current;
			// Only WaitForSeconds is timed, against scaled Time.time; any other yielded value
			// waits just one frame, whether it is null, WaitForEndOfFrame, WaitForFixedUpdate or
			// another coroutine. Unity instead resumes these at the end of the frame, after the
			// next fixed step, or when the inner coroutine finishes.
			co.waitUntil = current is WaitForSeconds w ? Time.time + w.seconds : -1;
			co.resumeFrame = Time.frameCount + 1;
		}

		static void RunCoroutines()
		{
			foreach (MonoBehaviour mb in new List<MonoBehaviour>(coroutineOwners)) {
				bool ownerless = ReferenceEquals(mb.gameObject, null);
				if (!ownerless && (mb.destroyed || mb.gameObject.destroyed)) {
					coroutineOwners.Remove(mb);
					continue;
				}
				// A coroutine on an inactive object is only held here, and it goes on once the
				// object is active again; Unity stops the coroutines of a deactivated object.
				if (!ownerless && !mb.gameObject.activeInHierarchy) continue;
				foreach (Coroutine co in mb.coroutines.ToArray()) {
					if (co.done || co.waitUntil > Time.time || co.resumeFrame > Time.frameCount) continue;
					Advance(co);
				}
				mb.coroutines.RemoveAll(c => c.done);
			}
		}

		internal static void ScheduleDestroy(Object obj, float when)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, when));
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go) {
				foreach (Transform child in new List<Transform>(go.transform.children)) DestroyNow(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				go.pendingDestroy = true;
				go.transform.SetParentLocal(null);
				objects.Remove(go);
			}
			else if (obj is Component c) {
				c.destroyed = true;
				c.gameObject?.components.Remove(c);
			}
			else {
				obj.destroyed = true;
			}
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> entry in destroyQueue.ToArray()) {
				if (entry.Value > Time.time) continue;
				destroyQueue.Remove(entry);
				DestroyNow(entry.Key);
			}
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
		}

		/// <summary>
		/// One frame of deltaTime real seconds: starts, fixed steps with physics, Update,
		/// coroutines, animators, LateUpdate, then destroys and a pending level load.
		/// </summary>
		public static void Step(float deltaTime)
		{
			Time.BeginFrame(deltaTime);
			RunStarts();
			fixedAccumulator += Time.deltaTime;
			// Every fixed step that is due runs, however long the frame was; Unity caps the fixed
			// steps of one frame through Time.maximumDeltaTime.
			while (fixedAccumulator >= Time.fixedDeltaTime) {
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.BeginFixedStep();
				Broadcast("FixedUpdate");
				Physics2D.Step(objects);
				Time.EndFixedStep();
				RunStarts();
			}
			Broadcast("Update");
			RunCoroutines();
			foreach (GameObject go in objects.ToArray()) {
				Animator animator = go.GetComponent<Animator>();
				if (animator != null && go.activeInHierarchy) animator.Advance(Time.deltaTime);
			}
			Broadcast("LateUpdate");
			EndOfFrame();
		}

		/// <summary>
		/// Runs frames at the given rate for the given real seconds.
		/// </summary>
		public static void Run(float seconds, int framesPerSecond = 60)
		{
			int frames = (int)Math.Round(seconds * framesPerSecond);
			for (int i = 0; i < frames; i++) Step(1f / framesPerSecond);
		}

		/// <summary>
		/// A tap at a screen pixel: OnMouseDown, OnMouseUp and OnMouseUpAsButton go to the object
		/// whose collider holds the point and lies nearest the camera.
		/// </summary>
		public static GameObject Tap(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Camera cam = Camera.main;
			if (cam == null) return null;
			Vector3 point = cam.ScreenToWorldPoint(Input.mousePosition);
			Collider2D best = null;
			foreach (GameObject go in objects.ToArray()) {
				if (!go.activeInHierarchy || go.pendingDestroy) continue;
				foreach (Collider2D c in go.GetComponents<Collider2D>()) {
					if (!c.enabled || !c.OverlapPoint(point)) continue;
					if (best == null || c.transform.position.z < best.transform.position.z) best = c;
				}
			}
			Print(string.Format(CultureInfo.InvariantCulture, "tap at ({0:0}, {1:0}) reached {2}", x, y, best != null ? best.name : "nothing"));
			if (best == null) return null;
			GameObject target = best.gameObject;
			// All three messages arrive in the same frame; in Unity, OnMouseDown comes when the
			// button goes down, and the other two come on the frame it is released.
			SendToObject(target, "OnMouseDown");
			SendToObject(target, "OnMouseUp");
			SendToObject(target, "OnMouseUpAsButton");
			return target;
		}

		/// <summary>
		/// The screen pixel over the centre of the object's collider.
		/// </summary>
		public static Vector3 ScreenPointOf(GameObject go)
		{
			Camera cam = Camera.main;
			Collider2D c = go.collider2D;
			Vector3 world = c != null ? c.bounds.center : go.transform.position;
			return cam.WorldToScreenPoint(world);
		}
	}
}
