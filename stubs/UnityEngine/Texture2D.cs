// Engine stand-in for Texture2D (and TextureFormat): an RGBA8 pixel buffer that can be read back and saved as PNG.
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	public class Texture2D : Texture
	{
		// Row 0 is the bottom row, as in the engine.
		readonly byte[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
			format = textureFormat;
			pixels = new byte[width * height * 4];
		}

		public TextureFormat format { get; }

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= width || y >= height)
				return;
			int i = (y * width + x) * 4;
			pixels[i] = ToByte(color.r);
			pixels[i + 1] = ToByte(color.g);
			pixels[i + 2] = ToByte(color.b);
			pixels[i + 3] = format == TextureFormat.RGB24 ? (byte)255 : ToByte(color.a);
		}

		/// <summary>Uploads to the graphics card in the engine; the pixels here are already final.</summary>
		public void Apply()
		{
		}

		/// <summary>Copies the source area of the active render texture (its clear colour, nothing else is drawn) to (destX, destY).</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			Color c = RenderTexture.active != null ? RenderTexture.active.clearColor : Color.black;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					SetPixel(destX + x, destY + y, c);
		}

		/// <summary>The image as an 8-bit RGBA PNG file.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream data = new MemoryStream();
			using (ZLibStream z = new ZLibStream(data, CompressionLevel.Fastest, true))
			{
				for (int y = height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					z.Write(pixels, y * width * 4, width * 4);
				}
			}
			byte[] header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, width);
			BinaryPrimitives.WriteInt32BigEndian(new System.Span<byte>(header, 4, 4), height);
			header[8] = 8;
			header[9] = 6;
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", data.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteChunk(Stream png, string type, byte[] data)
		{
			byte[] head = new byte[8];
			BinaryPrimitives.WriteInt32BigEndian(head, data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			png.Write(head);
			png.Write(data);
			byte[] crc = new byte[4];
			BinaryPrimitives.WriteUInt32BigEndian(crc, Crc(Crc(0xFFFFFFFF, head, 4), data, 0) ^ 0xFFFFFFFF);
			png.Write(crc);
		}

		// CRC-32 of the PNG spec over bytes[start..].
		static uint Crc(uint c, byte[] bytes, int start)
		{
			for (int i = start; i < bytes.Length; i++)
			{
				c ^= bytes[i];
				for (int k = 0; k < 8; k++)
					c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return c;
		}

		static byte ToByte(float f) => (byte)System.MathF.Round(Mathf.Clamp01(f) * 255f);
	}
}
