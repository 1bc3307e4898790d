// Stand-in for the Unity engine's object model (not Unity itself): objects, components and the
// hierarchy, with only the members the app's scripts call, behaving as Unity does for them.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool m_destroyed;

		public string name { get; set; }

		// As in Unity, a destroyed object counts as null.
		public static implicit operator bool(Object obj) {
			return !ReferenceEquals(obj, null) && !obj.m_destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			bool aLive = a, bLive = b;
			return (!aLive && !bLive) || (aLive && ReferenceEquals(a, b));
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return base.Equals(other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Clones the whole hierarchy of the object, pointing every field that points inside it at
		/// the clone's counterpart, and returns the counterpart of what was passed.
		/// </summary>
		public static Object Instantiate(Object original) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = source.Clone(null, map);
			foreach (Object clone in map.Values) {
				for (System.Type type = clone.GetType(); type != typeof(Object); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object value = field.GetValue(clone) as Object;
						if (!ReferenceEquals(value, null) && map.ContainsKey(value)) {
							field.SetValue(clone, map[value]);
						}
					}
				}
			}
			copy.SetActive(source.activeSelf);
			return map[original];
		}

		internal Component CloneFor(GameObject owner) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			MonoBehaviour behaviour = copy as MonoBehaviour;
			if (behaviour != null) {
				behaviour.m_awoken = behaviour.m_started = false;
				behaviour.m_coroutines = new List<Coroutine>();
			}
			return copy;
		}

		/// <summary>
		/// Destroys the object at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			Engine.s_doomed.Add((GameObject)obj);
		}

		// There is one scene, so nothing needs to be kept when another loads.
		public static void DontDestroyOnLoad(Object target) {
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool m_awoken;
		internal bool m_started;
		internal List<Coroutine> m_coroutines = new List<Coroutine>();

		/// <summary>
		/// Runs the routine up to its first yield now, and the rest as the frames pass.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			Coroutine coroutine = new Coroutine(routine);
			m_coroutines.Add(coroutine);
			if (!coroutine.Step()) {
				m_coroutines.Remove(coroutine);
			}
		}

		public void StopCoroutine(string methodName) {
			m_coroutines.RemoveAll(c => c.m_routine.GetType().Name.StartsWith("<" + methodName + ">"));
		}
	}

	internal class Coroutine {
		internal readonly IEnumerator m_routine;
		internal long m_resumeFrame;
		internal long m_resumeTicks;

		internal Coroutine(IEnumerator routine) {
			m_routine = routine;
		}

		internal bool Ready {
			get { return Engine.s_frame >= m_resumeFrame && Engine.s_ticks >= m_resumeTicks; }
		}

		// Returns false once the routine has ended.
		internal bool Step() {
			if (!m_routine.MoveNext()) {
				return false;
			}
			WaitForSeconds wait = m_routine.Current as WaitForSeconds;
			m_resumeFrame = Engine.s_frame + 1;
			m_resumeTicks = Engine.s_ticks + (wait == null ? 0 : Engine.Ticks(wait.m_seconds));
			return true;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_active = true;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			m_components.Add(transform);
			Engine.s_roots.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf {
			get { return m_active; }
		}

		public bool activeInHierarchy {
			get { return m_active && !m_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			m_active = value;
			Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			m_components.Add(component);
			Engine.Wake(this);
			return component;
		}

		public T GetComponent<T>() {
			foreach (Component component in m_components) {
				if (component is T found) {
					return found;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>() {
			return m_components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();
		}

		public T GetComponentInChildren<T>() {
			T found = GetComponent<T>();
			foreach (Transform child in transform) {
				if (found == null && child.gameObject.activeInHierarchy) {
					found = child.gameObject.GetComponentInChildren<T>();
				}
			}
			return found;
		}

		internal GameObject Clone(Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(name);
			copy.m_active = parent != null && m_active;
			copy.transform.parent = parent;
			copy.transform.localScale = transform.localScale;
			copy.transform.localPosition = transform.localPosition;
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (Component component in m_components) {
				if (component != transform) {
					Component clone = component.CloneFor(copy);
					copy.m_components.Add(clone);
					map[component] = clone;
				}
			}
			foreach (Transform child in transform) {
				child.gameObject.Clone(copy.transform, map);
			}
			return copy;
		}
	}

	public class Transform : Component, IEnumerable {
		private Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();

		public Vector3 localScale = Vector3.one;
		public Vector3 localPosition;

		/// <summary>
		/// Setting it moves the object to the end of its new parent's children.
		/// </summary>
		public Transform parent {
			get { return m_parent; }
			set {
				if (m_parent != null) {
					m_parent.m_children.Remove(this);
				} else {
					Engine.s_roots.Remove(gameObject);
				}
				m_parent = value;
				if (value != null) {
					value.m_children.Add(this);
				} else if (!m_destroyed) {
					Engine.s_roots.Add(gameObject);
				}
				Engine.Wake(gameObject);
			}
		}

		// The children in order; a copy, so the hierarchy may change while it is walked.
		public IEnumerator GetEnumerator() {
			return m_children.ToArray().GetEnumerator();
		}
	}
}
