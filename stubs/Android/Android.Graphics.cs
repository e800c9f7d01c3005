// Stand-in for Android.Graphics of Xamarin.Android: a bitmap holds the encoded picture it was decoded from; nothing is drawn.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
        private readonly byte[] _data;

        internal Bitmap(byte[] data) { _data = data; }

        /// <summary>Nothing is drawn here, so the picture keeps its size.</summary>
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => src;

        /// <summary>Nothing is held outside the managed heap here, so nothing is freed.</summary>
        public void Recycle() { }

        /// <summary>Writes the picture, as it was encoded, to the stream.</summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            stream.Write(_data, 0, _data.Length);
            return true;
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            private CompressFormat() { }

            public static readonly CompressFormat Jpeg = new CompressFormat();
            public static readonly CompressFormat Png = new CompressFormat();
        }
    }

    public static class BitmapFactory
    {
        private static readonly byte[][] Signatures =
        {
            new byte[] { 0x89, 0x50, 0x4E, 0x47 }, new byte[] { 0xFF, 0xD8, 0xFF }, new byte[] { 0x47, 0x49, 0x46, 0x38 },
            new byte[] { 0x42, 0x4D }, new byte[] { 0x52, 0x49, 0x46, 0x46 },
        };

        /// <summary>The picture in the file; null when the file is missing or holds no PNG, JPEG, GIF, BMP or WebP picture.</summary>
        public static Bitmap DecodeFile(string pathName) => File.Exists(pathName) ? Decode(File.ReadAllBytes(pathName)) : null;

        /// <summary>As DecodeFile; null when only the bounds are asked for. The sample size changes nothing, as nothing is drawn.</summary>
        public static Bitmap DecodeFile(string pathName, Options opts) => opts.InJustDecodeBounds ? null : DecodeFile(pathName);

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => Decode(data.Skip(offset).Take(length).ToArray());

        private static Bitmap Decode(byte[] data) =>
            Signatures.Any(signature => data.Length >= signature.Length && data.Take(signature.Length).SequenceEqual(signature)) ? new Bitmap(data) : null;

        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public byte[] InTempStorage { get; set; }
        }
    }

    public struct Color
    {
        private readonly int _argb;

        public Color(int argb) { _argb = argb; }

        public static Color Transparent => new Color(0);

        /// <summary>A #RRGGBB or #AARRGGBB colour.</summary>
        public static Color ParseColor(string colorString)
        {
            if (colorString == null || colorString[0] != '#' || (colorString.Length != 7 && colorString.Length != 9)
                || !uint.TryParse(colorString.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint value))
                throw new ArgumentException("Unknown color");
            return new Color((int)(colorString.Length == 7 ? value | 0xFF000000 : value));
        }

        public int ToArgb() => _argb;
    }

    [Flags]
    public enum PaintFlags { StrikeThruText = 16 }
}
