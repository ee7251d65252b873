// Stand-in for UnityEngine.Transform and RectTransform: parent/children, local and world position,
// rotation and scale, Find on children (inactive ones too) and child enumeration.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parent_tr;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal void copy_from(Transform t)
		{
			localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale;
		}

		public Transform parent { get => parent_tr; set => SetParent(value, true); }
		public Transform root { get { Transform t = this; while (t.parent_tr is not null) t = t.parent_tr; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public void SetParent(Transform p, bool world_position_stays)
		{
			if (p is not null && p.destroyed) p = null;
			Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
			bool was = game_object.activeInHierarchy;
			parent_tr?.children.Remove(this);
			parent_tr = p;
			p?.children.Add(this);
			if (world_position_stays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p is null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(div(scale.x, ps.x), div(scale.y, ps.y), div(scale.z, ps.z));
			}
			Engine.reparented(game_object, was);
		}
		static float div(float a, float b) => b == 0 ? 0 : a / b;

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.children) if (c.name == part) { found = c; break; }
				if (found is null) return null;
				t = found;
			}
			return t;
		}

		public Vector3 position
		{
			get => parent_tr is null ? localPosition : parent_tr.TransformPoint(localPosition);
			set => localPosition = parent_tr is null ? value : parent_tr.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parent_tr is null ? localRotation : parent_tr.rotation * localRotation;
			set => localRotation = parent_tr is null ? value : Quaternion.Inverse(parent_tr.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => parent_tr is null ? localScale : Vector3.Scale(parent_tr.lossyScale, localScale);
		/// <summary>
		/// Only the x and y of the value count, and they become a turn about z; Unity's right and
		/// up setters turn the transform so that the axis points along the full vector.
		/// </summary>
		public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.Euler(0, 0, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg); }
		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.Euler(0, 0, Mathf.Atan2(-value.x, value.y) * Mathf.Rad2Deg); }
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(div(v.x, s.x), div(v.y, s.y), div(v.z, s.z));
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
	}

	/// <summary>A UI rectangle: anchored position and size inside its parent.</summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
		public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
	}
}
