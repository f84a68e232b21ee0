using System.Drawing;

namespace KSzkol.Properties
{
    /// <summary>
    /// The button images of DodajTypSzkoleniaForm. Their art is missing, so each is a blank placeholder.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap add { get { return new Bitmap(16, 16); } }
        internal static Bitmap edit { get { return new Bitmap(16, 16); } }
        internal static Bitmap del { get { return new Bitmap(16, 16); } }
    }
}
