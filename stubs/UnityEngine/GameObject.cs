// Stand-in for the Unity engine: GameObject (name, tag, active state, components; placeholders add what is asked of them).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool placeholder, kept, activeFlag = true;
		Transform tr;

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool placeholder)
		{
			this.name = name;
			this.placeholder = placeholder;
			tr = placeholder ? new RectTransform() : new Transform();
			tr.owner = this;
			components.Add(tr);
			Engine.Register(this);
		}

		public Transform transform { get { return tr; } internal set { components[components.IndexOf(tr)] = value; tr = value; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string can be set here, while Unity throws when a tag that is not defined is
		/// assigned.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy { get { return activeFlag && !destroyed && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			activeFlag = value;
			Engine.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			// A placeholder gets the missing component created and returned, where Unity returns
			// null.
			return placeholder ? Engine.AddMissing(this, type) : null;
		}
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			list.AddRange(go.components.OfType<T>());
			foreach (Transform child in go.tr.children.ToArray()) Collect(child.gameObject, includeInactive, list);
		}

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && Engine.Message(c, methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) { return Engine.FindActive(name); }
		/// <summary>
		/// An unknown tag gives an empty array, while Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}
}
