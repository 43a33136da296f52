using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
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
                // GetPublicKeyString's hex text exactly; the signature must also hold for the file
                // as it is now.
                return cert.Issuer.ToLower() == issuer.ToLower() && cert.GetPublicKeyString() == publicKey && CheckSignedHash(file);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks the signer's signature over the signed content, and that the hash in that content
        /// is the file's Authenticode hash: the PE image less its checksum, the certificate table
        /// entry and the certificate table itself.
        /// </summary>
        private static bool CheckSignedHash(string file)
        {
            byte[] image = File.ReadAllBytes(file);
            int optionalHeader = BitConverter.ToInt32(image, 0x3c) + 24;
            int checksum = optionalHeader + 64;
            int certEntry = optionalHeader + (BitConverter.ToUInt16(image, optionalHeader) == 0x20b ? 112 : 96) + 4 * 8;
            int certTable = BitConverter.ToInt32(image, certEntry);
            int certSize = BitConverter.ToInt32(image, certEntry + 4);

            // The table's first entry: a length, a revision and a type, then the PKCS #7 blob.
            byte[] blob = new byte[BitConverter.ToInt32(image, certTable) - 8];
            Array.Copy(image, certTable + 8, blob, 0, blob.Length);
            SignedCms cms = new SignedCms();
            cms.Decode(blob);
            cms.CheckSignature(true);

            using (HashAlgorithm hash = HashAlgorithm.Create(cms.SignerInfos[0].DigestAlgorithm.FriendlyName))
            {
                hash.TransformBlock(image, 0, checksum, null, 0);
                hash.TransformBlock(image, checksum + 4, certEntry - checksum - 4, null, 0);
                hash.TransformBlock(image, certEntry + 8, certTable - certEntry - 8, null, 0);
                hash.TransformFinalBlock(image, certTable + certSize, image.Length - certTable - certSize);
                // The signed content ends with the digest's octets.
                byte[] content = cms.ContentInfo.Content;
                byte[] signedHash = new byte[hash.HashSize / 8];
                Array.Copy(content, content.Length - signedHash.Length, signedHash, 0, signedHash.Length);
                return BitConverter.ToString(hash.Hash) == BitConverter.ToString(signedHash);
            }
        }
    }
}
