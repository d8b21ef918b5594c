/*
 * File helpers: reset attributes to Normal so that a file, or a folder with everything under it,
 * can be overwritten or deleted. They return false and give the message instead of throwing.
 */
using System;
using System.IO;

namespace calrivex.OpenSTAGE.Common
{
    public static class Functions
    {
        public static bool SetFileAttributesNORMAL(string path, ref string errMsg)
        {
            try
            {
                File.SetAttributes(path, FileAttributes.Normal);
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }

        public static bool SetDirAttributesNORMAL(string dir, ref string errMsg)
        {
            try
            {
                foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                }
                foreach (string sub in Directory.GetDirectories(dir, "*", SearchOption.AllDirectories))
                {
                    File.SetAttributes(sub, FileAttributes.Directory);
                }
                File.SetAttributes(dir, FileAttributes.Directory);
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }
    }
}
