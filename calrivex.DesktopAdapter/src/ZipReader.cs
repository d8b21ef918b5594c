/*
 * Reads the .dst archive that ZipWriter writes: the leading header gives the entry count and the
 * method, then each entry block is a local header, the UTF-16 name and the (deflated) data.
 * A truncated or inconsistent archive raises ArgumentOutOfRangeException, which ZipFile reports
 * as a corrupted file; ExtractAll then throws InvalidDataException, as ZipFile found no entries
 * (null). zone is the archive's name as ZipFile passes it ("\" + name).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

#if DESKTOP_ADAPTER
namespace calrivex.DesktopAdapter
#else
namespace calrivex.OpenSTAGEAppPreseControl
#endif
{
    public class ZipReader
    {
        private Stream baseStream;
        private string zone;
        private byte method;

        public ZipReader(Stream stream, string zone)
        {
            baseStream = stream;
            this.zone = zone;
        }

        public byte Method
        {
            get { return method; }
        }

        public List<ZipEntry> GetAllEntries()
        {
            List<ZipEntry> entries = new List<ZipEntry>();
            baseStream.Seek(0, SeekOrigin.Begin);
            BinaryReader br = new BinaryReader(baseStream);
            short count = BitConverter.ToInt16(ReadBytes(br, 2), 0);
            method = ReadBytes(br, 1)[0];
            for (int i = 0; i < count; i++)
            {
                ZipEntry entry = ReadLocalHeader(br);
                long next = baseStream.Position + entry.CompressedSize;
                if (next > baseStream.Length)
                {
                    throw new ArgumentOutOfRangeException(zone);
                }
                baseStream.Seek(next, SeekOrigin.Begin);
                entries.Add(entry);
            }
            return entries;
        }

        public void Extract(ZipEntry entry, long offset, string path)
        {
            baseStream.Seek(offset, SeekOrigin.Begin);
            BinaryReader br = new BinaryReader(baseStream);
            ReadLocalHeader(br);
            byte[] stored = ReadBytes(br, entry.CompressedSize);
            byte[] data = stored;
            if (method == CompressionMethod.Deflated)
            {
                data = new byte[entry.Size];
                using (DeflateStream ds = new DeflateStream(new MemoryStream(stored), CompressionMode.Decompress))
                {
                    int read = 0;
                    while (read < data.Length)
                    {
                        int n = ds.Read(data, read, data.Length - read);
                        if (n <= 0)
                        {
                            throw new ArgumentOutOfRangeException(zone);
                        }
                        read += n;
                    }
                }
            }
            string target = Path.Combine(path.TrimEnd('\\', '/'), entry.Name);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.WriteAllBytes(target, data);
            File.SetLastWriteTime(target, entry.DateTime);
        }

        public void ExtractAll(List<ZipEntry> entries, string path)
        {
            if (entries == null)
            {
                throw new InvalidDataException("The archive could not be read.");
            }
            long offset = ZipConstants.SuperHeaderSize;
            foreach (ZipEntry entry in entries)
            {
                Extract(entry, offset, path);
                offset += ZipConstants.LocalHeaderSize + entry.NameLength + entry.CompressedSize;
            }
        }

        private ZipEntry ReadLocalHeader(BinaryReader br)
        {
            byte[] header = ReadBytes(br, ZipConstants.LocalHeaderSize);
            int dosTime = BitConverter.ToInt32(header, 0);
            int size = BitConverter.ToInt32(header, 4);
            int compressedSize = BitConverter.ToInt32(header, 8);
            short nameLength = BitConverter.ToInt16(header, 12);
            if (size < 0 || compressedSize < 0 || nameLength <= 0)
            {
                throw new ArgumentOutOfRangeException(zone);
            }
            byte[] crc = new byte[16];
            Array.Copy(header, 14, crc, 0, 16);
            ZipEntry entry = new ZipEntry(Encoding.Unicode.GetString(ReadBytes(br, nameLength)));
            entry.DosTime = dosTime;
            entry.Size = size;
            entry.CompressedSize = compressedSize;
            entry.SetCrc(crc);
            return entry;
        }

        private static byte[] ReadBytes(BinaryReader br, int count)
        {
            byte[] b = br.ReadBytes(count);
            if (b.Length != count)
            {
                throw new ArgumentOutOfRangeException("count");
            }
            return b;
        }
    }
}
