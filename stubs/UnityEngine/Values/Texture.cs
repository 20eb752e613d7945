// Stand-in for Unity's UnityEngine.Texture, Texture2D and RenderTexture: textures that draw nothing but
// keep their name, size, format, sampling settings and (for Texture2D) their pixels, which SetPixel,
// GetPixels32, SetPixels32, ReadPixels and EncodeToPNG work on.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4
	}

	public enum FilterMode
	{
		Bilinear = 1
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1
	}

	public enum RenderTextureFormat
	{
		ARGB32 = 0,
		Default = 7
	}

	public class Texture : Object
	{
		protected int m_Width;
		protected int m_Height;

		// a blank texture, no size
		public Texture()
		{
		}

		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
		public int anisoLevel = 1;
	}

	public class Texture2D : Texture
	{
		private TextureFormat m_Format;
		private Color32[] m_Pixels;
		// this object itself; differs in a field-by-field copy (Instantiate), which then takes its own
		// pixels before its first change
		private Texture2D m_Self;

		// A blank texture (content that was never written, e.g. Resources.Load of a missing image): no pixels.
		internal Texture2D() : this(0, 0)
		{
		}

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			m_Width = width;
			m_Height = height;
			m_Format = textureFormat;
			m_Pixels = new Color32[Math.Max(0, width * height)];
			m_Self = this;
		}

		private void Own()
		{
			if (!ReferenceEquals(m_Self, this))
			{
				m_Pixels = (Color32[])m_Pixels.Clone();
				m_Self = this;
			}
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height, textureFormat, mipChain)
		{
		}

		public TextureFormat format { get { return m_Format; } }

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height)
			{
				return;
			}
			Own();
			m_Pixels[y * m_Width + x] = color;
		}

		// Row by row from the bottom-left, as Unity orders them.
		public Color32[] GetPixels32()
		{
			return (Color32[])m_Pixels.Clone();
		}

		public void SetPixels32(Color32[] colors)
		{
			if (colors == null || colors.Length != m_Pixels.Length)
			{
				throw new ArgumentException("SetPixels32: array size does not match the texture");
			}
			Own();
			Array.Copy(colors, m_Pixels, colors.Length);
		}

		// Nothing is uploaded anywhere: the pixels held are the texture.
		public void Apply()
		{
		}

		// Copies from the active render target. Nothing is ever drawn, so the source is cleared (transparent black).
		public void ReadPixels(Rect source, int destX, int destY)
		{
			int w = (int)source.width;
			int h = (int)source.height;
			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < w; x++)
				{
					SetPixel(destX + x, destY + y, new Color32(0, 0, 0, 0));
				}
			}
		}

		// A real PNG (8-bit RGBA, or RGB for RGB24) of the pixels held.
		public byte[] EncodeToPNG()
		{
			bool alpha = m_Format != TextureFormat.RGB24;
			int channels = alpha ? 4 : 3;
			MemoryStream raw = new MemoryStream();
			for (int y = m_Height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < m_Width; x++)
				{
					Color32 c = m_Pixels[y * m_Width + x];
					raw.WriteByte(c.r);
					raw.WriteByte(c.g);
					raw.WriteByte(c.b);
					if (alpha)
					{
						raw.WriteByte(c.a);
					}
				}
			}
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
			{
				raw.Position = 0;
				raw.CopyTo(zs);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			WriteInt(ihdr, 0, m_Width);
			WriteInt(ihdr, 4, m_Height);
			ihdr[8] = 8;
			ihdr[9] = (byte)(alpha ? 6 : 2);
			WriteChunk(png, "IHDR", ihdr);
			WriteChunk(png, "IDAT", z.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void WriteInt(byte[] b, int offset, int v)
		{
			b[offset] = (byte)(v >> 24);
			b[offset + 1] = (byte)(v >> 16);
			b[offset + 2] = (byte)(v >> 8);
			b[offset + 3] = (byte)v;
		}

		private static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			WriteInt(head, 0, data.Length);
			for (int i = 0; i < 4; i++)
			{
				head[4 + i] = (byte)type[i];
			}
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = Crc(Crc(0xFFFFFFFFu, head, 4, 4), data, 0, data.Length) ^ 0xFFFFFFFFu;
			byte[] tail = new byte[4];
			WriteInt(tail, 0, (int)crc);
			s.Write(tail, 0, 4);
		}

		private static uint Crc(uint crc, byte[] data, int offset, int count)
		{
			for (int i = offset; i < offset + count; i++)
			{
				crc ^= data[i];
				for (int k = 0; k < 8; k++)
				{
					crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
				}
			}
			return crc;
		}
	}

	public class RenderTexture : Texture
	{
		private static readonly List<RenderTexture> s_Free = new List<RenderTexture>();

		private int depth;
		private RenderTextureFormat format;

		// A blank render texture (content that was never written): no size.
		internal RenderTexture() : this(0, 0, 0, RenderTextureFormat.Default)
		{
		}

		internal RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			m_Width = width;
			m_Height = height;
			this.depth = depth;
			this.format = format;
		}

		// Hands out a released texture of the same description if there is one, else a new one.
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
		{
			for (int i = 0; i < s_Free.Count; i++)
			{
				RenderTexture rt = s_Free[i];
				if (rt.m_Width == width && rt.m_Height == height && rt.depth == depthBuffer && rt.format == format)
				{
					s_Free.RemoveAt(i);
					return rt;
				}
			}
			return new RenderTexture(width, height, depthBuffer, format);
		}

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
		{
			return GetTemporary(width, height, depthBuffer, RenderTextureFormat.Default);
		}

		public static void ReleaseTemporary(RenderTexture temp)
		{
			if ((object)temp != null && !s_Free.Contains(temp))
			{
				s_Free.Add(temp);
			}
		}
	}
}
