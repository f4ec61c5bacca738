// Part of the camera stand-in: writes the recorded frames as an MJPEG AVI (RIFF 'AVI ', one video
// stream, each frame a JPEG '00dc' chunk, with an 'idx1' index), which common players open.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace GarmeBex
{
    public class AviWriter
    {
        private readonly BinaryWriter _w;
        private readonly List<KeyValuePair<long, int>> _index = new List<KeyValuePair<long, int>>();
        private long _moviPos, _framesPos, _lengthPos;

        public AviWriter(string fileName, int width, int height, int frameRate)
        {
            _w = new BinaryWriter(File.Create(fileName));
            Fourcc("RIFF"); _w.Write(0); Fourcc("AVI ");
            Fourcc("LIST"); _w.Write(4 + 64 + 12 + 64 + 48); Fourcc("hdrl");

            Fourcc("avih"); _w.Write(56);
            _w.Write(1000000 / frameRate); _w.Write(0); _w.Write(0);
            _w.Write(0x10);                                 // AVIF_HASINDEX
            _framesPos = _w.BaseStream.Position; _w.Write(0);
            _w.Write(0); _w.Write(1); _w.Write(width * height * 3);
            _w.Write(width); _w.Write(height); _w.Write(new byte[16]);

            Fourcc("LIST"); _w.Write(4 + 64 + 48); Fourcc("strl");
            Fourcc("strh"); _w.Write(56);
            Fourcc("vids"); Fourcc("MJPG"); _w.Write(0); _w.Write(0); _w.Write(0);
            _w.Write(1); _w.Write(frameRate); _w.Write(0);  // scale, rate, start
            _lengthPos = _w.BaseStream.Position; _w.Write(0);
            _w.Write(width * height * 3); _w.Write(-1); _w.Write(0);
            _w.Write((short)0); _w.Write((short)0); _w.Write((short)width); _w.Write((short)height);

            Fourcc("strf"); _w.Write(40);                   // BITMAPINFOHEADER
            _w.Write(40); _w.Write(width); _w.Write(height); _w.Write((short)1); _w.Write((short)24);
            Fourcc("MJPG"); _w.Write(width * height * 3); _w.Write(new byte[16]);

            Fourcc("LIST"); _w.Write(0);
            _moviPos = _w.BaseStream.Position;
            Fourcc("movi");
        }

        public void AddFrame(Bitmap frame)
        {
            using (var ms = new MemoryStream())
            {
                frame.Save(ms, ImageFormat.Jpeg);
                _index.Add(new KeyValuePair<long, int>(_w.BaseStream.Position - _moviPos, (int)ms.Length));
                Fourcc("00dc"); _w.Write((int)ms.Length); ms.WriteTo(_w.BaseStream);
                if (ms.Length % 2 == 1) _w.Write((byte)0);
            }
        }

        public void Close()
        {
            long moviEnd = _w.BaseStream.Position;
            Fourcc("idx1"); _w.Write(_index.Count * 16);
            foreach (var entry in _index)
            {
                Fourcc("00dc"); _w.Write(0x10); _w.Write((int)entry.Key); _w.Write(entry.Value);   // AVIIF_KEYFRAME
            }
            long end = _w.BaseStream.Position;
            Patch(4, (int)(end - 8));
            Patch(_moviPos - 4, (int)(moviEnd - _moviPos));
            Patch(_framesPos, _index.Count);
            Patch(_lengthPos, _index.Count);
            _w.Close();
        }

        private void Fourcc(string code)
        {
            _w.Write(Encoding.ASCII.GetBytes(code));
        }

        private void Patch(long pos, int value)
        {
            _w.BaseStream.Position = pos;
            _w.Write(value);
        }
    }
}
