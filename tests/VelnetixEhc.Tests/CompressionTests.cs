/*
 * Runs a full round trip through EncoderHelper.CompressByChar. The test writes definition and
 * headword files to a fresh temp folder and compresses them. It then reads back the bit stream
 * (dict.dat), one "headword length" line per entry (dict.idx) and the serialized HuffmanDecoder
 * (dict.de). Each entry is decoded at a running bit offset and compared with its source text. The
 * theory covers two paths: character decoding of mixed Unicode, and byte decoding of ASCII.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Velnetix.Ehc.Core.Text;
using Xunit;

namespace Velnetix.Ehc.Tests
{
    public class CompressionTests
    {
        // Lets only the decoder and its array fields out of the .de file, as EncoderHelper's own check does.
        private class DecoderBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // First throws on any other type name, so the .de file can only produce these four
                // types.
                return new[] { typeof(HuffmanDecoder), typeof(char[][]), typeof(char[]), typeof(int[]) }.First(t => t.FullName == typeName);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CompressedEntriesDecodeBackToTheirText(bool asciiByByte)
        {
            // The headwords carry spaces and capitals on purpose; the index is expected to hold
            // them trimmed and lower-cased. None contains an inner space, because the space is
            // also the index's field separator.
            string[] heads = asciiByByte
                ? new[] { "Apple", "long", "Zebra" }
                : new[] { "Apple", " Bank ", "中国", "ZEBRA" };
            string[] defs = asciiByByte
                // The long line (about 480 KB compressed) makes the writer grow past its first 400000-byte buffer.
                ? new[] { "n. a round fruit$$apple tree", string.Concat(Enumerable.Repeat("abcdefghijklmnop", 60000)), "n. striped horse" }
                : new[] { "n. 苹果$$apple (fruit)", "n. 银行；河岸$$vt. 存款", "n. 中国，China$$【地】中华", "n. 斑马" };
            Encoding enc = Encoding.UTF8;
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                string rawDict = Path.Combine(dir, "dict.txt"), rawIndex = Path.Combine(dir, "dict.hw");
                // One definition per CRLF line, in the same order as the headwords.
                File.WriteAllText(rawDict, string.Join("\r\n", defs), enc);
                File.WriteAllText(rawIndex, string.Join("\r\n", heads) + "\r\n", enc);
                string[] splitToken = { " " };

                new EncoderHelper().CompressByChar(rawDict, enc, rawIndex, enc, splitToken, false);

                byte[] comSource = File.ReadAllBytes(Path.Combine(dir, "dict.dat"));
                string[] idx = File.ReadAllLines(Path.Combine(dir, "dict.idx"), enc);
                HuffmanDecoder decoder;
                using (FileStream fs = File.OpenRead(Path.Combine(dir, "dict.de")))
                    decoder = (HuffmanDecoder)new BinaryFormatter { Binder = new DecoderBinder() }.Deserialize(fs);

                Assert.Equal(heads.Select(h => h.Trim().ToLower()), idx.Select(l => l.Split(splitToken, StringSplitOptions.None)[0]));
                // Entries are packed back to back in bits with no byte padding, so each one starts
                // where the last ended.
                int comBit = 0;
                for (int i = 0; i < idx.Length; i++)
                {
                    int comLength = int.Parse(idx[i].Split(splitToken, StringSplitOptions.None)[1]);
                    // Example: comBit 13 and comLength 20 give start 1 and end 32/8 = 4. That is 4
                    // bytes covering bits 8 to 39, and the absolute comBit is passed along with
                    // them.
                    int start = comBit / 8, end = (comBit + comLength - 1) / 8;
                    byte[] buf = new byte[end - start + 1];
                    Array.Copy(comSource, start, buf, 0, buf.Length);
                    string text = asciiByByte
                        ? Encoding.ASCII.GetString(decoder.DecodeByByte(buf, comBit, comLength))
                        : decoder.Decode(buf, comBit, comLength);
                    Assert.Equal(defs[i], text);
                    comBit += comLength;
                }
                // The stream holds exactly the total bits rounded up to whole bytes; 13 bits, for
                // example, would be 2 bytes.
                Assert.Equal((comBit + 7) / 8, comSource.Length);
            }
            finally
            {
                // Runs even when an assertion fails, so the temp folder is always removed.
                Directory.Delete(dir, true);
            }
        }
    }
}
