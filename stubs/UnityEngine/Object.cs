// Stand-in for the engine's objects: Object, GameObject, the components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideAndDontSave = 61 }

	public class Object
	{
		internal bool m_blnDestroyed;
		public virtual string name { get; set; }
		public HideFlags hideFlags { get; set; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_blnDestroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) && IsNull(b) || ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object objOther ? this == objOther : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>
		/// Only GameObjects can be copied here, since a component passed in fails the cast with an
		/// InvalidCastException; Unity instead copies the component's whole object and returns the
		/// copied component.
		/// </summary>
		public static Object Instantiate(Object original) { return CEngine.Copy((GameObject)original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return CEngine.Copy((GameObject)original, position, rotation); }

		public static T[] FindObjectsOfType<T>() { return CEngine.m_lstObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.m_lstComponents.OfType<T>()).ToArray(); }

		// At the end of the frame; a null is ignored.
		public static void Destroy(Object obj)
		{
			if (obj)
			{
				CEngine.m_lstDestroys.Add(obj);
			}
		}

		public static void DestroyImmediate(Object obj) { CEngine.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject objTarget = target as GameObject ?? (target as Component)?.gameObject;
			objTarget.transform.root.gameObject.m_blnKept = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> m_lstComponents = new List<Component>();
		internal bool m_blnActive = true;
		internal bool m_blnKept;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		// A RectTransform among the types makes a UI object.
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			// Of the listed types, only RectTransform is checked, and only to choose the
			// transform; Unity adds every listed component, but this stub adds none of the others.
			transform = components.Contains(typeof(RectTransform)) ? AddComponent<RectTransform>() : AddComponent<Transform>();
			CEngine.m_lstObjects.Add(this);
		}

		public bool activeSelf { get { return m_blnActive; } }
		public bool activeInHierarchy { get { return m_blnActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public GameObject gameObject { get { return this; } }

		public void SetActive(bool value)
		{
			if (m_blnActive == value)
			{
				return;
			}
			Behaviour[] aobjWereActive = GetComponentsInChildren<Behaviour>();
			m_blnActive = value;
			CEngine.ActiveChanged(value ? GetComponentsInChildren<Behaviour>() : aobjWereActive, value);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T objComponent = new T();
			objComponent.m_objGameObject = this;
			m_lstComponents.Add(objComponent);
			CEngine.Made(objComponent);
			return objComponent;
		}

		public T GetComponent<T>() { return m_lstComponents.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return m_lstComponents.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return transform.SelfAndChildren().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.m_lstComponents.OfType<T>()).ToArray(); }

		// Active objects only.
		public static GameObject Find(string name) { return CEngine.m_lstObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && !o.m_blnDestroyed); }
		/// <summary>
		/// An undefined tag matches nothing here and gives an empty array, whereas Unity throws for
		/// a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return CEngine.m_lstObjects.Where(o => o.tag == tag && o.activeInHierarchy && !o.m_blnDestroyed).ToArray(); }
	}

	public class Component : Object
	{
		internal GameObject m_objGameObject;
		public GameObject gameObject { get { return m_objGameObject; } }
		public override string name { get { return m_objGameObject.name; } set { m_objGameObject.name = value; } }
		public Transform transform { get { return m_objGameObject.transform; } }
		public string tag { get { return m_objGameObject.tag; } set { m_objGameObject.tag = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public T GetComponent<T>() { return m_objGameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_objGameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_objGameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_objGameObject.GetComponentsInChildren<T>(); }

		// The copy that Instantiate makes: the original's field values, not yet awake.
		internal virtual Component Copy()
		{
			Component objCopy = (Component)MemberwiseClone();
			if (objCopy is Behaviour objBehaviour)
			{
				objBehaviour.m_blnAwoken = objBehaviour.m_blnStarted = false;
			}
			return objCopy;
		}
	}

	public class Behaviour : Component
	{
		internal bool m_blnEnabled = true;
		internal bool m_blnAwoken, m_blnStarted;

		public bool enabled
		{
			get { return m_blnEnabled; }
			set
			{
				if (m_blnEnabled == value)
				{
					return;
				}
				m_blnEnabled = value;
				if (m_blnAwoken && gameObject.activeInHierarchy)
				{
					CEngine.Send(this, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return CEngine.StartCoroutine(this, routine); }
	}

	public class Coroutine
	{
		internal MonoBehaviour m_objOwner;
		internal IEnumerator m_objRoutine;
		internal float m_sngResumeTime;
		internal int m_intFrame;
	}

	public class WaitForSeconds
	{
		internal float m_sngSeconds;
		public WaitForSeconds(float seconds) { m_sngSeconds = seconds; }
	}

	// Position and rotation kept in the parent's space; no scale.
	public class Transform : Component
	{
		Transform m_objParent;
		internal List<Transform> m_lstChildren = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return m_objParent; }
			set
			{
				Vector3 objPosition = position;
				Quaternion objRotation = rotation;
				m_objParent?.m_lstChildren.Remove(this);
				m_objParent = value;
				m_objParent?.m_lstChildren.Add(this);
				position = objPosition;
				rotation = objRotation;
			}
		}

		public Transform root { get { return m_objParent == null ? this : m_objParent.root; } }

		public Vector3 position
		{
			get { return m_objParent == null ? localPosition : m_objParent.position + m_objParent.rotation * localPosition; }
			set { localPosition = m_objParent == null ? value : Quaternion.Inverse(m_objParent.rotation) * (value - m_objParent.position); }
		}

		public Quaternion rotation
		{
			get { return m_objParent == null ? localRotation : m_objParent.rotation * localRotation; }
			set { localRotation = m_objParent == null ? value : Quaternion.Inverse(m_objParent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			if (worldPosition != position)
			{
				rotation = Quaternion.LookRotation(worldPosition - position);
			}
		}

		// In the object's own space, as the engine's defaults.
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

		internal IEnumerable<Transform> SelfAndChildren() { return new[] { this }.Concat(m_lstChildren.ToList().SelectMany(t => t.SelfAndChildren())); }
	}

	/// <summary>
	/// It has no anchors or size and places its object like a plain Transform, unlike Unity's
	/// RectTransform.
	/// </summary>
	public class RectTransform : Transform { }
}
