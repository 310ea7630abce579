// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// MonoBehaviour, Transform, coroutines): only what the game's scripts call. Host.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name = "";
		internal bool destroyed;

		/// <summary>False when null or destroyed, as the engine's objects test.</summary>
		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy (Object o) {
			Host.doomed.Add(o);
		}

		public static void DontDestroyOnLoad (Object o) {
			GameObject g = o as GameObject ?? ((Component)o).gameObject;
			g.transform.root.gameObject.keep = true;
		}

		public static Object[] FindObjectsOfType (Type type) {
			var found = new List<Object>();
			foreach (GameObject g in Host.objects.ToArray()) {
				if (g.activeInHierarchy) {
					found.AddRange(g.components.FindAll(c => type.IsInstanceOfType(c)));
				}
			}
			Array typed = Array.CreateInstance(type, found.Count);
			Array.Copy(found.ToArray(), typed, found.Count);
			return (Object[])typed;
		}

		/// <summary>
		/// Copies the whole object tree with its components and their field values; links that point
		/// inside the original point at the copy.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, map);
			foreach (Object o in map.Values) {
				if (o is Component) {
					Relink(o, map);
				}
			}
			copy.transform.parentT = null;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Activated(copy);
			return map[original];
		}

		static GameObject Copy (GameObject source, Dictionary<Object, Object> map) {
			// The copy keeps the original's name, where the engine adds "(Clone)". Host.Find and
			// FindGameObjectWithTag can therefore still return the original first.
			var copy = (GameObject)source.MemberwiseClone();
			copy.keep = false;
			copy.components = new List<Component>();
			map[source] = copy;
			foreach (Component c in source.components) {
				// MemberwiseClone copies every field, private and unserialized ones too, where the
				// engine copies only serialized data. A List field is shared by the original and
				// the copy rather than duplicated.
				var cc = (Component)c.MemberwiseClone();
				cc.go = copy;
				cc.Copied();
				copy.components.Add(cc);
				map[c] = cc;
			}
			Host.objects.Add(copy);
			foreach (Transform child in source.transform.children) {
				Transform childCopy = Copy(child.gameObject, map).transform;
				childCopy.parentT = copy.transform;
				copy.transform.children.Add(childCopy);
			}
			return copy;
		}

		static void Relink (Object o, Dictionary<Object, Object> map) {
			for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(o);
					if (v is Object linked && map.TryGetValue(linked, out Object copy)) {
						f.SetValue(o, copy);
					} else if (v is Object[] array) {
						var arrayCopy = (Object[])array.Clone();
						for (int i = 0; i < arrayCopy.Length; i++) {
							if (arrayCopy[i] != null && map.TryGetValue(arrayCopy[i], out Object item)) {
								arrayCopy[i] = item;
							}
						}
						f.SetValue(o, arrayCopy);
					}
				}
			}
		}

		public override string ToString () {
			return name;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true, keep;

		public GameObject (string name) {
			this.name = name;
			components.Add(new Transform { go = this });
			Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			if (activeSelf == value) {
				return;
			}
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy) {
				Host.Activated(this);
			} else if (was && !activeInHierarchy) {
				Host.Deactivated(this);
			}
		}

		public T GetComponent<T> () where T : class {
			foreach (Component c in components) {
				if (c is T found && !c.destroyed) {
					return found;
				}
			}
			return null;
		}

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { go = this, name = name };
			components.Add(c);
			Host.Added(c);
			return c;
		}

		/// <summary>Calls the named method, public or not, on every script of this object.</summary>
		public void SendMessage (string methodName, object value = null) {
			// Nothing is logged when no component has the method, where the engine's default
			// RequireReceiver option logs an error.
			foreach (Component c in components.ToArray()) {
				Host.Call(c, methodName, value);
			}
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike the engine, which throws a
		/// UnityException.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) {
			return Host.objects.Find(g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T GetComponent<T> () where T : class {
			return go.GetComponent<T>();
		}

		/// <summary>This object first, then its active children, depth first.</summary>
		public T GetComponentInChildren<T> () where T : class {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T> () where T : class {
			var found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T> (Transform t, List<T> found) where T : class {
			if (!t.gameObject.activeInHierarchy) {
				return;
			}
			foreach (Component c in t.gameObject.components) {
				if (c is T item && !c.destroyed) {
					found.Add(item);
				}
			}
			foreach (Transform child in t.children) {
				Collect(child, found);
			}
		}

		/// <summary>Resets what the engine keeps per component after Instantiate has copied it.</summary>
		internal virtual void Copied () {
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		internal override void Copied () {
			awoken = started = false;
		}

		public Coroutine StartCoroutine (IEnumerator routine) {
			return Host.StartRoutine(this, routine, null);
		}

		public Coroutine StartCoroutine (string methodName, object value = null) {
			// A method name that isn't found throws a NullReferenceException here. The engine logs
			// that the coroutine couldn't be started.
			MethodInfo m = Host.FindMethod(GetType(), methodName);
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return Host.StartRoutine(this, routine, methodName);
		}

		/// <summary>Stops only the coroutines started with StartCoroutine(methodName).</summary>
		public void StopCoroutine (string methodName) {
			Host.routines.ForEach(r => r.done |= r.owner == this && r.name == methodName);
		}
	}

	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool done;
		internal int frame;
		internal float resumeAt = -1f;
	}

	/// <summary>
	/// Position, turn and scale relative to the parent. Turns are kept as Euler angles, and only the
	/// z turn (the game is flat) carries into the children's world positions.
	/// </summary>
	public sealed class Transform : Component {
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = Vector3.one;

		internal override void Copied () {
			children = new List<Transform>();
		}

		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children[index];
		}

		/// <summary>Setting it keeps the world position, turn and scale, as the engine does.</summary>
		public Transform parent {
			get { return parentT; }
			set {
				Vector3 p = position, e = eulerAngles, s = lossyScale;
				if (parentT != null) {
					parentT.children.Remove(this);
				}
				parentT = value;
				if (value != null) {
					value.children.Add(this);
				}
				position = p;
				eulerAngles = e;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Divide(s.x, ps.x), Divide(s.y, ps.y), Divide(s.z, ps.z));
			}
		}

		public Vector3 position {
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Vector3 eulerAngles {
			get { return Normalize(parentT == null ? localEulerAngles : localEulerAngles + parentT.eulerAngles); }
			set { localEulerAngles = Normalize(parentT == null ? value : value - parentT.eulerAngles); }
		}

		public Quaternion rotation {
			get { return Quaternion.Euler(eulerAngles); }
			set { eulerAngles = value.euler; }
		}

		public Vector3 lossyScale {
			get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
		}

		public Vector3 TransformPoint (Vector3 p) {
			Vector3 inParent = localPosition + TurnZ(Vector3.Scale(localScale, p), localEulerAngles.z);
			return parentT == null ? inParent : parentT.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint (Vector3 p) {
			Vector3 inParent = parentT == null ? p : parentT.InverseTransformPoint(p);
			Vector3 q = TurnZ(inParent - localPosition, -localEulerAngles.z);
			return new Vector3(Divide(q.x, localScale.x), Divide(q.y, localScale.y), Divide(q.z, localScale.z));
		}

		public Vector3 TransformDirection (Vector3 direction) {
			// Only the world z turn is applied, so x and y turns, such as those set by LookAt,
			// leave a direction unchanged, unlike the engine's full rotation.
			return TurnZ(direction, eulerAngles.z);
		}

		public void Rotate (Vector3 eulers) {
			localEulerAngles = Normalize(localEulerAngles + eulers);
		}

		/// <summary>Turns the forward (+z) axis toward the point.</summary>
		public void LookAt (Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			float flat = Mathf.Sqrt(d.x * d.x + d.z * d.z);
			eulerAngles = new Vector3(-Mathf.Atan2(d.y, flat) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0f);
		}

		static Vector3 TurnZ (Vector3 v, float degrees) {
			float r = degrees * Mathf.Deg2Rad, c = Mathf.Cos(r), s = Mathf.Sin(r);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}

		static Vector3 Normalize (Vector3 e) {
			return new Vector3(Mathf.Repeat(e.x, 360f), Mathf.Repeat(e.y, 360f), Mathf.Repeat(e.z, 360f));
		}

		static float Divide (float a, float b) {
			return b == 0f ? 0f : a / b;
		}
	}
}
