namespace Melnevik.Properties
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// The program's images, made in code: a blank lock mark and a plain pen cursor.
    /// </summary>
    internal static class Resources
    {
        /// <summary>The lock mark beside T4 and N2 while Sync is on (25 x 47).</summary>
        internal static Bitmap titled_3
        {
            get { return new Bitmap(25, 47); }
        }

        /// <summary>The pen cursor for drawing a cluster outline: a 32 x 32 one-bit cursor whose
        /// black nib line ends at the hot spot, bottom left.</summary>
        internal static Cursor MyPen
        {
            get
            {
                MemoryStream ms = new MemoryStream();
                BinaryWriter w = new BinaryWriter(ms);
                w.Write((short)0); w.Write((short)2); w.Write((short)1);
                w.Write((byte)32); w.Write((byte)32); w.Write((byte)2); w.Write((byte)0);
                w.Write((short)0); w.Write((short)31); w.Write(40 + 8 + 256); w.Write(22);
                w.Write(40); w.Write(32); w.Write(64); w.Write((short)1); w.Write((short)1);
                w.Write(0); w.Write(256); w.Write(0); w.Write(0); w.Write(2); w.Write(0);
                w.Write(0); w.Write(0x00FFFFFF);
                w.Write(new byte[128]);
                for (int y = 31; y >= 0; y--)
                    for (int b = 0; b < 4; b++)
                    {
                        int bits = 0xFF;
                        for (int x = 8 * b; x < 8 * b + 8; x++)
                            if (Math.Abs(x + y - 31) <= 1 && x < 24) bits &= ~(0x80 >> (x % 8));
                        w.Write((byte)bits);
                    }
                ms.Position = 0;
                return new Cursor(ms);
            }
        }
    }
}
