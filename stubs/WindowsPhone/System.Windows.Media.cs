// Stand-in for the phone's SDK (System.Windows.Media): only the members that the app and the emulator use.
namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }

        public override string ToString()
        {
            return "#" + A.ToString("X2") + R.ToString("X2") + G.ToString("X2") + B.ToString("X2");
        }
    }

    public enum Stretch
    {
        Fill
    }

    public abstract class ImageSource
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        // Reads the image from the app's folder: a missing file fails here.
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
            File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, uriSource.OriginalString.TrimStart('/')));
        }

        public Uri UriSource { get; }
    }
}
