// Stand-in for Unity's rendering data: renderers keep colour, sprite, sorting and material; nothing is
// drawn. Camera.main is the camera tagged MainCamera; its view gives screen/viewport <-> world and
// Renderer.isVisible. Also Sprite, Texture2D, Material, SortingGroup, ParticleSystem.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { public int width = 1, height = 1; }
	public class Texture2D : Texture { public Texture2D() { } public Texture2D(int w, int h) { width = w; height = h; } }

	public class Sprite : Object
	{
		public Rect rect = new Rect(0, 0, 100, 100);
		public float pixelsPerUnit = 100f;
		public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
	}

	/// <summary>
	/// Find in this stub always returns a new shader named as asked, unlike Unity, which returns
	/// null for a shader it cannot find.
	/// </summary>
	public class Shader : Object { public static Shader Find(string n) => new Shader { name = n }; }

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		public int renderQueue = 3000;
		public Material() { name = "Sprites-Default"; }
		public Material(Material m) { name = m.name; color = m.color; shader = m.shader; renderQueue = m.renderQueue; }
		public Material(Shader s) { shader = s; name = s?.name ?? ""; }
		/// <summary>
		/// SetFloat has an empty body here, so the value is dropped; Unity sets the named float
		/// property of the material's shader.
		/// </summary>
		public void SetFloat(string p, float v) { }
	}

	public enum SpriteMaskInteraction { None, VisibleInsideMask, VisibleOutsideMask }

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Material material = new Material();
		internal virtual Vector2 local_size => Vector2.one;
		public virtual Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(local_size.x * s.x), Math.Abs(local_size.y * s.y), 0));
			}
		}
		/// <summary>Whether the renderer is enabled, active and inside the main camera's view.</summary>
		public bool isVisible
		{
			get
			{
				Camera c = Camera.main;
				return enabled && gameObject.activeInHierarchy && c != null && c.view.Intersects(bounds);
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public SpriteMaskInteraction maskInteraction;
		Vector2 drawn_size;
		bool sized;
		/// <summary>The drawn size: the sprite's own unless set (sliced or tiled sprites).</summary>
		public Vector2 size
		{
			get => sized ? drawn_size : sprite != null ? (Vector2)sprite.bounds.size : Vector2.one;
			set { drawn_size = value; sized = true; }
		}
		internal override Vector2 local_size => size;
	}

	/// <summary>The renderer each particle system has beside it (sorting of the particles).</summary>
	public class ParticleSystemRenderer : Renderer { }

	public class SpriteMask : Renderer { public Sprite sprite; }

	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[2];
		public void SetPosition(int i, Vector3 p) => points[i] = p;
		public Vector3 GetPosition(int i) => points[i];
	}

	public class TrailRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float aspect => (float)Screen.width / Screen.height;

		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.all_objects())
					if (g.tag == "MainCamera" && g.activeInHierarchy)
					{
						Camera c = g.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}

		/// <summary>
		/// The view is a box of the orthographic size and aspect, centred on the camera, with the
		/// camera's rotation ignored; Unity's conversions also apply the camera's rotation and
		/// projection.
		/// </summary>
		internal Bounds view => new Bounds(transform.position, new Vector3(orthographicSize * 2 * aspect, orthographicSize * 2, float.MaxValue));

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (v.x - 0.5f) * orthographicSize * 2 * aspect, p.y + (v.y - 0.5f) * orthographicSize * 2, p.z + v.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 p = transform.position;
			return new Vector3((w.x - p.x) / (orthographicSize * 2 * aspect) + 0.5f, (w.y - p.y) / (orthographicSize * 2) + 0.5f, w.z - p.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
		public Vector3 WorldToScreenPoint(Vector3 w) { Vector3 v = WorldToViewportPoint(w); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
	}

	public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

	/// <summary>Particles are not simulated: the system keeps whether it plays, and what it emitted.</summary>
	public class ParticleSystem : Component
	{
		internal bool playing;
		public bool isPlaying => playing;
		public void Play() => Play(true);
		public void Play(bool with_children) { playing = true; if (with_children) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Play(false); }
		public void Stop() => Stop(true);
		/// <summary>
		/// The stop behaviour argument is ignored here, so clearing never happens; Unity removes
		/// live particles on StopEmittingAndClear.
		/// </summary>
		public void Stop(bool with_children, ParticleSystemStopBehavior how = ParticleSystemStopBehavior.StopEmitting) { playing = false; if (with_children) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Stop(false); }
	}
}

namespace UnityEngine.Rendering
{
	public class SortingGroup : Behaviour
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}
}
