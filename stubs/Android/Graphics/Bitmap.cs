// Stand-in for Android.Graphics.Bitmap and BitmapFactory: a bitmap keeps its size and the bytes it was read
// from; the size is read from the PNG, JPEG, GIF or BMP header. Pixels are not decoded.
using System;
using System.IO;
using System.IO.Compression;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Graphics
{
    public partial class Bitmap : Java.Lang.Object
    {
        internal Bitmap(int width, int height, byte[] bytes) { Width = Math.Max(1, width); Height = Math.Max(1, height); Bytes = bytes; }

        public int Width { get; }
        public int Height { get; }
        /// <summary>The encoded bytes the bitmap was read from (or that of the bitmap it was made from or that was
        /// drawn on it), or null.</summary>
        public byte[] Bytes { get; internal set; }

        /// <summary>Writes the bytes the bitmap was read from; a bitmap made blank is written as a blank PNG of its size.</summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            // Format and quality are ignored and the stored bytes are written unchanged, so a JPEG
            // request can give PNG bytes; Android re-encodes the pixels as asked.
            var bytes = Bytes ?? BlankPng(Width, Height);
            stream.Write(bytes, 0, bytes.Length);
            return true;
        }

        /// <summary>
        /// The scaled bitmap keeps the source's encoded bytes, so compressing it writes the image
        /// at its original size; Android resamples the pixels.
        /// </summary>
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) { return new Bitmap(dstWidth, dstHeight, src.Bytes); }
        /// <summary>
        /// The config is ignored, and no bytes are held until Compress writes a blank PNG.
        /// </summary>
        public static Bitmap CreateBitmap(int width, int height, Config config) { return new Bitmap(width, height, null); }

        public sealed partial class Config : Java.Lang.Object
        {
            Config() { }
            public static readonly Config Argb8888 = new Config();
        }

        public sealed partial class CompressFormat : Java.Lang.Object
        {
            CompressFormat() { }
            public static readonly CompressFormat Jpeg = new CompressFormat(), Png = new CompressFormat();
        }

        static byte[] BlankPng(int width, int height)
        {
            var raw = new byte[(width + 1) * height]; // grey scanlines, each after its filter byte
            var idat = new MemoryStream();
            using (var z = new ZLibStream(idat, CompressionLevel.Fastest, true)) z.Write(raw, 0, raw.Length);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, width); BigEndian(ihdr, 4, height); ihdr[8] = 8;
            Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", idat.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            uint crc = 0xFFFFFFFF;
            foreach (var b in new ArraySegment<byte>(head, 4, 4)) crc = Crc(crc, b);
            foreach (var b in data) crc = Crc(crc, b);
            var tail = new byte[4];
            BigEndian(tail, 0, (int)~crc);
            s.Write(head, 0, 8); s.Write(data, 0, data.Length); s.Write(tail, 0, 4);
        }

        static uint Crc(uint crc, byte b)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            return crc;
        }

        static void BigEndian(byte[] a, int at, int v) { a[at] = (byte)(v >> 24); a[at + 1] = (byte)(v >> 16); a[at + 2] = (byte)(v >> 8); a[at + 3] = (byte)v; }
    }

    public partial class BitmapFactory : Java.Lang.Object
    {
        /// <summary>The size of the blank placeholder that a drawable resource decodes to.</summary>
        const int PlaceholderSize = 48;

        public partial class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
            public string OutMimeType { get; set; }
        }

        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            if (!File.Exists(pathName)) return null;
            return DecodeByteArray(File.ReadAllBytes(pathName), 0, (int)new FileInfo(pathName).Length, opts);
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts)
        {
            if (data == null) return null;
            var bytes = new byte[length];
            Array.Copy(data, offset, bytes, 0, length);
            string mime;
            var size = ReadSize(bytes, out mime);
            if (size == null)
            {
                if (opts != null) { opts.OutWidth = -1; opts.OutHeight = -1; opts.OutMimeType = null; }
                return null;
            }
            return Decode(size.Value.w, size.Value.h, mime, bytes, opts);
        }

        /// <summary>A drawable (or mipmap) resource decodes to a blank placeholder; another id to null.</summary>
        public static Bitmap DecodeResource(Resources res, int id)
        {
            if (Host.ResourceName("Drawable", id) == null && Host.ResourceName("Mipmap", id) == null) return null;
            // Android decodes the resource's own image; here every drawable or mipmap id gives the
            // same blank, whatever its real size.
            return Decode(PlaceholderSize, PlaceholderSize, "image/png", null, null);
        }

        static Bitmap Decode(int width, int height, string mime, byte[] bytes, Options opts)
        {
            int sample = 1;
            if (opts != null)
            {
                while (sample * 2 <= opts.InSampleSize) sample *= 2; // the decoder rounds down to a power of 2
                opts.OutWidth = Math.Max(1, width / sample);
                opts.OutHeight = Math.Max(1, height / sample);
                opts.OutMimeType = mime;
                if (opts.InJustDecodeBounds) return null;
            }
            // The sample size only shrinks the reported size, and the bytes stay the full image;
            // Android decodes fewer pixels.
            return new Bitmap(width / sample, height / sample, bytes);
        }

        /// <summary>Width and height from the image header, or null when the bytes are no known image.</summary>
        static (int w, int h)? ReadSize(byte[] b, out string mime)
        {
            mime = null;
            int n = b.Length;
            if (n >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                mime = "image/png";
                return (Big(b, 16, 4), Big(b, 20, 4));
            }
            if (n >= 10 && b[0] == 'G' && b[1] == 'I' && b[2] == 'F')
            {
                mime = "image/gif";
                return (b[6] | b[7] << 8, b[8] | b[9] << 8);
            }
            if (n >= 26 && b[0] == 'B' && b[1] == 'M')
            {
                mime = "image/bmp";
                return (BitConverter.ToInt32(b, 18), Math.Abs(BitConverter.ToInt32(b, 22)));
            }
            if (n >= 4 && b[0] == 0xFF && b[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < n)
                {
                    if (b[i] != 0xFF) { i++; continue; }
                    int marker = b[i + 1];
                    if (marker == 0xFF || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD9)) { i += marker == 0xFF ? 1 : 2; continue; }
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        mime = "image/jpeg";
                        return (Big(b, i + 7, 2), Big(b, i + 5, 2));
                    }
                    i += 2 + Big(b, i + 2, 2);
                }
            }
            // WebP and other formats Android decodes give null here.
            return null;
        }

        static int Big(byte[] b, int at, int count)
        {
            int v = 0;
            for (int i = 0; i < count; i++) v = v << 8 | b[at + i];
            return v;
        }
    }
}
