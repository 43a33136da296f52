/*
 * Checks FileHelper's MD5 helpers on a temp file before and after it is deleted. Also checks its
 * signature test on a copy of the Core assembly that is signed on the spot with command-line
 * tools, against an unsigned copy and a tampered one.
 */
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Velnetix.Ehc.Core;
using Xunit;

namespace Velnetix.Ehc.Tests
{
    public class FileHelperTests
    {
        [Fact]
        public void Md5OfAFileAndOfAMissingOne()
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, "hello");
                // The hash is expected as uppercase hex pairs joined by dashes; CheckMd5 compares
                // case-sensitively, so the lowercase form fails.
                const string hash = "5D-41-40-2A-BC-4B-2A-76-B9-71-9D-91-10-17-C5-92";
                Assert.Equal(hash, FileHelper.GetMd5(file));
                Assert.True(FileHelper.CheckMd5(file, hash));
                Assert.False(FileHelper.CheckMd5(file, hash.ToLower()));
                File.Delete(file);
                // A missing file hashes to an empty string, yet CheckMd5 still returns false when
                // handed that empty string.
                Assert.Equal(string.Empty, FileHelper.GetMd5(file));
                Assert.False(FileHelper.CheckMd5(file, string.Empty));
            }
            finally
            {
                // File.Delete does not throw for a file already gone, so this also covers the
                // early delete above.
                File.Delete(file);
            }
        }

        /// <summary>
        /// Runs a tool in dir and fails the test with its combined output when the exit code is
        /// nonzero.
        /// </summary>
        private static void Run(string dir, string tool, string args)
        {
            var psi = new ProcessStartInfo(tool, args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, tool + ": " + output);
            }
        }

        [Fact]
        public void DigitalSignatureOfASignedAndAnUnsignedFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                // A PE image to sign: a copy of the Core library.
                string file = Path.Combine(dir, "signed.dll"), unsigned = Path.Combine(dir, "unsigned.dll");
                File.Copy(typeof(FileHelper).Assembly.Location, file);
                File.Copy(file, unsigned);
                // Makes a self-signed (-r) certificate, so its issuer equals its subject; cert2spc
                // and signcode then sign signed.dll with that key.
                Run(dir, "makecert", "-n \"CN=Velnetix Test, O=Velnetix\" -r -sv test.pvk test.cer");
                Run(dir, "cert2spc", "test.cer test.spc");
                Run(dir, "signcode", "-spc test.spc -v test.pvk signed.dll");
                var cert = new X509Certificate(Path.Combine(dir, "test.cer"));
                // Content changed after signing, signature block kept.
                string tampered = Path.Combine(dir, "tampered.dll");
                byte[] image = File.ReadAllBytes(file);
                // Flipping the low bit of the middle byte changes the signed content while the
                // signature block stays in place.
                image[image.Length / 2] ^= 1;
                File.WriteAllBytes(tampered, image);

                // As the next rows show, the issuer match ignores case but the public key string
                // match does not.
                Assert.True(FileHelper.CheckDigitalSinature(file, cert.Issuer, cert.GetPublicKeyString()));
                Assert.True(FileHelper.CheckDigitalSinature(file, cert.Issuer.ToUpper(), cert.GetPublicKeyString()));
                Assert.False(FileHelper.CheckDigitalSinature(file, "CN=Someone Else", cert.GetPublicKeyString()));
                Assert.False(FileHelper.CheckDigitalSinature(file, cert.Issuer, cert.GetPublicKeyString().ToLower()));
                Assert.False(FileHelper.CheckDigitalSinature(unsigned, cert.Issuer, cert.GetPublicKeyString()));
                Assert.False(FileHelper.CheckDigitalSinature(tampered, cert.Issuer, cert.GetPublicKeyString()));
            }
            finally
            {
                // The recursive delete removes the certificate, key and image files together.
                Directory.Delete(dir, true);
            }
        }
    }
}
