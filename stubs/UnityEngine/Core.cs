// A plain stand-in for the Unity engine (not Unity itself): objects, components, behaviours and transforms.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) { return IsNull(a) && IsNull(b); }
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Destruction happens immediately here, and a GameObject leaves its parent and the object
		/// list at once. Unity delays destruction to the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (IsNull(obj)) { return; }
			if (obj is GameObject go) { go.DestroyTree(); return; }
			obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (target is GameObject go) { go.kept = true; }
			if (target is Component c) { c.gameObject.kept = true; }
		}

		/// <summary>
		/// Only a GameObject is copied here; any other object is returned as it is. Unity copies
		/// it.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			return original is GameObject go ? go.Clone(null) as T : original;
		}

		internal Object CloneFields() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		readonly RectTransform rectTransform;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		/// <summary>
		/// Every object gets a RectTransform in this stub. Unity gives a plain GameObject a
		/// Transform.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			rectTransform = new RectTransform();
			rectTransform.gameObject = this;
			components.Add(rectTransform);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return rectTransform; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
			if (activeInHierarchy) { WakeTree(); }
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is TextMesh && GetComponent<MeshRenderer>() == null) { AddComponent<MeshRenderer>(); }
			if (activeInHierarchy && c is MonoBehaviour mb) { mb.Wake(); }
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (var c in components) {
				if (type.IsInstanceOfType(c)) { return c; }
			}
			return null;
		}

		/// <summary>
		/// Compares the name only, so a slash is matched literally. Unity reads a slash as a path.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (var go in Engine.objects.ToArray()) {
				if (go.name == name && go.activeInHierarchy) { return go; }
			}
			return null;
		}

		internal void WakeTree()
		{
			if (!activeInHierarchy) { return; }
			foreach (var c in components.ToArray()) {
				if (c is MonoBehaviour mb && !mb.destroyed) { mb.Wake(); }
			}
			for (int i = 0; i < transform.childCount; i++) { transform.GetChild(i).gameObject.WakeTree(); }
		}

		internal void DestroyTree()
		{
			for (int i = transform.childCount - 1; i >= 0; i--) { transform.GetChild(i).gameObject.DestroyTree(); }
			foreach (var c in components) { c.destroyed = true; }
			if (transform.parent != null) { transform.parent.children.Remove(transform); }
			destroyed = true;
			Engine.objects.Remove(this);
		}

		internal GameObject Clone(Transform parent)
		{
			var copy = new GameObject(name + (parent == null ? "(Clone)" : string.Empty));
			copy.layer = layer;
			copy.tag = tag;
			copy.active = active;
			copy.rectTransform.CopyFrom(rectTransform);
			if (parent != null) { copy.transform.SetParent(parent, false); }
			foreach (var c in components) {
				if (c is Transform) { continue; }
				// A shallow copy: references to objects inside the original hierarchy still point
				// at the originals. Unity redirects such references to the copies.
				var cc = (Component)c.CloneFields();
				cc.gameObject = copy;
				if (cc is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
				copy.components.Add(cc);
			}
			for (int i = 0; i < transform.childCount; i++) { transform.GetChild(i).gameObject.Clone(copy.transform); }
			if (parent == null) { copy.WakeTree(); }
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string methodName)
		{
			string key = type.FullName + "." + methodName;
			if (methodCache.TryGetValue(key, out var cached)) { return cached; }
			MethodInfo found = null;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType) {
				found = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			}
			methodCache[key] = found;
			return found;
		}

		internal void Call(string methodName)
		{
			var m = FindMethod(GetType(), methodName);
			if (m == null) { return; }
			try {
				m.Invoke(this, null);
			} catch (TargetInvocationException e) {
				Engine.ReportError(e.InnerException);
			}
		}

		/// <summary>
		/// Unity also calls OnEnable, OnDisable and OnDestroy, but this stub calls none of them.
		/// </summary>
		internal void Wake()
		{
			if (awoken) { return; }
			awoken = true;
			Call("Awake");
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.PendingInvoke { target = this, method = methodName, due = Time.time + time });
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 lossyScale
		{
			get {
				if (parentTransform == null) { return localScale; }
				var p = parentTransform.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}

		/// <summary>
		/// Combines position and scale along the parents with no rotation, since this stub has
		/// none.
		/// </summary>
		public Vector3 position
		{
			get {
				if (parentTransform == null) { return localPosition; }
				var s = parentTransform.lossyScale;
				var p = parentTransform.position;
				return new Vector3(p.x + s.x * localPosition.x, p.y + s.y * localPosition.y, p.z + s.z * localPosition.z);
			}
			set {
				if (parentTransform == null) { localPosition = value; return; }
				var s = parentTransform.lossyScale;
				var p = parentTransform.position;
				localPosition = new Vector3(Div(value.x - p.x, s.x), Div(value.y - p.y, s.y), Div(value.z - p.z, s.z));
			}
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public void SetParent(Transform newParent) { SetParent(newParent, true); }
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			var worldPosition = position;
			var worldScale = lossyScale;
			if (parentTransform != null) { parentTransform.children.Remove(this); }
			parentTransform = newParent;
			if (newParent != null) { newParent.children.Add(this); }
			if (worldPositionStays) {
				position = worldPosition;
				var s = newParent == null ? Vector3.one : newParent.lossyScale;
				localScale = new Vector3(Div(worldScale.x, s.x), Div(worldScale.y, s.y), Div(worldScale.z, s.z));
			}
			gameObject.WakeTree();
		}

		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/')) {
				Transform next = null;
				foreach (var child in t.children) {
					if (child.name == part) { next = child; break; }
				}
				if (next == null) { return null; }
				t = next;
			}
			return t;
		}

		internal virtual void CopyFrom(Transform other)
		{
			localPosition = other.localPosition;
			localScale = other.localScale;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100, 100);

		/// <summary>
		/// Always centered, as if the pivot were (0.5, 0.5). Unity offsets the rect by the pivot.
		/// </summary>
		public Rect rect
		{
			get {
				var p = parent as RectTransform;
				float pw = p == null ? 0 : p.rect.width;
				float ph = p == null ? 0 : p.rect.height;
				float w = pw * (anchorMax.x - anchorMin.x) + sizeDelta.x;
				float h = ph * (anchorMax.y - anchorMin.y) + sizeDelta.y;
				return new Rect(-w * 0.5f, -h * 0.5f, w, h);
			}
		}

		internal override void CopyFrom(Transform other)
		{
			base.CopyFrom(other);
			if (other is RectTransform r) { anchorMin = r.anchorMin; anchorMax = r.anchorMax; sizeDelta = r.sizeDelta; }
		}
	}
}
