/*
 * Keeps a small archive file open on one stream, with an in-memory list of the entries stored in
 * it. Both constructors open the stream, wrap it in a writer and a reader, and load the entry list
 * from the reader; the creating constructor first writes a leading header with an entry count of
 * zero. Entry positions are not stored. They are recomputed by starting at 3 and adding, for each
 * earlier entry, 30 bytes plus its name length and compressed size. Adding and removing go through
 * the writer and then rewrite the entry count in the headers, while extraction hands entries and
 * offsets to the reader.
 */
using System;
using System.IO;

#if DESKTOP_ADAPTER
namespace calrivex.DesktopAdapter
#else
namespace calrivex.OpenSTAGEAppPreseControl
#endif
{

    /// <summary>
    /// Close and Dispose close baseStream and set it to null; the reader and the writer are both
    /// built on that same stream.
    /// </summary>
    public class ZipFile : IDisposable
    {
        //A list that contains all the entries of the zip file
        private System.Collections.Generic.List<ZipEntry> zipEntries;

        //The reader of the zip file
        private ZipReader thisReader;

        //The writer of the zip file
        private ZipWriter thisWriter;

        //The base stream of the zip file
        private Stream baseStream;

        //The name of the zip file
        private string zipName;

        //Constructors

        // The constructor for creating a new ZipFile
        public ZipFile(string name, byte method, FileMode mode)
        {
            // On an IOException the error is shown and the exception is passed on to the caller.
            try
            {
                zipName = name;

                /*
                 * Filestreams stellen einen ByteStream dar, das mit Dateien auf dem Datenspeichermedium verknpft ist.
                 * Das FileStream-Objekt untersttzt synchrones und asynchrones Lesen und Schreiben
                 */
                baseStream = new FileStream(zipName, mode);

                thisWriter = new ZipWriter(baseStream);
                thisWriter.Method = method;
                // The header is written with an entry count of 0 before the reader is built, so
                // the reader parses the file with that header already in place.
                thisWriter.WriteSuperHeader(0, method);

                // The reader receives a backslash followed by the archive's file name without
                // extension; for docs\pack.zip this is \pack.
                string zone = Path.GetFileNameWithoutExtension(zipName); 
                zone = "\\" + zone;

                thisReader = new ZipReader(baseStream, zone);
                //Read the entries
                zipEntries = thisReader.GetAllEntries();
            }
            catch (IOException)
            {
                ZipConstants.ShowError("An IO error has occured");
                Close();
                throw;
            }
        }

        // The constructor for an existing ZipFile
        public ZipFile(string name)
        {
            try
            {
                zipName = name;
                // The stream is opened read-only, and the writer is still built on it so
                // CompressionMethod can report the method read from the archive.
                baseStream = new FileStream(zipName, FileMode.Open, FileAccess.Read);

                thisWriter = new ZipWriter(baseStream);
                
                string zone = Path.GetFileNameWithoutExtension(zipName);
                zone = "\\" + zone;

                thisReader = new ZipReader(baseStream, zone);

                //Read the entries
                zipEntries = thisReader.GetAllEntries();
                // The method is copied only after the entries are read, so the writer reports the
                // archive's own method.
                thisWriter.Method = thisReader.Method;
            }
            catch (IOException)
            {
                ZipConstants.ShowError("Error opening the file");
            }
            catch (ArgumentOutOfRangeException)
            {
                // An ArgumentOutOfRangeException while reading is reported as a damaged archive.
                ZipConstants.ShowError("Trying to read a corrupted xip file");
            }
        }

        //Public methods

        //Fetch the offset of an entry from the file.
        private long GetOffset(int index)
        {
            // An index equal to Count is still accepted, because Extract passes index + 1.
            if (index > zipEntries.Count)
                return -1;

            // The offset is the sum of the sizes of the local headers,
            // entry data and the local descriptors before
            // the local header of our entry
            long offset = 3;

            // The loop covers entries 0 to index - 2, so the result is the start of entry index -
            // 1, and Extract passes index + 1 to get the start of entry index. For Extract(2),
            // with earlier entries of name length 5 and size 100, then name length 8 and size 50,
            // the result is 3 + 135 + 88 = 226.
            for (int i = 0; i < index - 1; i++)
            {
                ZipEntry zEntry = zipEntries[i];
                offset += (30 + zEntry.NameLength + zEntry.CompressedSize);
            }

            return offset;
        }

        public void Add(string fileName, string relFileName)
        {
            // Both names are lowercased with the current UI culture, so the check ignores case
            // under that culture's rules.
            System.Globalization.CultureInfo cInfo = System.Threading.Thread.CurrentThread.CurrentUICulture;
            // Make sure we are never adding the archive in its self
            if (fileName.ToLower(cInfo).Equals(zipName.ToLower(cInfo)))
                return;

            //Set entry info, copied from file
            ZipEntry entry = new ZipEntry(relFileName);

            // The list and the header counts change only when the writer reports success, and the
            // new count is cast to short.
            if (thisWriter.Add(entry, fileName))
            {
                //Add new entry to our loaded vector
                zipEntries.Add(entry);

                //Update the count in every local header
                thisWriter.CloseHeaders((short)zipEntries.Count);
            }
        }

        public void Extract(int index, string path)
        {
            // Valid indexes run from 0 to Count - 1; anything else shows an error and extracts
            // nothing.
            if (index < 0 || index >= zipEntries.Count)
            {
                ZipConstants.ShowError("Argument out of rangeexception");
                return;
            }

            //Send the entry and its offset for extraction
            thisReader.Extract(zipEntries[index],
                GetOffset(index + 1), path);
        }

        public void ExtractAll(string path)
        {
            thisReader.ExtractAll(zipEntries, path);
        }

        public void Close()
        {
            if (baseStream != null)
                baseStream.Close();

            baseStream = null;
        }

        public System.Collections.Generic.List<ZipEntry> Entries
        {
            get
            {
                return zipEntries;
            }
        }

        public byte CompressionMethod()
        {
            return thisWriter.Method;
        }

        public int CheckFileExists(string fileName)
        {
            System.Globalization.CultureInfo cInfo = System.Threading.Thread.CurrentThread.CurrentUICulture;
            int index = -1;

            // index counts entries as they are visited, so the returned value is the entry's
            // position in Entries; names match ignoring case under the current UI culture, and -1
            // means no match.
            foreach (ZipEntry zEntry in zipEntries)
            {
                ++index;
                if (zEntry.Name.ToLower(cInfo).Equals(fileName.ToLower(cInfo)))
                    return index;
            }
            return -1;
        }

        private void DeleteEntryFromFile(int index)
        {
            //Calculate the offset for the entry with the index
            long offset = 3;
            //Add all offsets up untill the entry that we want to remove
            int i;
            // offset ends at the start of entry index, the same sum that Remove computes.
            for (i = 0; i < index; i++)
            {
                offset += (30 +
                zipEntries[i].NameLength +
                zipEntries[i].CompressedSize);
            }

            ZipEntry entry = zipEntries[index];

            //Calculate the amount of bytes we want to remove
            //based on the index we want to remove
            long oldOffset = 30 +
                            entry.NameLength + entry.CompressedSize;

            // Everything after the entry, from offset + oldOffset to the end, is read into one
            // buffer and written back at offset. With an entry starting at 226 and spanning 88
            // bytes in a 1000-byte file, shift is 686, those bytes move to 226, and the length
            // becomes 912.
            baseStream.Seek(offset + oldOffset, SeekOrigin.Begin);

            //Calculate the amount of bytes that must be shifted inside the
            //file
            long shift = (baseStream.Length - oldOffset - offset);

            byte[] buffer = new byte[(int)shift];
            //Read the headerSize bytes from the end of the file
            baseStream.Read(buffer, 0, (int)shift);

            baseStream.Seek(offset, SeekOrigin.Begin);
            //Write back the bytes
            baseStream.Write(buffer, 0, (int)shift);
            //Set new file headerSize
            baseStream.SetLength(baseStream.Length - oldOffset);
        }

        public void Remove(int index)
        {
            //Calculate the offset for the entry with the index
            long offset = 3;
            //Add all offsets up untill the entry that we want to remove
            int i;
            // Only the offset is computed here; the byte-level removal is left to the writer.
            for (i = 0; i < index; i++)
            {
                offset += (30 +
                zipEntries[i].NameLength +
                zipEntries[i].CompressedSize);
            }
            
            //Do the removal of the entry here.
            bool removed = thisWriter.Remove(offset, zipEntries[index]);

            // The entry leaves the list and the header counts are rewritten only on success.
            if (removed)
            {
                //Remove the entry from the vector index
                zipEntries.RemoveAt(index);

                //Update the nrOfEntries field in the local headers
                thisWriter.CloseHeaders((short)zipEntries.Count);
            }
        }

        /// <summary>
        /// Removes non-IDisposable Members
        /// There is no finalizer
        /// </summary>
        public void Dispose()
        {
            // Only the stream is closed; the reader and the writer get no separate cleanup here.
            Close();

        }

    }
}
