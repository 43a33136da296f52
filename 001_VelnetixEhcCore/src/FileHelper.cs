using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Velnetix.Ehc.Core
{
    /// <summary>
    /// 文件帮助类,主要用来检查文件的数字签名和MD5.
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// 最大处理的文件大小
        /// </summary>
        private const int MAX_FILESIZE = 100 * 1024 * 1024;//100M

        /// <summary>
        /// 检查文件的MD5值,所有文件必须小于100M.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="hashString"></param>
        /// <returns></returns>
        public static bool CheckMd5(string fileName, string hashString)
        {
            string currrentHashString = GetMd5(fileName);
            // An empty hash (missing or oversized file) always fails. Otherwise the comparison is
            // exact and case-sensitive, so the expected string must use the same hyphenated
            // uppercase form.
            return !String.IsNullOrEmpty(currrentHashString) && currrentHashString == hashString;
        }

        /// <summary>
        /// 获取文件的MD5值.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetMd5(string fileName)
        {
            if (File.Exists(fileName))
            {
                using (FileStream reader = File.OpenRead(fileName))
                {
                    // Files over MAX_FILESIZE (100 MB) are not hashed and give an empty string.
                    if (reader.Length <= FileHelper.MAX_FILESIZE)
                    {
                        byte[] buf = new byte[reader.Length];
                        reader.Read(buf, 0, buf.Length);
                        using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
                        {
                            byte[] hash = md5.ComputeHash(buf);
                            // BitConverter writes uppercase hex pairs joined by hyphens, 16 pairs
                            // for MD5, e.g. "0A-1B-...".
                            string hashString = BitConverter.ToString(hash);
                            return hashString;
                        }
                    }
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// 检查文件的数字签名.
        /// </summary>
        /// <param name="file"></param>
        /// <param name="issuer"></param>
        /// <param name="publicKey"></param>
        /// <returns></returns>
        public static bool CheckDigitalSinature(string file, string issuer, string publicKey)
        {
            if (String.IsNullOrEmpty(file))
                return false;
            try
            {
                // Throws for a file with no signature; the catch turns that into false.
                X509Certificate cert = X509Certificate.CreateFromSignedFile(file);
                if (cert == null)
                    return false;
                // The issuer comparison ignores case, but the public key must match
                // GetPublicKeyString's hex text exactly.
                return cert.Issuer.ToLower() == issuer.ToLower() && cert.GetPublicKeyString() == publicKey;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
