// Stand-in for the Unity engine's player loop: the scene, the script lifecycle in Unity's order
// (Awake and OnEnable on activation, Start before the first Update, OnDisable on deactivation),
// coroutines, Invoke and the frame clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>>();
		static readonly List<Action> posted = new List<Action>();
		static List<Component> loading;
		internal static float time;
		static int frameCount;

		// Empties the scene, for a new start of the game in the same process.
		public static void Reset() {
			foreach (GameObject go in roots.ToList()) DestroyObject(go);
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			posted.Clear();
		}

		// Runs an answer of a service stand-in at the start of the next frame, as a reply that
		// arrives over the network would.
		public static void Post(Action answer) {
			posted.Add(answer);
		}

		internal static IEnumerable<GameObject> AllObjects() {
			return roots.ToList().SelectMany(Descendants);
		}

		static IEnumerable<GameObject> Descendants(GameObject go) {
			yield return go;
			foreach (Transform child in go.transform.children.ToList())
				foreach (GameObject d in Descendants(child.gameObject)) yield return d;
		}

		internal static MethodInfo FindMethod(Type type, string name) {
			for (Type t = type; t != null; t = t.BaseType) {
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				if (m != null) return m;
			}
			return null;
		}

		static void Call(MonoBehaviour b, string name) {
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null || m.GetParameters().Length != 0) return;
			try {
				m.Invoke(b, null);
			} catch (TargetInvocationException e) {
				Report(b.GetType().Name + "." + name, e.InnerException);
			}
		}

		// As in Unity, an exception in a script is logged and the loop goes on.
		static void Report(string where, Exception e) {
			Console.WriteLine("Exception in " + where + ": " + e);
		}

		// Builds a scene as Unity loads one: every object exists and is active before the first
		// Awake, then each script gets Awake and OnEnable in the order it was added.
		public static void LoadScene(Action build) {
			loading = new List<Component>();
			build();
			List<Component> added = loading;
			loading = null;
			foreach (Component c in added)
				if (!c.destroyed && c.gameObject.activeInHierarchy) Activate(c);
		}

		// The player quits: every script gets OnApplicationQuit.
		public static void Quit() {
			foreach (MonoBehaviour b in behaviours.ToList()) Call(b, "OnApplicationQuit");
		}

		internal static void Activate(Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			if (loading != null) {
				loading.Add(c);
				return;
			}
			if (!behaviours.Contains(b)) behaviours.Add(b);
			if (!b.awoken) {
				b.awoken = true;
				Call(b, "Awake");
			}
			if (!b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void Deactivate(Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			coroutines.RemoveAll(r => r.owner == b);
			Call(b, "OnDisable");
		}

		internal static void ActivationChanged(GameObject go, bool nowActive) {
			foreach (Component c in go.components.ToList()) {
				if (nowActive) Activate(c); else Deactivate(c);
			}
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.active) ActivationChanged(child.gameObject, nowActive);
		}

		internal static void DestroyObject(GameObject go) {
			if (go.destroyed) return;
			if (go.activeInHierarchy) ActivationChanged(go, false);
			foreach (GameObject d in Descendants(go).ToList()) {
				d.destroyed = true;
				foreach (Component c in d.components) {
					c.destroyed = true;
					behaviours.Remove(c as MonoBehaviour);
				}
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			else roots.Remove(go);
		}

		// Copies the hierarchy; references to objects and components inside it point at the copies.
		internal static GameObject Clone(GameObject source) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, map);
			foreach (Component c in map.Values.OfType<Component>()) {
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object value = f.GetValue(c) as Object;
						if (value != null && map.ContainsKey(value)) f.SetValue(c, map[value]);
					}
				}
			}
			copy.name = source.name + "(Clone)";
			if (copy.activeInHierarchy) ActivationChanged(copy, true);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name, true);
			copy.active = source.active;
			copy.tag = source.tag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Skip(1)) {
				Component cc = c.CloneFor(copy);
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children) {
				GameObject childCopy = CloneTree(child.gameObject, map);
				roots.Remove(childCopy);
				childCopy.transform.parent = copy.transform;
			}
			return copy;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name) {
			Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name) {
			foreach (Coroutine c in coroutines.Where(r => r.owner == owner && r.name == name)) c.done = true;
		}

		static void Step(Coroutine c) {
			try {
				c.done = !c.routine.MoveNext();
			} catch (Exception e) {
				c.done = true;
				Report(c.owner.GetType().Name + " coroutine", e);
			}
			if (c.done) return;
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.wakeAt = wait != null ? time + wait.seconds : time;
			c.frame = frameCount;
		}

		internal static void Invoke(MonoBehaviour owner, string methodName, float delay) {
			invokes.Add(new KeyValuePair<float, Action>(time + delay, () => {
				if (!owner.destroyed) Call(owner, methodName);
			}));
		}

		// One frame of the player loop: Start for new scripts, Update, then coroutines and Invoke.
		public static void Frame(float deltaTime) {
			Time.delta = deltaTime;
			time += deltaTime;
			frameCount++;
			foreach (Action answer in posted.ToList()) {
				posted.Remove(answer);
				try {
					answer();
				} catch (Exception e) {
					Report("a service answer", e);
				}
			}
			foreach (MonoBehaviour b in behaviours.ToList()) {
				if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy || b.started) continue;
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in behaviours.ToList()) {
				if (!b.destroyed && b.enabled && b.started && b.gameObject.activeInHierarchy) Call(b, "Update");
			}
			foreach (Coroutine c in coroutines.ToList()) {
				if (c.done || c.wakeAt > time || c.frame == frameCount) continue;
				Coroutine inner = c.routine.Current as Coroutine;
				if (inner != null && !inner.done) continue;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (KeyValuePair<float, Action> due in invokes.Where(i => i.Key <= time).ToList()) {
				invokes.Remove(due);
				due.Value();
			}
		}

		// Runs frames of the given length until the given seconds of game time have passed.
		public static void Run(float seconds, float frame = 0.05f) {
			for (float t = 0; t < seconds; t += frame) Frame(frame);
		}
	}

	public class YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool done;
		internal float wakeAt;
		internal int frame;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public sealed class Time {
		internal static float delta;

		public static float deltaTime { get { return delta; } }
	}

	public sealed class Application {
		public static string loadedLevelName { get { return "Scene_Menu"; } }
	}
}
