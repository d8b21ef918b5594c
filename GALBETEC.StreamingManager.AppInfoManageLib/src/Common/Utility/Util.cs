/*
 * Two static helpers. One reads a string value from a fixed settings subkey under a registry root
 * the caller passes in. The other tests whether a four-part, dot-separated address fits a pattern
 * in which any whole part may be "*". AppInfoManager uses the first to find its data file, and
 * ApplicationInfo.getAppInf uses the second as its fallback after exact matching fails.
 */
using System;

using Microsoft.Win32;

namespace GALBETEC.StreamingManager.AppInfoManageLib.Common.Utility
{
    public static class Util
    {
        /// <summary>
        /// レジストリから文字列を取得する
        /// </summary>
        /// <param name="regKey">[親]レジストリキー</param>
        /// <param name="strField">取得したい文字列の入った項目</param>
        public static string loadRegistryString(RegistryKey regKey, string strField)
        {
            // Stays empty when the subkey is missing, and Convert.ToString turns a missing value
            // (null) into an empty string too, so callers only need to test Length.
            string result = "";

            // The subkey path is relative to regKey. OpenSubKey opens it read-only and returns
            // null when it does not exist. The using block closes only the subkey, not regKey.
            using (RegistryKey keys = regKey.OpenSubKey(@"Software\IXVONO\GALBETEC\settings"))
            {
                if (keys != null)
                {
                    object val = keys.GetValue(strField);
                    // Non-string values such as DWORDs come back as their ToString text.
                    result = Convert.ToString(val);
                }
            }
            return result;
        }

        // アドレスが曖昧一致しているか
        public static bool isPartialEquals(string paperAddress, string infoAddress)
        {

            // Split is called on both arguments, so neither may be null.
            char c = '.';
            // Only a whole part equal to "*" is a wildcard, and only in infoAddress; "1*", or a
            // "*" in paperAddress, must match literally.
            string starStr = "*"; //ワイルドカードに使う文字列

            //ページアドレスをSplit
            string[] paperAdrs = paperAddress.Split(c);

            //リソースアドレスをSplit
            string[] infoAdrs = infoAddress.Split(c);

            //Split数が同じでない、または4つでない場合は一致しない
            if (paperAdrs.Length != infoAdrs.Length ||
                infoAdrs.Length != 4)
            {
                // Example: "10.0.5" has three parts and never matches, not even against "*.*.*.*".
                return false;
            }

            // 曖昧比較
            // 3桁目の確認
            if ((paperAdrs[3] == infoAdrs[3]) || (infoAdrs[3] == starStr))
            {
                // 2桁目の確認
                if ((paperAdrs[2] == infoAdrs[2]) || (infoAdrs[2] == starStr))
                {
                    // 1桁目の確認
                    if ((paperAdrs[1] == infoAdrs[1]) || (infoAdrs[1] == starStr))
                    {
                        // 0桁目の確認
                        if ((paperAdrs[0] == infoAdrs[0]) || (infoAdrs[0] == starStr))
                        {
                            return true;
                        }
                    }
                }
            }
            return false; //マッチしなかった
        }

    }
}
