// Stand-in for the OCR engine (namespace FREngine), written from the project's callers:
// the multi-page TIFF writing behind MultipageImageWriter. Mono's System.Drawing can't add
// pages to a TIFF (SaveAdd is not implemented in libgdiplus), so pages are written here: a
// baseline TIFF, LZW compressed, black-and-white pages as 1 bit, grey pages as 8 bits, the
// rest as RGB. Each page is appended and the file is complete after each one.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace FREngine
{
    internal sealed class TiffWriter
    {
        private readonly string _path;
        private long _nextIfdPointer;

        internal TiffWriter(string path)
        {
            _path = path;
            using (var fs = new FileStream(_path, FileMode.Create, FileAccess.Write))
            using (var w = new BinaryWriter(fs))
            {
                w.Write((byte)'I');
                w.Write((byte)'I');
                w.Write((ushort)42);
                w.Write(0u);
            }
            _nextIfdPointer = 4;
        }

        internal void AppendPage(Bitmap bmp, int xDpi, int yDpi)
        {
            int width = bmp.Width, height = bmp.Height;
            int[] px = Pixels.Read(bmp);
            bool grey = true, bilevel = true;
            for (int i = 0; i < px.Length && grey; i++)
            {
                int r = (px[i] >> 16) & 0xFF, g = (px[i] >> 8) & 0xFF, b = px[i] & 0xFF;
                if (r != g || g != b)
                    grey = false;
                else if (r != 0 && r != 255)
                    bilevel = false;
            }
            if (!grey)
                bilevel = false;

            int samples = grey ? 1 : 3;
            int bits = bilevel ? 1 : 8;
            int rowBytes = bilevel ? (width + 7) / 8 : width * samples;
            int rowsPerStrip = Math.Max(1, Math.Min(height, 65536 / Math.Max(1, rowBytes)));
            int strips = (height + rowsPerStrip - 1) / rowsPerStrip;

            using (var fs = new FileStream(_path, FileMode.Open, FileAccess.ReadWrite))
            using (var w = new BinaryWriter(fs))
            {
                fs.Seek(0, SeekOrigin.End);
                var offsets = new uint[strips];
                var counts = new uint[strips];
                var row = new byte[rowBytes];
                for (int s = 0; s < strips; s++)
                {
                    int y0 = s * rowsPerStrip, y1 = Math.Min(height, y0 + rowsPerStrip);
                    var raw = new byte[(y1 - y0) * rowBytes];
                    for (int y = y0; y < y1; y++)
                    {
                        Array.Clear(row, 0, row.Length);
                        for (int x = 0; x < width; x++)
                        {
                            int v = px[y * width + x];
                            if (bilevel)
                            {
                                // BlackIsZero: a set bit is white.
                                if ((v & 0xFF) != 0)
                                    row[x >> 3] |= (byte)(0x80 >> (x & 7));
                            }
                            else if (grey)
                                row[x] = (byte)(v & 0xFF);
                            else
                            {
                                row[x * 3] = (byte)((v >> 16) & 0xFF);
                                row[x * 3 + 1] = (byte)((v >> 8) & 0xFF);
                                row[x * 3 + 2] = (byte)(v & 0xFF);
                            }
                        }
                        Buffer.BlockCopy(row, 0, raw, (y - y0) * rowBytes, rowBytes);
                    }
                    byte[] packed = Lzw.Encode(raw);
                    offsets[s] = (uint)fs.Position;
                    counts[s] = (uint)packed.Length;
                    w.Write(packed);
                }
                Align(w);

                // Values that don't fit in an entry.
                uint bitsOffset = 0;
                if (samples == 3)
                {
                    bitsOffset = (uint)fs.Position;
                    w.Write((ushort)8); w.Write((ushort)8); w.Write((ushort)8);
                    Align(w);
                }
                uint xResOffset = (uint)fs.Position;
                w.Write((uint)Math.Max(1, xDpi)); w.Write(1u);
                uint yResOffset = (uint)fs.Position;
                w.Write((uint)Math.Max(1, yDpi)); w.Write(1u);
                uint stripOffsetsOffset = 0, stripCountsOffset = 0;
                if (strips > 1)
                {
                    stripOffsetsOffset = (uint)fs.Position;
                    foreach (var o in offsets) w.Write(o);
                    stripCountsOffset = (uint)fs.Position;
                    foreach (var c in counts) w.Write(c);
                }

                var entries = new List<uint[]>
                {
                    // tag, type (3 short, 4 long, 5 rational), count, value or offset
                    new uint[] { 254, 4, 1, 2 },
                    new uint[] { 256, 4, 1, (uint)width },
                    new uint[] { 257, 4, 1, (uint)height },
                    new uint[] { 258, 3, (uint)samples, samples == 3 ? bitsOffset : (uint)bits },
                    new uint[] { 259, 3, 1, 5 },
                    new uint[] { 262, 3, 1, grey ? 1u : 2u },
                    new uint[] { 273, 4, (uint)strips, strips > 1 ? stripOffsetsOffset : offsets[0] },
                    new uint[] { 277, 3, 1, (uint)samples },
                    new uint[] { 278, 4, 1, (uint)rowsPerStrip },
                    new uint[] { 279, 4, (uint)strips, strips > 1 ? stripCountsOffset : counts[0] },
                    new uint[] { 282, 5, 1, xResOffset },
                    new uint[] { 283, 5, 1, yResOffset },
                    new uint[] { 284, 3, 1, 1 },
                    new uint[] { 296, 3, 1, 2 }
                };
                uint ifd = (uint)fs.Position;
                w.Write((ushort)entries.Count);
                foreach (var e in entries)
                {
                    w.Write((ushort)e[0]);
                    w.Write((ushort)e[1]);
                    w.Write(e[2]);
                    if (e[1] == 3 && e[2] == 1)
                    {
                        w.Write((ushort)e[3]);
                        w.Write((ushort)0);
                    }
                    else
                        w.Write(e[3]);
                }
                long next = fs.Position;
                w.Write(0u);
                fs.Seek(_nextIfdPointer, SeekOrigin.Begin);
                w.Write(ifd);
                _nextIfdPointer = next;
            }
        }

        private static void Align(BinaryWriter w)
        {
            if ((w.BaseStream.Position & 1) != 0)
                w.Write((byte)0);
        }
    }

    /// <summary>TIFF's LZW (codes of 9 to 12 bits, most significant bit first, early change).</summary>
    internal static class Lzw
    {
        private const int Clear = 256, EndOfInformation = 257, FirstFree = 258;

        internal static byte[] Encode(byte[] data)
        {
            var output = new BitWriter();
            var table = new Dictionary<int, int>();
            int next = FirstFree;
            output.Write(Clear, 9);
            if (data.Length == 0)
            {
                output.Write(EndOfInformation, 9);
                return output.ToArray();
            }
            int prefix = data[0];
            for (int i = 1; i < data.Length; i++)
            {
                int k = data[i];
                int key = (prefix << 8) | k;
                if (table.TryGetValue(key, out int code))
                {
                    prefix = code;
                    continue;
                }
                output.Write(prefix, Width(next));
                table[key] = next++;
                if (next == 4094)
                {
                    output.Write(Clear, Width(next));
                    table.Clear();
                    next = FirstFree;
                }
                prefix = k;
            }
            output.Write(prefix, Width(next));
            next++;
            output.Write(EndOfInformation, Width(next));
            return output.ToArray();
        }

        // The reader is one table entry behind the writer and widens its codes one entry early.
        private static int Width(int next)
        {
            if (next < 512) return 9;
            if (next < 1024) return 10;
            if (next < 2048) return 11;
            return 12;
        }

        private sealed class BitWriter
        {
            private readonly MemoryStream _bytes = new MemoryStream();
            private int _buffer;
            private int _count;

            internal void Write(int code, int width)
            {
                _buffer = (_buffer << width) | code;
                _count += width;
                while (_count >= 8)
                {
                    _bytes.WriteByte((byte)(_buffer >> (_count - 8)));
                    _count -= 8;
                }
                _buffer &= (1 << _count) - 1;
            }

            internal byte[] ToArray()
            {
                if (_count > 0)
                {
                    _bytes.WriteByte((byte)(_buffer << (8 - _count)));
                    _count = 0;
                    _buffer = 0;
                }
                return _bytes.ToArray();
            }
        }
    }
}
