/*
 * Stores the metadata of one archive entry: its name and the name's byte length, uncompressed and
 * compressed sizes, a 16-byte checksum and a date and time packed into a single int. The DateTime
 * property converts between a DateTime and that packed DosTime value, and setting Name also
 * refreshes NameLength. The constructor stamps the current time and sets an empty checksum, so an
 * entry is usable before any setter runs.
 */
using System;
using System.Text;

namespace calrivex.OpenSTAGEAppPreseControl
{
    public class ZipEntry
    {
        private int size;
        private int compressedSize;
        /// <summary>
        /// Packed fields: bits 0-4 seconds/2, 5-10 minute, 11-15 hour, 16-20 day, 21-24 month,
        /// 25-31 year minus 1980.
        /// </summary>
        private int dosTime;
        private short nameLength;
        private byte[] crc;
        private String name;

        /// <summary>
        /// Creates a new entry with the given name.
        /// </summary>
        /// <param name="name">the name of the entry</param>
        /// <exception cref="ArgumentNullException">if name == null</exception>
        public ZipEntry(String name)
        {
            if (name == null)
            {
                throw new ArgumentNullException();
            }
            DateTime = DateTime.Now;
            Name = name;
            this.size = 0;
            this.compressedSize = 0;
            // SetCrc only accepts arrays of this same length, so every checksum must be 16 bytes.
            this.crc = new byte[16];
        }

        
        /// <summary>
        /// Gets or sets the compressed dos time of the ZipEntry
        /// </summary>
        public int DosTime
        {
            get { return dosTime; }
            set { dosTime = value; }
        }

        /// <summary> 
        /// Gets or sets the size of the name of the ZipEntry.
        /// </summary>
        public Int16 NameLength
        {
            get { return nameLength; }
            set
            {
                if ((ushort)value > ushort.MaxValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
                nameLength = value;
            }
        }

        /// <summary>
        /// Because seconds are stored halved, odd seconds are lost, and a packed value with month
        /// or day 0 (such as DosTime 0) makes the DateTime constructor throw.
        /// </summary>
        public DateTime DateTime
        {
            get
            {
                int sec = 2 * (dosTime & 0x1f);
                int min = (dosTime >> 5) & 0x3f;
                int hrs = (dosTime >> 11) & 0x1f;
                int day = (dosTime >> 16) & 0x1f;
                int mon = ((dosTime >> 21) & 0xf);
                int year = ((dosTime >> 25) & 0x7f) + 1980;
                return new DateTime(year, mon, day, hrs, min, sec);
            }
            set
            {
                // Example: 2011-03-15 10:30:45 packs 31<<25, 3<<21, 15<<16, 10<<11, 30<<5 and
                // 45>>1=22, and reading it back gives second 44. Only 7 bits of the year are kept,
                // which covers 1980 to 2107.
                DosTime = (value.Year - 1980 & 127) << 25 | value.Month << 21 | value.Day << 16 | value.Hour << 11 | value.Minute << 5 | value.Second >> 1;
            }
        }
        public String Name
        {
            get
            {
                return name;
            }
            set
            {
                if (value == null || value.Length > 0xffff)
                {
                    throw new ArgumentOutOfRangeException();
                }

                // An empty name leaves both name and nameLength unchanged, so a constructor called
                // with "" leaves Name null.
                if (value.Length != 0)
                {
                    // NameLength holds the UTF-16 byte count, not the character count; for
                    // example, "abc" gives 6.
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
        /// <summary>
        /// Gets or sets the size of the uncompressed data.
        /// </summary>
        public int Size
        {
            get
            {
                return size;
            }
            set
            {
                if ((uint)value > uint.MaxValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
                size = value;
            }
        }

        /// <summary>
        /// Gets or sets the size of the compressed data.
        /// </summary>
        public int CompressedSize
        {
            get
            {
                return compressedSize;
            }
            set
            {
                if ((uint)value > uint.MaxValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
                compressedSize = value;            
            }
        }
        public byte[] GetCrc()
        {
            // The cast does not copy, so the caller gets the stored array itself and changes to it
            // alter this entry.
            return (byte[])crc;
        }
        public void SetCrc(byte[] value)
        {
            if (value.Length != crc.Length)
            {
                throw new ArgumentOutOfRangeException();
            }
            crc = value;
        }
    }
}
