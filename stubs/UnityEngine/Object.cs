// Stand-in for UnityEngine.Object, GameObject, Component and Behaviour: the object tree with names,
// layers, tags and active state, components, Find, Destroy (after the frame) and Instantiate (deep clone).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		static int next_id;
		internal bool destroyed;
		internal int id = ++next_id;
		string object_name = "";

		public virtual string name { get => object_name; set => object_name = value; }
		internal Object shallow_copy() { var o = (Object)MemberwiseClone(); o.id = ++next_id; o.destroyed = false; return o; }

		static bool dead(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => dead(a) ? dead(b) : !dead(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !dead(o);
		public override bool Equals(object o) => o is Object u ? this == u : o is null && destroyed;
		public override int GetHashCode() => id;
		public override string ToString() => name + " (" + GetType().Name + ")";

		public static void Destroy(Object o) => Destroy(o, 0f);
		public static void Destroy(Object o, float t) { if (!dead(o)) Engine.destroy_later(o, t); }

		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.clone(original, parent, false, Vector3.zero, Quaternion.identity);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.clone(original, null, true, position, rotation);

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (GameObject g in Engine.all_objects())
			{
				if (!g.activeInHierarchy) continue;
				if (g is T t) list.Add(t);
				foreach (Component c in g.components) if (c is T tc && !(c is Behaviour b && !b.enabled)) list.Add(tc);
			}
			return list.ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active_self = true;
		/// <summary>An asset (a prefab): outside the scene, never found or updated; Instantiate copies it in.</summary>
		internal bool asset;
		Transform tr;

		/// <summary>
		/// Any number is accepted here; Unity logs an error for a layer outside 0 to 31 and does
		/// not set it.
		/// </summary>
		public int layer;
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when a tag that is not defined
		/// in the project is set.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] types) : this(name, types.Contains(typeof(RectTransform)))
		{
			foreach (Type t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}
		internal GameObject(string name, bool rect)
		{
			this.name = name;
			tr = rect ? new RectTransform() : new Transform();
			tr.game_object = this;
			components.Add(tr);
			Engine.register(this);
		}

		internal void swap_transform(Transform t) { components[components.IndexOf(tr)] = t; tr = t; t.game_object = this; }

		public Transform transform => tr;
		public GameObject gameObject => this;
		public bool activeSelf => active_self;
		public bool activeInHierarchy => active_self && !destroyed && !asset && (tr.parent is null || tr.parent.gameObject.activeInHierarchy);
		public Scene scene => SceneManager.GetActiveScene();

		public void SetActive(bool value)
		{
			if (active_self == value) return;
			bool was = activeInHierarchy;
			active_self = value;
			if (activeInHierarchy != was) Engine.hierarchy_activation(this, !was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			if (typeof(Transform).IsAssignableFrom(t))
			{
				if (t == typeof(RectTransform) && !(tr is RectTransform)) { var rt = new RectTransform(); rt.copy_from(tr); swap_transform(rt); }
				return tr;
			}
			var c = (Component)Activator.CreateInstance(t, true);
			c.game_object = this;
			components.Add(c);
			Engine.component_added(c);
			if (c is ParticleSystem && GetComponent<ParticleSystemRenderer>() == null) AddComponent(typeof(ParticleSystemRenderer)); // comes with its renderer
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>(bool include_inactive = false) => GetComponentsInChildren<T>(include_inactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool include_inactive = false)
		{
			var list = new List<T>();
			collect(this, include_inactive, list);
			return list.ToArray();
		}
		static void collect<T>(GameObject g, bool inactive, List<T> list)
		{
			if (!inactive && !g.activeInHierarchy) return;
			list.AddRange(g.components.OfType<T>());
			foreach (Transform c in g.transform.children.ToArray()) collect(c.gameObject, inactive, list);
		}
		public T GetComponentInParent<T>()
		{
			// Inactive objects are searched too; Unity's GetComponentInParent without arguments
			// returns only components on active objects.
			for (Transform t = tr; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null && !c.Equals(null)) return c;
			}
			return default;
		}

		public void SendMessage(string method) => Engine.send(this, method, null, false);

		/// <summary>Finds an active object by name, or by a path "a/b/c" from a root ("/a/b" too).</summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.TrimStart('/').Split('/');
			GameObject from(Func<Transform, bool> start)
			{
				foreach (GameObject g in Engine.all_objects())
				{
					if (g.name != parts[0] || !g.activeInHierarchy || !start(g.transform)) continue;
					Transform t = g.transform;
					for (int i = 1; i < parts.Length && t != null; i++) t = t.Find(parts[i]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			if (parts.Length == 1 && !path.StartsWith("/")) return from(t => true);
			// a path starts at the top level; one that does not start with "/" may also start below it
			return from(t => t.parent is null) ?? (path.StartsWith("/") ? null : from(t => !(t.parent is null)));
		}
	}

	public class Component : Object
	{
		internal GameObject game_object;
		public GameObject gameObject => game_object;
		public Transform transform => game_object?.transform;
		public override string name { get => game_object?.name; set { if (game_object != null) game_object.name = value; } }
		public string tag { get => game_object.tag; set => game_object.tag = value; }
		public T GetComponent<T>() => game_object.GetComponent<T>();
		public T[] GetComponents<T>() => game_object.GetComponents<T>();
		public T GetComponentInChildren<T>(bool include_inactive = false) => game_object.GetComponentInChildren<T>(include_inactive);
		public T[] GetComponentsInChildren<T>(bool include_inactive = false) => game_object.GetComponentsInChildren<T>(include_inactive);
		public T GetComponentInParent<T>() => game_object.GetComponentInParent<T>();
		public void SendMessage(string method) => game_object.SendMessage(method);
	}

	public class Behaviour : Component
	{
		internal bool is_enabled = true;
		public bool enabled
		{
			get => is_enabled;
			set
			{
				if (is_enabled == value) return;
				is_enabled = value;
				if (game_object != null && game_object.activeInHierarchy) Engine.enabled_changed(this);
			}
		}
		public bool isActiveAndEnabled => is_enabled && game_object != null && game_object.activeInHierarchy;
	}
}
