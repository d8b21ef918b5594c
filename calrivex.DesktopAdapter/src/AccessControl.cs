/*
 * Static helpers that add the Hidden attribute to a file or directory, or grant an account an
 * allow FullControl rule on one. Each swallows every exception, so callers get no signal of
 * failure.
 */
using System.IO;
using System.Security.AccessControl;

namespace calrivex.DesktopAdapter
{
	public class AccessControl
	{
        public static void SetHiddenFile(string targetFile)
        {
            try
            {
                FileAttributes attributes = File.GetAttributes(targetFile);
                // Existing attributes are ORed with Hidden, so flags such as read-only or system
                // are kept.
                File.SetAttributes(targetFile, attributes | FileAttributes.Hidden);
            }
            catch
            {
            }
        }
        public static void SetHiddenDir(string targetDir )
        {
            try
            {
                // File.GetAttributes and File.SetAttributes also accept a directory path, so this
                // works the same way as SetHiddenFile.
                FileAttributes attributes = File.GetAttributes(targetDir);
                File.SetAttributes(targetDir, attributes | FileAttributes.Hidden);
            }
            catch
            {
            }
        }
        public static void SetAccessRuleFile(string targetFile, string identitiy)
        {
            try
            {
                if (!File.Exists(targetFile))
                {
                    //指定ファイルが存在しない
                    return;
                }

                FileInfo fi = new FileInfo(targetFile);
                // The current ACL is read, the rule is merged in, and the whole ACL is written
                // back, so existing entries are kept.
                FileSecurity fs = fi.GetAccessControl();

                //指定アカウントへのアクセス許可を作成する
                FileSystemAccessRule rule = new FileSystemAccessRule(identitiy, FileSystemRights.FullControl, AccessControlType.Allow);
                //セキュリティ規則に追加する
                fs.AddAccessRule(rule);

                fi.SetAccessControl(fs);
            }
            catch
            {
            }
        }
        public static void SetAccessRuleDir(string targetDirectory, string identitiy)
        {
            try
            {
                if (!Directory.Exists(targetDirectory))
                {
                    //指定ディレクトリが存在しない
                    return;
                }

                DirectoryInfo di = new DirectoryInfo(targetDirectory);
                DirectorySecurity ds = di.GetAccessControl();

                //指定アカウントへのアクセス許可を作成する
                FileSystemAccessRule rule = new FileSystemAccessRule(identitiy, FileSystemRights.FullControl, InheritanceFlags.None,PropagationFlags.None ,AccessControlType.Allow);
                //セキュリティ規則に追加する
                ds.AddAccessRule(rule);

                di.SetAccessControl(ds);
            }
            catch
            {
            }
        }
    }
}
