// Stand-in for Unity's engine (assets): AudioClip, Sprite, TextAsset and Texture2D as plain named objects, with a real PNG encoder.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		/// <summary>Seconds; a clip made without Create is 0 long.</summary>
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.length = frequency > 0 ? lengthSamples / (float)frequency : 0f;
			return clip;
		}
	}

	public sealed class Sprite : Object
	{
		/// <summary>The sprite's area of its texture, in pixels.</summary>
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite sprite = new Sprite();
			sprite.name = texture != null ? texture.name : "";
			sprite.rect = rect;
			return sprite;
		}
	}

	public class TextAsset : Object
	{
		readonly string m_Text;

		internal TextAsset(string text)
		{
			m_Text = text;
		}

		public string text { get { return m_Text; } }

		public override string ToString() { return m_Text; }
	}

	public class Texture2D : Object
	{
		readonly Color32[] pixels;

		public int width { get; private set; }
		public int height { get; private set; }

		/// <summary>Starts fully transparent; row 0 is the bottom, as in Unity.</summary>
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color32[width * height];
		}

		/// <summary>
		/// Copies the screen's rectangle into the texture at (destX, destY). Nothing is drawn on this
		/// engine's screen, so what is read is opaque black.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			int w = (int)source.width, h = (int)source.height;
			int sx = (int)source.x, sy = (int)source.y;
			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < w; x++)
				{
					int tx = destX + x, ty = destY + y;
					bool onScreen = sx + x >= 0 && sx + x < Screen.width && sy + y >= 0 && sy + y < Screen.height;
					if (onScreen && tx >= 0 && tx < width && ty >= 0 && ty < height)
					{
						pixels[ty * width + tx] = new Color32(0, 0, 0, 255);
					}
				}
			}
		}

		/// <summary>An 8-bit RGBA PNG of the pixels, top row first.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				for (int y = height - 1; y >= 0; y--)
				{
					// Each row starts with its filter type, 0 = none.
					z.WriteByte(0);
					for (int x = 0; x < width; x++)
					{
						Color32 c = pixels[y * width + x];
						z.WriteByte(c.r);
						z.WriteByte(c.g);
						z.WriteByte(c.b);
						z.WriteByte(c.a);
					}
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			WriteInt(header, 0, width);
			WriteInt(header, 4, height);
			header[8] = 8;  // bit depth
			header[9] = 6;  // colour type RGBA
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", raw.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteInt(byte[] buffer, int offset, int value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] length = new byte[4];
			WriteInt(length, 0, data.Length);
			s.Write(length, 0, 4);
			byte[] body = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
			Array.Copy(data, 0, body, 4, data.Length);
			s.Write(body, 0, body.Length);
			byte[] crc = new byte[4];
			WriteInt(crc, 0, (int)Crc32(body));
			s.Write(crc, 0, 4);
		}

		static uint[] crcTable;

		static uint Crc32(byte[] data)
		{
			if (crcTable == null)
			{
				crcTable = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					crcTable[n] = c;
				}
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in data) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			return crc ^ 0xFFFFFFFFu;
		}
	}
}
