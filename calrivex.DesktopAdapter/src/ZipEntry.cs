/*
 * Holds the metadata for one archive entry: a name with its byte length, uncompressed and
 * compressed sizes, a 16-byte crc array, and a last-modified time. The time is packed into a
 * single int in the DOS date/time layout. The DateTime property converts between that packed int
 * and System.DateTime. The constructor sets the time to now, so a fresh entry reads back a valid
 * date.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;

#if DESKTOP_ADAPTER
namespace calrivex.DesktopAdapter
#else
namespace calrivex.OpenSTAGEAppPreseControl
#endif
{
    /// <summary>This class represents an entry in a zip archive. This can be a file
    /// or a directory</summary>
    public class ZipEntry
    {
        #region Constructors

        /// <summary>Creates a zip entry with the given name.</summary>
        /// <param name="name">The name for this entry. Can include directory components.
        /// The convention for names is 'unix' style paths with relative names only.
        /// There are with no device names and path elements are separated by '/' characters. 
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Name passed is null</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Name length is bigger than 65535</exception>
        public ZipEntry(string name)
        {
            // A null name is rejected here with ArgumentNullException before reaching the Name
            // setter, which would throw ArgumentOutOfRangeException instead.
            if (name == null)
            {
                throw new ArgumentNullException();
            }

            // Set first because a packed value of zero has month 0 and day 0, which the DateTime
            // getter cannot turn into a date.
            DateTime = DateTime.Now;
            // An empty name is accepted here but ignored by the setter, leaving Name null and
            // NameLength 0.
            Name = name;
            size = 0;
            compressedSize = 0;
            // Sixteen bytes fixes the only length SetCrc will accept from then on.
            crc = new byte[16];
        }

        #endregion

        #region Properties

        /// <summary>
        /// Raw packed time; writing it directly skips every check, and a value with month or day 0
        /// makes the DateTime getter throw.
        /// </summary>
        public int DosTime
        {
            get { return dosTime; }
            set { dosTime = value; }
        }

        public short NameLength
        {
            get
            {
                return nameLength;
            }
            set
            {
                if (value > ushort.MaxValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
                nameLength = value;
            }
        }

        /// <summary>Gets/Sets the time of last modification of the entry.</summary>
        public DateTime DateTime
        {
            get
            {
                // Bit layout from low to high: seconds/2 in bits 0-4, minute in 5-10, hour in
                // 11-15, day in 16-20, month in 21-24, and years since 1980 in 25-31.
                int sec  = 2 * (dosTime & 31);
                int min  = (dosTime >> 5) & 63;
                int hrs  = (dosTime >> 11) & 31;
                int day  = (dosTime >> 16) & 31;
                int mon  = ((dosTime >> 21) & 15);
                int year = ((dosTime >> 25) & 127) + 1980;
                return new System.DateTime(year, mon, day, hrs, min, sec);
            }
            set
            {
                // Example: 14:30:47 packs into the low 16 bits as (14 << 11) | (30 << 5) | 23 and
                // reads back as 14:30:46, since only even seconds survive; the year is masked to 7
                // bits, so only 1980 through 2107 round-trip.
                DosTime = (((value.Year - 1980) & 127)  << 25) |
                (value.Month << 21) | 
                (value.Day << 16) |
                (value.Hour << 11) |
                (value.Minute << 5) |
                (value.Second >> 1);
            }
        }

        /// <summary>Gets the string name for this entry.</summary>
        /// <value>The string name for this entry.  This may include directory components</value>
        /// <remarks>
        /// The name can include directory components delimited by the '/' char.
        /// An empty name leaves the current name unchanged.
        /// </remarks>
        /// <exception cref="ArgumentOutOfRangeException">
        /// The name passed is null or longer than 65535
        /// </exception>
        public string Name
        {
            get { return name; }
            set
            {
                if ((value == null) || (value.Length > 0xffff))
                {
                    throw new ArgumentOutOfRangeException();
                }

                if (value.Length > 0)
                {
                    // Length is counted in UTF-16 bytes, two per char here, so "ab" gives 4.
                    int byteCount = Encoding.Unicode.GetBytes(value).Length;
                    if (byteCount > short.MaxValue)
                    {
                        throw new ArgumentOutOfRangeException();
                    }
                    name = value;
                    nameLength = (short)byteCount;
                }
            }
        }

        /// <summary>Gets/Sets the size of the uncompressed data.</summary>
        /// <returns>The size of the uncompressed data.</returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Size is not in the range 0..0xffffffffL
        /// </exception>
        public int Size
        {
            get
            {
                return size;
            }
            set
            {
                if (value > uint.MaxValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
                size = (int)value;
            }
        }

        /// <summary>Gets/Sets the size of the compressed data.</summary>
        /// <returns>The compressed entry size</returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Size is outside the range 0..0xffffffffL
        /// </exception>
        public int CompressedSize
        {
            get
            {
                return compressedSize;
            }
            set
            {
                if (value > 0xFFFFFFFF)
                {
                    throw new ArgumentOutOfRangeException();
                }
                compressedSize = (int)value;
            }
        }

        /// <summary>
        /// Get a byte array containing the crc
        /// </summary>
        /// <returns></returns>
        public byte[] GetCrc()
        {
            return crc;
        }

        /// <summary>
        /// Set a byte array containing the crc
        /// </summary>
        /// <param name="value"></param>
        /// <remarks>The array must have the same length as the current crc</remarks>
        public void SetCrc(byte[] value)
        {
            // A null value fails with NullReferenceException on value.Length before this check.
            if (value.Length != crc.Length)
            {
                throw new ArgumentOutOfRangeException();
            }
            // The caller's array is stored as is, not copied, and GetCrc returns that same array,
            // so changes made through either reference show in the entry.
            crc = value;
        }

        #endregion

        #region Instance Fields

        int size;
        int compressedSize;
        int dosTime;

        short nameLength;

        byte[] crc;        
        string name;
        #endregion
    }
}
