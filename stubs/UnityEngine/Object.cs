// Stand-in for the Unity engine (UnityEngine): objects, components and the scene graph.
// Only what the game's scripts call, written for this project; see Engine.cs for the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// Destroys at once and calls no OnDestroy in this stub, unlike Unity, which destroys at
		/// the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is GameObject) Engine.DestroyObject((GameObject)obj);
			else if (obj is Component) ((Component)obj).gameObject.RemoveComponent((Component)obj);
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, which keeps the target alive when a new scene
		/// loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
		}

		// Clones a GameObject with its children and components into the scene.
		public static Object Instantiate(Object original) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Engine.Clone(source);
			return original is GameObject ? (Object)copy : copy.components[source.components.IndexOf((Component)original)];
		}

		public override string ToString() {
			return name;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool inScene;
		readonly Transform ownTransform;

		public string tag = "Untagged";

		public GameObject(string name) : this(name, true) {
		}

		internal GameObject(string name, bool inScene) {
			this.name = name;
			this.inScene = inScene;
			ownTransform = new Transform();
			ownTransform.go = this;
			components.Add(ownTransform);
			if (inScene) Engine.roots.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return inScene && !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return ownTransform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		internal IEnumerable<T> GetComponents<T>() {
			return components.OfType<T>();
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			Attach(component);
			return component;
		}

		internal void Attach(Component component) {
			component.go = this;
			components.Add(component);
			if (activeInHierarchy) Engine.Activate(component);
		}

		internal void RemoveComponent(Component component) {
			if (activeInHierarchy) Engine.Deactivate(component);
			components.Remove(component);
			component.destroyed = true;
		}

		public void SetActive(bool value) {
			if (active == value) return;
			bool wasActive = activeInHierarchy;
			active = value;
			if (wasActive != activeInHierarchy) Engine.ActivationChanged(this, !wasActive);
		}

		// Active objects only; a name may be a path "parent/child".
		public static GameObject Find(string name) {
			string[] path = name.Split('/');
			foreach (GameObject go in Engine.AllObjects().Where(g => g.name == path[0] && g.activeInHierarchy)) {
				Transform t = go.transform;
				for (int k = 1; t != null && k < path.Length; k++) t = t.FindChild(path[k]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		internal GameObject go;

		public override string name { get { return go.name; } set { go.name = value; } }
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }

		public T GetComponent<T>() {
			return go.GetComponent<T>();
		}

		// As Unity copies what it serializes: a new component with the public fields of this one.
		internal Component CloneFor(GameObject owner) {
			// Unlike Unity, private SerializeField fields are not copied, and public lists and
			// arrays are shared with the source instead of copied.
			Component copy = (Component)Activator.CreateInstance(GetType());
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) f.SetValue(copy, f.GetValue(this));
			copy.go = owner;
			return copy;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; }

		public Transform parent {
			get { return parentTransform; }
			// localPosition stays as it was, unlike Unity, which keeps the world position by
			// default.
			set {
				bool wasActive = go.activeInHierarchy;
				if (parentTransform != null) parentTransform.children.Remove(this);
				else Engine.roots.Remove(go);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				else if (go.inScene) Engine.roots.Add(go);
				if (wasActive != go.activeInHierarchy) Engine.ActivationChanged(go, !wasActive);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) {
			return children[index];
		}

		/// <summary>
		/// Takes only a direct child's name, unlike Unity, which also takes a path "a/b".
		/// </summary>
		public Transform FindChild(string name) {
			return children.FirstOrDefault(c => c.name == name);
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public Coroutine StartCoroutine(System.Collections.IEnumerator routine) {
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo method = Engine.FindMethod(GetType(), methodName);
			object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
			return Engine.StartCoroutine(this, (System.Collections.IEnumerator)method.Invoke(this, args), methodName);
		}

		public void StopCoroutine(string methodName) {
			Engine.StopCoroutines(this, methodName);
		}

		public void Invoke(string methodName, float time) {
			Engine.Invoke(this, methodName, time);
		}
	}
}
