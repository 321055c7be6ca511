namespace Melnevik.Properties
{
    using System.Drawing;

    /// <summary>
    /// The program's images: blank placeholders of the sizes the windows use.
    /// </summary>
    internal static class Resources
    {
        /// <summary>The lock mark beside T4 and N2 while Sync is on (25 x 47).</summary>
        internal static Bitmap titled_3
        {
            get { return new Bitmap(25, 47); }
        }

        /// <summary>The icon whose handle makes the pen cursor for drawing a cluster outline.</summary>
        internal static Icon MyPen
        {
            get { return Icon.FromHandle(new Bitmap(32, 32).GetHicon()); }
        }
    }
}
