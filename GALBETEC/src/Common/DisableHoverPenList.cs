/*
 * The pens whose hover is turned off in the pen list, kept as a set of serials and stored one serial
 * a line in DisableHoverPenList.txt in the per-user data folder (%APPDATA%\ixvono\GALBETEC). Load
 * replaces the set with the stored one, Save writes it back; both are quiet on I/O errors, like the
 * log file.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace GALBETEC.Common
{
    internal static class DisableHoverPenList
    {
        private static readonly HashSet<string> penIDs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        private static string FilePath
        {
            get
            {
                string dir = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ixvono"), "GALBETEC");
                return Path.Combine(dir, "DisableHoverPenList.txt");
            }
        }

        public static void Load()
        {
            lock (penIDs)
            {
                penIDs.Clear();
                try
                {
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            if (line.Trim().Length > 0) penIDs.Add(line.Trim());
                        }
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("DisableHoverPenList.Load:" + ex.Message);
                }
            }
        }

        public static void Save()
        {
            lock (penIDs)
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                    File.WriteAllLines(FilePath, new List<string>(penIDs).ToArray());
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("DisableHoverPenList.Save:" + ex.Message);
                }
            }
        }

        public static bool HasPenID(string penID)
        {
            lock (penIDs) return penID != null && penIDs.Contains(penID);
        }

        public static void AddPenID(string penID)
        {
            lock (penIDs) penIDs.Add(penID);
        }

        public static void RemovePenID(string penID)
        {
            lock (penIDs) penIDs.Remove(penID);
        }
    }
}
