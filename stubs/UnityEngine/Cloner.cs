// Stand-in for Object.Instantiate: copies the whole hierarchy with every component; the public fields
// of the game's scripts and all fields of the engine's components are copied, and references into the
// original hierarchy point into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> fields_of = new Dictionary<Type, FieldInfo[]>();

		internal static Object clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("Instantiate was given no object to copy");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				Object o = original.shallow_copy();
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<Object, Object>();
			Engine.begin_batch();
			try
			{
				GameObject copy = copy_tree(src, map);
				copy.name = src.name + "(Clone)";
				foreach (var pair in map.ToArray())
					if (pair.Key is Component c) copy_fields(c, (Component)pair.Value, map);
				if (parent != null) copy.transform.SetParent(parent, false);
				if (place) { copy.transform.position = position; copy.transform.rotation = rotation; }
				return map[original];
			}
			finally { Engine.end_batch(); }
		}

		static GameObject copy_tree(GameObject src, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name, src.transform is RectTransform) { layer = src.layer, tag = src.tag, active_self = src.active_self };
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var k = (Component)Activator.CreateInstance(c.GetType(), true);
				k.game_object = g;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (Transform t in src.transform.children)
			{
				GameObject child = copy_tree(t.gameObject, map);
				child.transform.parent_tr = g.transform;
				g.transform.children.Add(child.transform);
			}
			foreach (Component c in g.components) if (!(c is Transform)) Engine.component_added(c);
			return g;
		}

		static FieldInfo[] fields(Type t)
		{
			if (fields_of.TryGetValue(t, out FieldInfo[] f)) return f;
			var list = new List<FieldInfo>();
			bool engine = t.Assembly == typeof(Object).Assembly;
			for (Type x = t; x != typeof(MonoBehaviour) && x != typeof(Behaviour) && x != typeof(Component) && x != null; x = x.BaseType)
				foreach (FieldInfo i in x.GetFields(all))
				{
					if (typeof(Delegate).IsAssignableFrom(i.FieldType) || i.IsDefined(typeof(NonSerializedAttribute))) continue;
					if (x == typeof(Transform) && (i.Name == "parent_tr" || i.Name == "children")) continue;
					bool engine_field = x.Assembly == typeof(Object).Assembly;
					// Of the game's scripts only public fields are taken, so a private field
					// marked [SerializeField] keeps the fresh instance's initial value here, while
					// Unity's Instantiate copies it.
					if (engine_field || i.IsPublic) list.Add(i);
				}
			return fields_of[t] = list.ToArray();
		}

		static void copy_fields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).is_enabled = b.is_enabled;
			foreach (FieldInfo f in fields(from.GetType()))
				f.SetValue(to, remap(f.GetValue(from), map));
		}

		static object remap(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case null: return null;
				case string _: return v;
				case Object o: return map.TryGetValue(o, out Object m) ? m : o;
				case Array a:
				{
					var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) copy.SetValue(remap(a.GetValue(i), map), i);
					return copy;
				}
				case IList list when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
				{
					var copy = (IList)Activator.CreateInstance(v.GetType());
					foreach (object e in list) copy.Add(remap(e, map));
					return copy;
				}
			}
			Type t = v.GetType();
			if (t.IsDefined(typeof(SerializableAttribute)) && t.Assembly != typeof(object).Assembly && !t.IsEnum && !t.IsPrimitive)
			{
				object copy = Activator.CreateInstance(t, true);
				for (Type x = t; x != null && x != typeof(object); x = x.BaseType)
					foreach (FieldInfo f in x.GetFields(all)) f.SetValue(copy, remap(f.GetValue(v), map));
				return copy;
			}
			// Other values, a Dictionary among them, end up shared by reference between original
			// and copy; Unity does not serialize a Dictionary, so there the copy keeps the one its
			// own field initializer made.
			return v;
		}
	}
}
