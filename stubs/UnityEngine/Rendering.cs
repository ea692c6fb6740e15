// Stand-in for the engine's rendering: placeholders that hold their state (no pixels are drawn).
// Cameras project between screen and world both ways; Texture2D holds blank pixels and
// EncodeToPNG writes a real PNG of them.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	/// <summary>
	/// Texture2D keeps a colour array that only ReadPixels fills and EncodeToPNG turns into a PNG,
	/// materials keep textures by property name, and cameras map points between screen and world
	/// from their transform, field of view or orthographic size, and aspect. Shader.Find here makes
	/// and caches a shader for any name, where Unity gives null for a shader it does not have.
	/// </summary>
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			if (!shaders.TryGetValue(name, out Shader shader)) shaders[name] = shader = new Shader { name = name };
			return shader;
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
		/// <summary>
		/// The format and mipmap arguments are ignored in this stub, and every texture keeps full
		/// RGBA colours, unlike Unity, which stores the format asked for.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
		/// <summary>Nothing is rendered, so the screen's pixels read back are blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height && destY + y < height; y++)
				for (int x = 0; x < (int)source.width && destX + x < width; x++)
					pixels[(destY + y) * width + destX + x] = new Color(0f, 0f, 0f, 1f);
		}
		/// <summary>
		/// Apply does nothing in this stub; in Unity it uploads the pixel changes to the GPU.
		/// </summary>
		public void Apply() { }
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[y * width + x];
					foreach (float v in new[] { c.r, c.g, c.b, c.a }) raw.WriteByte((byte)Mathf.Clamp(Mathf.RoundToInt(v * 255f), 0, 255));
				}
			}
			MemoryStream packed = new MemoryStream();
			using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Fastest, true)) raw.WriteTo(z);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			WriteBigEndian(header, 0, (uint)width);
			WriteBigEndian(header, 4, (uint)height);
			header[8] = 8; header[9] = 6;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", packed.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void WriteBigEndian(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] len = new byte[4], crc = new byte[4];
			WriteBigEndian(len, 0, (uint)data.Length);
			byte[] typed = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) typed[i] = (byte)type[i];
			Array.Copy(data, 0, typed, 4, data.Length);
			uint c = 0xffffffff;
			foreach (byte b in typed)
			{
				c ^= b;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xedb88320 ^ (c >> 1) : c >> 1;
			}
			WriteBigEndian(crc, 0, c ^ 0xffffffff);
			s.Write(len, 0, 4); s.Write(typed, 0, typed.Length); s.Write(crc, 0, 4);
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Shader shader { get; set; }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			foreach (var kv in source.textures) textures[kv.Key] = kv.Value;
		}
		/// <summary>Nothing is drawn, so float properties are not kept.</summary>
		public void SetFloat(string property, float value) { }
		public void SetTexture(string property, Texture texture) { textures[property] = texture; }
		public Texture GetTexture(string property) { textures.TryGetValue(property, out Texture t); return t; }
	}

	public class Renderer : Component
	{
		Material shared, own;
		public bool enabled { get; set; } = true;
		/// <summary>The shared material; setting it drops this renderer's own copy.</summary>
		public Material sharedMaterial { get { return shared; } set { shared = value; own = null; } }
		/// <summary>This renderer's own copy of the shared material, made on first use.</summary>
		public Material material
		{
			get
			{
				// The copy keeps the shared material's name as it is, where Unity adds "
				// (Instance)" to the name of a renderer's own material.
				if (own == null && shared != null) { own = new Material(shared); shared = own; }
				return own;
			}
			set { shared = own = value; }
		}
	}
	public class MeshRenderer : Renderer { }

	public class Mesh : Object { }
	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}

	public class Font : Object { }

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
		public Vector3 GetPosition(int index) { return points[index]; }
		/// <summary>Nothing is drawn, so the width is not kept.</summary>
		public void SetWidth(float start, float end) { }
	}

	public struct Ray
	{
		public Vector3 origin;
		Vector3 dir;
		public Vector3 direction { get { return dir; } set { dir = value.normalized; } }
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + dir * distance; }
	}

	public class Camera : Behaviour
	{
		float? aspectSet;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public RenderTexture targetTexture { get; set; }
		public float aspect { get { return aspectSet ?? (float)pixelWidth / pixelHeight; } set { aspectSet = value; } }
		public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		public Rect pixelRect { get { return new Rect(0f, 0f, pixelWidth, pixelHeight); } }

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy)
						foreach (Camera c in go.GetComponents<Camera>())
							if (c.enabled) return c;
				return null;
			}
		}
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> all = new List<Camera>();
				foreach (GameObject go in Engine.SceneObjects())
					if (go.activeInHierarchy)
						foreach (Camera c in go.GetComponents<Camera>())
							if (c.enabled) all.Add(c);
				all.Sort((a, b) => b.depth.CompareTo(a.depth));
				return all.ToArray();
			}
		}

		Vector2 HalfExtent(float distance)
		{
			float half = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
			return new Vector2(half * aspect, half);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector2 half = HalfExtent(position.z);
			float nx = position.x / pixelWidth * 2f - 1f, ny = position.y / pixelHeight * 2f - 1f;
			return transform.position + transform.rotation * new Vector3(nx * half.x, ny * half.y, position.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 half = HalfExtent(local.z);
			return new Vector3((local.x / half.x + 1f) * 0.5f * pixelWidth, (local.y / half.y + 1f) * 0.5f * pixelHeight, local.z);
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
			return new Ray(near, far - near);
		}
		/// <summary>Nothing is drawn: a render leaves the target texture as it is.</summary>
		public void Render() { }
	}
}
