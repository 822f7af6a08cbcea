// Stand-in for the Unity engine (UnityEngine): renderers, materials, meshes, textures, cameras and
// ray casts. There is no renderer: what the scripts read back (colours, textures, bounds, hits,
// pixels) is kept as data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new shader with the given name; Unity returns null for a name it cannot
		/// find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public int renderQueue = 2000;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		public Material(Material source)
		{
			name = source.name; shader = source.shader; renderQueue = source.renderQueue;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public void SetColor(string p, Color c) { colors[p] = c; }
		public Color GetColor(string p) { return colors.TryGetValue(p, out Color c) ? c : Color.white; }
		public void SetTexture(string p, Texture t) { textures[p] = t; }
		public Texture GetTexture(string p) { return textures.TryGetValue(p, out Texture t) ? t : null; }
		public void SetTextureOffset(string p, Vector2 v) { offsets[p] = v; }
		Vector2 GetTextureOffset(string p) { return offsets.TryGetValue(p, out Vector2 v) ? v : new Vector2(0, 0); }
		public void SetTextureScale(string p, Vector2 v) { scales[p] = v; }
		Vector2 GetTextureScale(string p) { return scales.TryGetValue(p, out Vector2 v) ? v : new Vector2(1, 1); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] shared = { new Material((Shader)null) };
		bool instanced;

		Material sharedMaterial { get { return shared.Length > 0 ? shared[0] : null; } }
		public Material material
		{
			get
			{
				if (!instanced && shared.Length > 0 && shared[0] != null) { shared[0] = new Material(shared[0]); instanced = true; }
				return sharedMaterial;
			}
			set { shared = new[] { value }; instanced = true; }
		}
		/// <summary>
		/// The getter returns the current materials as they stand, without the per-renderer copies
		/// Unity makes when this property is read.
		/// </summary>
		public Material[] materials { get { return shared.ToArray(); } set { shared = value.ToArray(); instanced = true; } }

		/// <summary>
		/// Unity takes these bounds from what is drawn. Here text counts 0.3 units a character wide
		/// and 0.6 a line high, times the lossy scale. Without text they come from the collider, or
		/// else from a box the size of the lossy scale.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				TextMesh text = GetComponent<TextMesh>();
				Vector3 s = transform.lossyScale;
				if (text != null)
				{
					string[] lines = (text.text ?? "").Split('\n');
					float w = lines.Max(l => l.Length) * TextMesh.charWidth * s.x;
					return new Bounds(transform.position, new Vector3(w, lines.Length * TextMesh.charWidth * 2 * s.y, 0));
				}
				Collider c = GetComponent<Collider>();
				return c != null ? c.bounds : new Bounds(transform.position, s);
			}
		}

		internal override void OnCloned(Dictionary<Object, Object> map) { shared = shared.ToArray(); instanced = false; }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class LineRenderer : Renderer
	{
		internal Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		internal override void OnCloned(Dictionary<Object, Object> map) { base.OnCloned(map); positions = positions.ToArray(); }
	}

	public class Sprite : Object { }

	public class TextMesh : Component
	{
		/// <summary>Width of one character in world units at scale 1.</summary>
		internal const float charWidth = 0.3f;
		public string text = "";
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Unity's mesh getter gives a per-filter copy; here it gives the shared mesh itself.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Emits nothing; Unity spawns the particles.
		/// </summary>
		public void Emit(int count) { }
	}

	public class AudioSource : Behaviour
	{
		public int plays;
		/// <summary>
		/// Nothing is heard; each call only adds to plays, a counter that Unity's class does not
		/// have.
		/// </summary>
		public void Play() { plays++; }
	}

	public enum TextureFormat { RGB24, RGBA32 }

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width; this.height = height;
			pixels = new Color[width * height];
		}

		public Color GetPixel(int x, int y)
		{
			x = Math.Clamp(x, 0, width - 1); y = Math.Clamp(y, 0, height - 1);
			return pixels[y * width + x];
		}
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public Color[] GetPixels() { return pixels.ToArray(); }
		public void SetPixels(Color[] colors) { pixels = colors.ToArray(); }
		/// <summary>
		/// The Apply overloads do nothing, since there is no graphics copy to upload as there is in
		/// Unity.
		/// </summary>
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
		public bool Resize(int width, int height)
		{
			this.width = width; this.height = height;
			pixels = new Color[width * height];
			return true;
		}

		/// <summary>The clear colour of the screen: nothing is drawn here.</summary>
		public static readonly Color screenClearColor = new Color(0.192f, 0.302f, 0.475f, 1);
		/// <summary>
		/// Unity copies pixels from the screen; this stub writes the fixed clear colour into every
		/// target pixel that falls inside the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, screenClearColor);
		}

		public byte[] EncodeToPNG()
		{
			byte[] data = new byte[width * height * 4];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color32 c = pixels[(height - 1 - y) * width + x];
					int i = (y * width + x) * 4;
					data[i] = c.r; data[i + 1] = c.g; data[i + 2] = c.b; data[i + 3] = c.a;
				}
			using (MemoryStream ms = new MemoryStream())
			{
				new StbImageWriteSharp.ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
				return ms.ToArray();
			}
		}

		public bool LoadImage(byte[] data)
		{
			StbImageSharp.ImageResult img;
			try { img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
			catch (Exception) { return false; }
			width = img.Width; height = img.Height;
			pixels = new Color[width * height];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					int i = (y * width + x) * 4;
					pixels[(height - 1 - y) * width + x] = new Color32(img.Data[i], img.Data[i + 1], img.Data[i + 2], img.Data[i + 3]);
				}
			return true;
		}
	}

	public enum DepthTextureMode { None, Depth }

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public DepthTextureMode depthTextureMode;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		float Tan { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }
		Vector2 Ndc(Vector3 p) { return new Vector2(p.x / Screen.width * 2 - 1, p.y / Screen.height * 2 - 1); }

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector2 n = Ndc(p);
			if (orthographic)
				return new Ray(transform.position + transform.rotation * new Vector3(n.x * orthographicSize * aspect, n.y * orthographicSize, 0), transform.forward);
			return new Ray(transform.position, transform.rotation * new Vector3(n.x * Tan * aspect, n.y * Tan, 1));
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector2 n = Ndc(p);
			if (orthographic)
				return transform.position + transform.rotation * new Vector3(n.x * orthographicSize * aspect, n.y * orthographicSize, p.z);
			return transform.position + transform.rotation * new Vector3(n.x * Tan * aspect * p.z, n.y * Tan * p.z, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float nx, ny;
			if (orthographic) { nx = l.x / (orthographicSize * aspect); ny = l.y / orthographicSize; }
			else { nx = l.x / (l.z * Tan * aspect); ny = l.y / (l.z * Tan); }
			return new Vector3((nx + 1) / 2 * Screen.width, (ny + 1) / 2 * Screen.height, l.z);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Vector2 textureCoord;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal virtual bool Cast(Ray ray, out RaycastHit hit) { hit = default; return false; }

		internal static Bounds Around(IEnumerable<Vector3> points)
		{
			List<Vector3> p = points.ToList();
			if (p.Count == 0) return new Bounds();
			Vector3 min = new Vector3(p.Min(v => v.x), p.Min(v => v.y), p.Min(v => v.z));
			Vector3 max = new Vector3(p.Max(v => v.x), p.Max(v => v.y), p.Max(v => v.z));
			return new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		IEnumerable<Vector3> Corners()
		{
			for (int i = 0; i < 8; i++)
				yield return transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
		}
		public override Bounds bounds { get { return Around(Corners()); } }

		internal override bool Cast(Ray ray, out RaycastHit hit)
		{
			hit = default;
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = 0;
			for (int a = 0; a < 3; a++)
			{
				float oa = a == 0 ? o.x : a == 1 ? o.y : o.z, da = a == 0 ? d.x : a == 1 ? d.y : d.z;
				float lo = a == 0 ? min.x : a == 1 ? min.y : min.z, hi = a == 0 ? max.x : a == 1 ? max.y : max.z;
				if (Math.Abs(da) < 1e-9f) { if (oa < lo || oa > hi) return false; continue; }
				float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
				if (t1 > t2) { float k = t1; t1 = t2; t2 = k; }
				if (t1 > tmin) { tmin = t1; axis = a; }
				tmax = Math.Min(tmax, t2);
			}
			if (tmin > tmax || tmax < 0) return false;
			// A ray starting inside the box hits it at distance 0 here, while Unity's Raycast does
			// not report colliders that contain the ray origin.
			float t = Math.Max(tmin, 0);
			Vector3 n = axis == 0 ? new Vector3(1, 0, 0) : axis == 1 ? Vector3.up : Vector3.forward;
			n = (transform.rotation * n).normalized;
			if (Vector3.Dot(n, ray.direction) > 0) n = -n;
			hit = new RaycastHit { point = ray.GetPoint(t), distance = t, normal = n, collider = this };
			return true;
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public override Bounds bounds { get { return sharedMesh == null ? base.bounds : Around(sharedMesh.vertices.Select(transform.TransformPoint)); } }

		internal override bool Cast(Ray ray, out RaycastHit hit)
		{
			hit = default;
			if (sharedMesh == null) return false;
			Vector3[] v = sharedMesh.vertices.Select(transform.TransformPoint).ToArray();
			int[] tri = sharedMesh.triangles;
			bool found = false;
			for (int i = 0; i + 2 < tri.Length; i += 3)
			{
				Vector3 a = v[tri[i]], e1 = v[tri[i + 1]] - a, e2 = v[tri[i + 2]] - a;
				Vector3 p = Vector3.Cross(ray.direction, e2);
				float det = Vector3.Dot(e1, p);
				if (Math.Abs(det) < 1e-12f) continue;
				Vector3 s = ray.origin - a;
				float u = Vector3.Dot(s, p) / det;
				if (u < 0 || u > 1) continue;
				Vector3 q = Vector3.Cross(s, e1);
				float w = Vector3.Dot(ray.direction, q) / det;
				if (w < 0 || u + w > 1) continue;
				float t = Vector3.Dot(e2, q) / det;
				if (t < 0 || (found && t >= hit.distance)) continue;
				Vector3 n = Vector3.Cross(e1, e2).normalized;
				if (Vector3.Dot(n, ray.direction) > 0) n = -n;
				Vector2 uv = default;
				if (sharedMesh.uv.Length == sharedMesh.vertices.Length)
				{
					Vector2 ua = sharedMesh.uv[tri[i]], ub = sharedMesh.uv[tri[i + 1]], uc = sharedMesh.uv[tri[i + 2]];
					uv = new Vector2(ua.x * (1 - u - w) + ub.x * u + uc.x * w, ua.y * (1 - u - w) + ub.y * u + uc.y * w);
				}
				hit = new RaycastHit { point = ray.GetPoint(t), distance = t, normal = n, textureCoord = uv, collider = this };
				found = true;
			}
			return found;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			bool found = false;
			foreach (GameObject g in Engine.AllObjects())
			{
				if (!g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0) continue;
				foreach (Collider c in g.components.OfType<Collider>())
					if (c.enabled && c.Cast(ray, out RaycastHit h) && h.distance <= maxDistance && (!found || h.distance < hitInfo.distance))
					{
						hitInfo = h;
						found = true;
					}
			}
			return found;
		}
	}
}
