// Part of the UnityEngine stand-in (the engine can't be had here): renderers, materials, textures, meshes and
// cameras. Nothing is drawn; the values are kept, and a camera's projections are computed for real.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, ETC_RGB4 = 34 }

	public class Shader : Object
	{
		static readonly Dictionary<string, int> ids_ = new Dictionary<string, int>();
		/// <summary>
		/// Returns a new shader for any name, even one that no shader has. Unity's Shader.Find
		/// gives null when no shader of that name exists.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
		public static int PropertyToID(string name)
		{
			int id;
			if (!ids_.TryGetValue(name, out id)) ids_[name] = id = ids_.Count + 1;
			return id;
		}
		public static void WarmupAllShaders() { }
		public int renderQueue { get; set; } = 2000;
		/// <summary>
		/// Always true here, whereas Unity reports whether the shader can run on the current
		/// graphics hardware.
		/// </summary>
		public bool isSupported { get { return true; } }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props_ = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader; renderQueue = source.renderQueue; name = source.name;
			foreach (KeyValuePair<string, object> p in source.props_) props_[p.Key] = p.Value;
		}
		internal Material() { }

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return get("_MainTex_ST_offset", Vector2.zero); } set { props_["_MainTex_ST_offset"] = value; } }
		public Vector2 mainTextureScale { get { return get("_MainTex_ST_scale", Vector2.one); } set { props_["_MainTex_ST_scale"] = value; } }

		T get<T>(string name, T fallback) { object v; return props_.TryGetValue(name, out v) && v is T ? (T)v : fallback; }
		/// <summary>
		/// True only once a value has been set under that name. Unity instead asks whether the
		/// material's shader declares the property.
		/// </summary>
		public bool HasProperty(string name) { return props_.ContainsKey(name); }
		public void SetFloat(string name, float value) { props_[name] = value; }
		public float GetFloat(string name) { return get(name, 0f); }
		public void SetInt(string name, int value) { props_[name] = (float)value; }
		public int GetInt(string name) { return (int)get(name, 0f); }
		public void SetColor(string name, Color value) { props_[name] = value; }
		public Color GetColor(string name) { return get(name, Color.white); }
		public void SetVector(string name, Vector4 value) { props_[name] = value; }
		public Vector4 GetVector(string name) { return get(name, Vector4.zero); }
		public void SetTexture(string name, Texture value) { props_[name] = value; }
		public Texture GetTexture(string name) { return get<Texture>(name, null); }
		public void CopyPropertiesFromMaterial(Material mat) { foreach (KeyValuePair<string, object> p in mat.props_) props_[p.Key] = p.Value; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels_;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
		{
			this.width = width; this.height = height; this.format = format;
			pixels_ = new Color[Math.Max(0, width * height)];
		}
		public TextureFormat format { get; private set; }
		/// <summary>Reads the size from PNG or JPEG data; the pixels stay blank (nothing is drawn here).</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24) return false;
			if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = be(data, 16); height = be(data, 20);
			}
			else if (data[0] == 0xFF && data[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < data.Length && data[i] == 0xFF)
				{
					byte marker = data[i + 1];
					int len = data[i + 2] << 8 | data[i + 3];
					if (marker >= 0xC0 && marker <= 0xC3) { height = data[i + 5] << 8 | data[i + 6]; width = data[i + 7] << 8 | data[i + 8]; break; }
					i += 2 + len;
				}
			}
			else return false;
			pixels_ = new Color[width * height];
			return true;
		}
		static int be(byte[] d, int o) { return d[o] << 24 | d[o + 1] << 16 | d[o + 2] << 8 | d[o + 3]; }
		/// <summary>
		/// Out-of-range coordinates are always clamped here, whatever wrapMode says. Unity repeats
		/// them when the wrap mode is Repeat.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels_[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels_[y * width + x] = c; }
		public Color[] GetPixels() { return (Color[])pixels_.Clone(); }
		public void SetPixels(Color[] colors) { pixels_ = (Color[])colors.Clone(); }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 min = vertices[0], max = vertices[0];
			foreach (Vector3 v in vertices) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public sealed class MeshFilter : Component
	{
		Mesh mesh_;
		public Mesh sharedMesh { get; set; }
		public Mesh mesh
		{
			get
			{
				if (mesh_ == null) { mesh_ = sharedMesh == null ? new Mesh() : Instantiate(sharedMesh); sharedMesh = mesh_; }
				return mesh_;
			}
			set { mesh_ = value; sharedMesh = value; }
		}
	}

	public class Renderer : Component
	{
		Material[] shared_ = new Material[0];
		bool instanced_;
		public bool enabled { get; set; } = true;
		/// <summary>
		/// True whenever the renderer is enabled and its object is active. In Unity it is true only
		/// while some camera renders the object.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingLayerID { get; set; }
		public bool receiveShadows { get; set; }
		/// <summary>
		/// Always a zero-sized box at the transform's position. Unity gives the world-space box
		/// around the renderer's geometry.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Material sharedMaterial { get { return shared_.Length > 0 ? shared_[0] : null; } set { shared_ = new[] { value }; instanced_ = false; } }
		public Material[] sharedMaterials { get { return (Material[])shared_.Clone(); } set { shared_ = (Material[])value.Clone(); instanced_ = false; } }
		public Material material { get { return materials[0]; } set { sharedMaterial = value; } }
		/// <summary>As in Unity, reading materials gives this renderer its own copies (a blank one if it had none).</summary>
		public Material[] materials
		{
			get
			{
				if (shared_.Length == 0) shared_ = new[] { new Material { name = name } };
				if (!instanced_)
				{
					for (int i = 0; i < shared_.Length; i++) if (shared_[i] != null) shared_[i] = new Material(shared_[i]) { name = shared_[i].name + " (Instance)" };
					instanced_ = true;
				}
				return (Material[])shared_.Clone();
			}
			set { shared_ = (Material[])value.Clone(); instanced_ = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones { get; set; } = new Transform[0];
		public Transform rootBone { get; set; }
		public bool updateWhenOffscreen { get; set; }
		public Mesh sharedMesh { get; set; }
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions_ = new Vector3[0];
		public bool useWorldSpace { get; set; } = true;
		public int positionCount { get { return positions_.Length; } set { Array.Resize(ref positions_, value); } }
		public void SetVertexCount(int count) { positionCount = count; }
		public void SetPosition(int index, Vector3 position) { positions_[index] = position; }
		public Vector3 GetPosition(int index) { return positions_[index]; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
	}

	public sealed class Camera : Behaviour
	{
		static readonly List<Camera> cameras_ = new List<Camera>();
		public Camera() { cameras_.Add(this); }

		static IEnumerable<Camera> live()
		{
			cameras_.RemoveAll(c => c.destroyed_);
			foreach (Camera c in cameras_) if (c.gameObject_ != null && c.enabled && c.gameObject_.activeInHierarchy) yield return c;
		}
		public static Camera main { get { foreach (Camera c in live()) if (c.gameObject_.CompareTag("MainCamera")) return c; return null; } }
		/// <summary>
		/// Same as main here. Unity's Camera.current is the camera that is rendering at that
		/// moment.
		/// </summary>
		public static Camera current { get { return main; } }
		public static Camera[] allCameras { get { return new List<Camera>(live()).ToArray(); } }
		public static int allCamerasCount { get { return allCameras.Length; } }

		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public bool useOcclusionCulling { get; set; } = true;
		public Rect pixelRect
		{
			get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); }
			set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}
		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }
		public float aspect { get { Rect r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; } }

		// Half the view's height at distance z in front of the camera.
		float halfHeight(float z) { return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0) * z; }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = halfHeight(p.z);
			if (h == 0f) return new Vector3(0.5f, 0.5f, p.z);
			return new Vector3(0.5f + p.x / (h * aspect) * 0.5f, 0.5f + p.y / h * 0.5f, p.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = halfHeight(position.z);
			var p = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
			return transform.position + transform.rotation * p;
		}
		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
		public Vector3 ViewportToScreenPoint(Vector3 p) { Rect r = pixelRect; return new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z); }
		public Vector3 ScreenToViewportPoint(Vector3 p)
		{
			Rect r = pixelRect;
			return new Vector3(r.width == 0f ? 0f : (p.x - r.x) / r.width, r.height == 0f ? 0f : (p.y - r.y) / r.height, p.z);
		}
		public void Render() { }
	}
}
