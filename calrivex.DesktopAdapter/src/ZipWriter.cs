/*
 * Writes the .dst archive that ZipFile keeps open: a 3-byte leading header (entry count as a
 * short, then the method byte) followed by one block per entry, each a 30-byte local header
 * (dos time, size, compressed size, name length, 16-byte MD5 of the data), the name in UTF-16
 * and the data, deflated when the method is CompressionMethod.Deflated.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

#if DESKTOP_ADAPTER
namespace calrivex.DesktopAdapter
#else
namespace calrivex.OpenSTAGEAppPreseControl
#endif
{
    public class ZipWriter
    {
        private Stream baseStream;

        public ZipWriter(Stream stream)
        {
            baseStream = stream;
        }

        public byte Method { get; set; }

        public void WriteSuperHeader(short count, byte method)
        {
            baseStream.Seek(0, SeekOrigin.Begin);
            BinaryWriter bw = new BinaryWriter(baseStream);
            bw.Write(count);
            bw.Write(method);
            bw.Flush();
        }

        /// <summary>Appends the file as a new entry and fills the entry's sizes and checksum.</summary>
        public bool Add(ZipEntry entry, string fileName)
        {
            try
            {
                byte[] data = File.ReadAllBytes(fileName);
                byte[] stored = data;
                if (Method == CompressionMethod.Deflated)
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (DeflateStream ds = new DeflateStream(ms, CompressionMode.Compress, true))
                        {
                            ds.Write(data, 0, data.Length);
                        }
                        stored = ms.ToArray();
                    }
                }
                using (MD5 md5 = MD5.Create())
                {
                    entry.SetCrc(md5.ComputeHash(data));
                }
                entry.DateTime = File.GetLastWriteTime(fileName);
                entry.Size = data.Length;
                entry.CompressedSize = stored.Length;

                baseStream.Seek(0, SeekOrigin.End);
                BinaryWriter bw = new BinaryWriter(baseStream);
                bw.Write(entry.DosTime);
                bw.Write(entry.Size);
                bw.Write(entry.CompressedSize);
                bw.Write(entry.NameLength);
                bw.Write(entry.GetCrc());
                bw.Write(Encoding.Unicode.GetBytes(entry.Name));
                bw.Write(stored);
                bw.Flush();
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>Rewrites the entry count in the leading header.</summary>
        public void CloseHeaders(short count)
        {
            baseStream.Seek(0, SeekOrigin.Begin);
            BinaryWriter bw = new BinaryWriter(baseStream);
            bw.Write(count);
            bw.Flush();
        }

        /// <summary>Cuts the entry's block, starting at offset, out of the archive.</summary>
        public bool Remove(long offset, ZipEntry entry)
        {
            try
            {
                long blockSize = ZipConstants.LocalHeaderSize + entry.NameLength + entry.CompressedSize;
                long tail = baseStream.Length - offset - blockSize;
                byte[] buffer = new byte[tail];
                baseStream.Seek(offset + blockSize, SeekOrigin.Begin);
                baseStream.Read(buffer, 0, buffer.Length);
                baseStream.Seek(offset, SeekOrigin.Begin);
                baseStream.Write(buffer, 0, buffer.Length);
                baseStream.SetLength(baseStream.Length - blockSize);
                baseStream.Flush();
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
