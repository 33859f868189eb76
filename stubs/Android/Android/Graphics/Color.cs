// Stand-in for the Android device: a packed ARGB colour.
namespace Android.Graphics
{
    public readonly struct Color
    {
        public Color(int argb) => Argb = argb;

        public Color(byte r, byte g, byte b, byte a) => Argb = (a << 24) | (r << 16) | (g << 8) | b;

        public int Argb { get; }

        public byte A => (byte)(Argb >> 24);
        public byte R => (byte)(Argb >> 16);
        public byte G => (byte)(Argb >> 8);
        public byte B => (byte)Argb;

        public int ToArgb() => Argb;

        public override string ToString() => "#" + ((uint)Argb).ToString("X8");
    }
}
