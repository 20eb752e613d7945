// Stand-in for Unity's rendering objects (UnityEngine.Shader, Material, Mesh, Renderer, MeshRenderer,
// LineRenderer, TrailRenderer, MeshFilter): nothing is drawn; each keeps the values set on it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		internal Shader()
		{
		}

		// No shader is compiled here: each name asked for is a blank shader of that name, the same one each time.
		public static Shader Find(string name)
		{
			Shader s;
			if (!s_Shaders.TryGetValue(name, out s))
			{
				s = new Shader();
				s.name = name;
				s_Shaders[name] = s;
			}
			return s;
		}

		// Shaders are warmed by compiling them: there is nothing to compile.
		public static void WarmupAllShaders()
		{
		}
	}

	public class Material : Object
	{
		private Shader m_Shader;
		private Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		private Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		private Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		private Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		private int m_RenderQueue = -1;

		// the renderer whose own copy this is (Renderer.material)
		internal Renderer m_Owner;

		// this object itself; differs in a field-by-field copy (Instantiate), which then takes its own
		// property tables before its first change
		private Material m_Self;

		// A blank material (content that was never written, e.g. Resources.Load of a missing one): no shader, no properties.
		internal Material() : this((Shader)null)
		{
		}

		public Material(Shader shader)
		{
			m_Shader = shader;
			name = string.Empty;
			m_Self = this;
		}

		// A copy of the source's shader and properties.
		internal Material(Material source)
		{
			m_Shader = source.m_Shader;
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
			m_Floats = new Dictionary<string, float>(source.m_Floats);
			m_Textures = new Dictionary<string, Texture>(source.m_Textures);
			m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
			m_RenderQueue = source.m_RenderQueue;
			name = source.name;
			m_Self = this;
		}

		private void Own()
		{
			if (!ReferenceEquals(m_Self, this))
			{
				m_Colors = new Dictionary<string, Color>(m_Colors);
				m_Floats = new Dictionary<string, float>(m_Floats);
				m_Textures = new Dictionary<string, Texture>(m_Textures);
				m_Offsets = new Dictionary<string, Vector2>(m_Offsets);
				m_Owner = null;
				m_Self = this;
			}
		}

		public Shader shader { get { return m_Shader; } set { m_Shader = value; } }

		// Takes over the other material's property values (the shader stays).
		public void CopyPropertiesFromMaterial(Material mat)
		{
			Own();
			m_Colors = new Dictionary<string, Color>(mat.m_Colors);
			m_Floats = new Dictionary<string, float>(mat.m_Floats);
			m_Textures = new Dictionary<string, Texture>(mat.m_Textures);
			m_Offsets = new Dictionary<string, Vector2>(mat.m_Offsets);
		}

		// -1 means: the shader's own queue.
		public int renderQueue { get { return m_RenderQueue; } set { m_RenderQueue = value; } }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

		// No shader declares properties here: a material has a property once a value is set under its name.
		public bool HasProperty(string name)
		{
			return m_Colors.ContainsKey(name) || m_Floats.ContainsKey(name) || m_Textures.ContainsKey(name) || m_Offsets.ContainsKey(name);
		}

		public void SetColor(string name, Color value)
		{
			Own();
			m_Colors[name] = value;
		}

		public Color GetColor(string name)
		{
			Color c;
			return m_Colors.TryGetValue(name, out c) ? c : new Color(0f, 0f, 0f, 0f);
		}

		public void SetFloat(string name, float value)
		{
			Own();
			m_Floats[name] = value;
		}

		public float GetFloat(string name)
		{
			float f;
			return m_Floats.TryGetValue(name, out f) ? f : 0f;
		}

		private void SetTexture(string name, Texture value)
		{
			Own();
			m_Textures[name] = value;
		}

		private Texture GetTexture(string name)
		{
			Texture t;
			return m_Textures.TryGetValue(name, out t) ? t : null;
		}

		public void SetTextureOffset(string name, Vector2 value)
		{
			Own();
			m_Offsets[name] = value;
		}

		private Vector2 GetTextureOffset(string name)
		{
			Vector2 v;
			return m_Offsets.TryGetValue(name, out v) ? v : Vector2.zero;
		}
	}

	public class Mesh : Object
	{
		private Vector3[] m_Vertices = new Vector3[0];
		private Vector3[] m_Normals = new Vector3[0];
		private Vector2[] m_Uv = new Vector2[0];
		private int[] m_Triangles = new int[0];
		private Bounds m_Bounds;

		public Mesh()
		{
			name = string.Empty;
		}

		// Arrays are copied in and out, as Unity does.
		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set
			{
				m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone();
				RecalculateBounds();
			}
		}

		public Vector3[] normals
		{
			get { return (Vector3[])m_Normals.Clone(); }
			set { m_Normals = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])m_Uv.Clone(); }
			set { m_Uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
		}

		public int[] triangles
		{
			get { return (int[])m_Triangles.Clone(); }
			set
			{
				int[] t = value == null ? new int[0] : value;
				foreach (int i in t)
				{
					if (i < 0 || i >= m_Vertices.Length)
					{
						throw new ArgumentException("Mesh.triangles: an index is out of the vertex range");
					}
				}
				m_Triangles = (int[])t.Clone();
			}
		}

		internal Bounds bounds { get { return m_Bounds; } }

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0)
			{
				m_Bounds = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}
			Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
			foreach (Vector3 v in m_Vertices)
			{
				b.Encapsulate(v);
			}
			m_Bounds = b;
		}

		// Each vertex gets the normalized sum of the normals of the triangles that use it.
		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[m_Vertices.Length];
			for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
			{
				int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
				Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
				n[a] += face;
				n[b] += face;
				n[c] += face;
			}
			for (int i = 0; i < n.Length; i++)
			{
				n[i] = n[i].normalized;
			}
			m_Normals = n;
		}
	}

	public class MeshFilter : Component
	{
		private Mesh m_Mesh;

		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }

		// A filter with no mesh gets a new empty one.
		public Mesh mesh
		{
			get
			{
				if ((object)m_Mesh == null)
				{
					m_Mesh = new Mesh();
				}
				return m_Mesh;
			}
			set { m_Mesh = value; }
		}
	}

	public class Renderer : Component
	{
		private bool m_Enabled = true;
		private Material[] m_SharedMaterials = new Material[0];

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		public Material sharedMaterial
		{
			get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
			set { SetFirst(value); }
		}

		private Material[] sharedMaterials
		{
			get { return (Material[])m_SharedMaterials.Clone(); }
			set
			{
				m_SharedMaterials = value == null ? new Material[0] : (Material[])value.Clone();
			}
		}

		// The renderer's own copy of its first material (made on first read, as Unity does); a
		// renderer with no material gets a blank one.
		public Material material
		{
			get
			{
				if (m_SharedMaterials.Length == 0 || (object)m_SharedMaterials[0] == null)
				{
					Material blank = new Material((Shader)null);
					blank.m_Owner = this;
					SetFirst(blank);
					return blank;
				}
				return OwnCopy(0);
			}
			set { SetFirst(value); }
		}

		public Material[] materials
		{
			get
			{
				Material[] result = new Material[m_SharedMaterials.Length];
				for (int i = 0; i < result.Length; i++)
				{
					result[i] = (object)m_SharedMaterials[i] == null ? null : OwnCopy(i);
				}
				return result;
			}
			set { sharedMaterials = value; }
		}

		private Material OwnCopy(int i)
		{
			if (m_SharedMaterials[i].m_Owner != this)
			{
				Material copy = new Material(m_SharedMaterials[i]);
				copy.name = m_SharedMaterials[i].name + " (Instance)";
				copy.m_Owner = this;
				m_SharedMaterials[i] = copy;
			}
			return m_SharedMaterials[i];
		}

		private void SetFirst(Material m)
		{
			if (m_SharedMaterials.Length == 0)
			{
				m_SharedMaterials = new Material[1];
			}
			m_SharedMaterials[0] = m;
		}

		// World-space box of the object's mesh (from its MeshFilter), or an empty box at its position.
		public Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				if (filter == null || (object)filter.sharedMesh == null)
				{
					return new Bounds(transform.position, Vector3.zero);
				}
				Bounds local = filter.sharedMesh.bounds;
				Vector3 min = local.min, max = local.max;
				Bounds world = new Bounds(transform.TransformPoint(min), Vector3.zero);
				for (int i = 1; i < 8; i++)
				{
					world.Encapsulate(transform.TransformPoint(new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z)));
				}
				return world;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		private Vector3[] m_Positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= m_Positions.Length)
			{
				throw new ArgumentOutOfRangeException("index");
			}
			m_Positions[index] = position;
		}
	}

	public class TrailRenderer : Renderer
	{
		// seconds a trail point lives
		public float time = 5f;
	}
}
