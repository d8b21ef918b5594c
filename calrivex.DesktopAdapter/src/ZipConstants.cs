/*
 * Constants of the .dst archive and the error report that ZipFile uses when the archive cannot be
 * opened or read. CompressionMethod names the method byte stored in the leading header.
 */
using System.Windows.Forms;

#if DESKTOP_ADAPTER
namespace calrivex.DesktopAdapter
#else
namespace calrivex.OpenSTAGEAppPreseControl
#endif
{
    public static class ZipConstants
    {
        /// <summary>Size of the leading header: entry count (short) and method (byte).</summary>
        public const int SuperHeaderSize = 3;

        /// <summary>Size of a local header: dos time, size, compressed size (ints), name length
        /// (short) and the 16-byte checksum.</summary>
        public const int LocalHeaderSize = 30;

        public static void ShowError(string message)
        {
            System.Diagnostics.Trace.WriteLine("ZipFile: " + message);
            MessageBox.Show(message, "ZipFile", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    public static class CompressionMethod
    {
        /// <summary>Entry data is deflated (RFC 1951); any other method byte means stored.</summary>
        public const byte Deflated = 8;
    }
}
