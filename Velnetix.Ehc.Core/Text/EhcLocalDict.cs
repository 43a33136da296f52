using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Velnetix.Ehc.Core.EhcAPI;

namespace Velnetix.Ehc.Core.Text
{
    /// <summary>
    /// The local (offline) dictionary: Dict\LocalDict.dat, .idx and .de as EncoderHelper.CompressByChar
    /// writes them, read once on the first lookup.
    /// <para>
    /// Each raw entry line lists its parts of speech, split by "||"; a part is its POS (without the
    /// dot, which the parsers add), "|" and its quick definition, whose pieces are split by "$$":
    /// <c>n|光$$光线$$灯||adj|明亮的$$轻的||v|点燃$$照亮</c>
    /// </para>
    /// </summary>
    public class EhcLocalDict
    {
        private const string DICT_FILE = "LocalDict.dat";
        private const string INDEX_FILE = "LocalDict.idx";
        private const string DECODER_FILE = "LocalDict.de";

        private static readonly string[] _posSeparator = new[] { "||" };

        public static readonly EhcLocalDict Instance = new EhcLocalDict();

        private readonly object _syncRoot = new object();
        /// <summary>Headword (lower-cased) to { bit offset, bit length } in the .dat.</summary>
        private Dictionary<string, int[]> _index;
        private byte[] _dict;
        private HuffmanDecoder _decoder;

        private EhcLocalDict()
        {
        }

        /// <summary>
        /// Looks the word up, trimmed and lower-cased as the index stores headwords. The result is
        /// always local; its LEX is null when the word is not in the dictionary.
        /// </summary>
        public RS GetEntry(string word)
        {
            Load();

            RS rs = new RS();
            rs.IsLocal = true;
            rs.OriginalQ = word;
            rs.Q = word.Trim().ToLower();

            int[] pos;
            if (_index.TryGetValue(rs.Q, out pos))
            {
                rs.LEX = new LEX();
                rs.LEX.C_DEF = ParseEntry(ReadEntry(pos[0], pos[1]));
            }
            return rs;
        }

        /// <summary>
        /// Decodes one entry the way EncoderHelper's DecoderTest does: only the bytes that hold its
        /// bits are copied, and Decode takes the bit offset within the first of them.
        /// </summary>
        private string ReadEntry(int comBit, int comLength)
        {
            int start = comBit / 8;
            int end = (comBit + comLength - 1) / 8;
            int byteCount = end - start + 1;

            byte[] buf = new byte[byteCount];
            Array.Copy(_dict, start, buf, 0, byteCount);
            return _decoder.Decode(buf, comBit, comLength);
        }

        private static SENS[] ParseEntry(string entry)
        {
            string[] parts = entry.Split(_posSeparator, StringSplitOptions.RemoveEmptyEntries);
            SENS[] sensArray = new SENS[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                int bar = parts[i].IndexOf('|');
                sensArray[i] = new SENS();
                sensArray[i].POS = parts[i].Substring(0, bar);
                sensArray[i].DEF = parts[i].Substring(bar + 1);
            }
            return sensArray;
        }

        private void Load()
        {
            lock (_syncRoot)
            {
                if (_index != null) return;

                // Application.StartupPath is the host exe's folder, which under a test runner is the
                // runner's own; the Core assembly's Location may be a shadow copy without the Dict
                // folder. The application base is the folder the files are copied to in both cases.
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dict");

                HuffmanDecoder decoder;
                using (FileStream decoderFile = new FileStream(Path.Combine(dir, DECODER_FILE), FileMode.Open, FileAccess.Read))
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    bf.Binder = new EncoderHelper.DecoderBinder();
                    decoder = (HuffmanDecoder)bf.Deserialize(decoderFile);
                }
                byte[] dict = File.ReadAllBytes(Path.Combine(dir, DICT_FILE));

                // Index lines are "headword bitlength"; an entry starts where the ones before it end.
                Dictionary<string, int[]> index = new Dictionary<string, int[]>();
                int comBit = 0;
                foreach (string line in File.ReadAllLines(Path.Combine(dir, INDEX_FILE), Encoding.UTF8))
                {
                    int space = line.LastIndexOf(' ');
                    int comLength = int.Parse(line.Substring(space + 1));
                    index[line.Substring(0, space)] = new int[] { comBit, comLength };
                    comBit += comLength;
                }

                _decoder = decoder;
                _dict = dict;
                _index = index;
            }
        }
    }
}
