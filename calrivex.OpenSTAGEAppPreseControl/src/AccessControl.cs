/*
 * Static helpers that mark a file or folder hidden, or add an allow rule granting FullControl to a
 * named account on a file or folder. Every helper catches and ignores all exceptions, so a missing
 * path, denied access or an unknown account name leaves the target unchanged and gives the caller
 * no signal.
 */
using System.IO;
using System.Security.AccessControl;

namespace calrivex.OpenSTAGEAppPreseControl
{
    public class AccessControl
    {
        /// <summary>
        /// 파일을 숨김파일로 한다
        /// </summary>
        /// <param name="targetFile">적용할 파일</param>
        public static void SetHiddenFile(string targetFile)
        {
            try
            {
                FileAttributes attributes = File.GetAttributes(targetFile);
                // OR-ing keeps the existing attributes and adds only Hidden.
                File.SetAttributes(targetFile, attributes | FileAttributes.Hidden);
            }
            catch { }
        }

        /// <summary>
        /// 디렉토리를 숨김디렉토리로 한다
        /// </summary>
        /// <param name="targetDir">적용할 디렉토리</param>
        public static void SetHiddenDir(string targetDir)
        {
            try
            {
                FileAttributes attributes = File.GetAttributes(targetDir);
                // File.GetAttributes and File.SetAttributes also accept directory paths.
                File.SetAttributes(targetDir, attributes | FileAttributes.Hidden);
            }
            catch { }
        }

        /// <summary>
        /// 파일에 쓰기 권한을 준다
        /// </summary>
        /// <param name="targetFile">적용할 파일</param>
        /// <param name="identitiy">권한받을 사용자</param>
        public static void SetAccessRuleFile(string targetFile, string identitiy)
        {
            try
            {
                // A missing file returns before any security lookup.
                if (!File.Exists(targetFile))
                    return;

                FileInfo fileInfo = new FileInfo(targetFile);
                FileSecurity fileSecurity = fileInfo.GetAccessControl();
                FileSystemAccessRule accRule = new FileSystemAccessRule(identitiy,
                                                FileSystemRights.FullControl,
                                                AccessControlType.Allow);
                // The rule is added to the ACL read from the file, so existing entries stay, and
                // nothing changes on disk until SetAccessControl writes the ACL back.
                fileSecurity.AddAccessRule(accRule);
                fileInfo.SetAccessControl(fileSecurity);

            }
            catch { }
        }

        /// <summary>
        /// 디렉토리에 쓰기 권한을 준다
        /// </summary>
        /// <param name="targetDirectory">적용할 디렉토리</param>
        /// <param name="identitiy">권한받을 사용자</param>
        public static void SetAccessRuleDir(string targetDirectory, string identitiy)
        {
            try
            {
                if (!Directory.Exists(targetDirectory))
                    return;

                DirectoryInfo dirInfo = new DirectoryInfo(targetDirectory);
                DirectorySecurity dirSecurity = dirInfo.GetAccessControl();

                // InheritanceFlags.None and PropagationFlags.None make the rule apply to the
                // directory itself only, not to the files or subfolders inside it.
                FileSystemAccessRule accRule = new FileSystemAccessRule(identitiy,
                                                    FileSystemRights.FullControl,
                                                    InheritanceFlags.None,
                                                    PropagationFlags.None,
                                                    AccessControlType.Allow);
                dirSecurity.AddAccessRule(accRule);
                dirInfo.SetAccessControl(dirSecurity);
            }
            catch { }
        }
    }
}
