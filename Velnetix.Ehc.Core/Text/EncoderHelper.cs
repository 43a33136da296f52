/*
 * Compresses a line-based dictionary file with a canonical Huffman code over its characters.
 * CompressByChar counts characters, builds a HuffmanTree to get per-character code lengths, and
 * has HuffmanEncoder turn those lengths into codes. It then writes a packed bit stream, a new
 * index giving each entry's bit length, and a serialized HuffmanDecoder. The dictionary and index
 * files are read line by line in step, so line n of the index names the entry on line n of the
 * dictionary. DecoderTest reads those three outputs back and compares each decoded entry with the
 * raw text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.Serialization;

namespace Velnetix.Ehc.Core.Text
{
    public class EncoderHelper
    {
        /// <summary>
        /// Extensions for the three outputs; each output keeps the base name and folder of its
        /// input file.
        /// </summary>
        private const string COM_DICT_EXTENT = ".dat";
        private const string COM_INDEX_EXTENT = ".idx";
        private const string DECODER_EXTENT = ".de";

        private Encoding DEFAULT_COMPRESSED_FILE_ENCODING = Encoding.ASCII;
        #region public
        public void CompressByChar(string rawDictFile, Encoding rawDictFileEncoding, string rawIndexFile,Encoding rawIndexFileEncoding,string[] splitToken,bool validateDecoder)
        {
            // For example, dict.txt gives dict.dat and dict.de, and the index gets .idx beside the
            // raw index file.
            string dictOutPath = Path.Combine(Path.GetDirectoryName(rawDictFile), Path.GetFileNameWithoutExtension(rawDictFile) + COM_DICT_EXTENT);
            string indexOutPath = Path.Combine(Path.GetDirectoryName(rawIndexFile), Path.GetFileNameWithoutExtension(rawIndexFile) + COM_INDEX_EXTENT);
            string decoderPath = Path.Combine(Path.GetDirectoryName(rawDictFile), Path.GetFileNameWithoutExtension(rawDictFile) + DECODER_EXTENT);

            HuffmanTree huffmanTree = new HuffmanTree();
            HuffmanEncoder encoder = new HuffmanEncoder();

            Dictionary<Char, int> dict = GetCharCount(rawDictFile, rawDictFileEncoding);
            Console.WriteLine("compute huffman code.........");
            huffmanTree.buildTree(dict);
            Dictionary<char, int> codeLength = huffmanTree.GetCharCodeLength();
            // GetMaxLength is read after GetCharCodeLength because the tree sets its maximum only
            // during that traversal.
            int maxLength = huffmanTree.GetMaxLength();

            // The encoder keeps the symbol and first-code tables it builds here; SerializeDecoder
            // later reads them from this same instance.
            encoder.Encode(codeLength, maxLength);

            Dictionary<char, int> huffmanCode = encoder.GetHuffmanCodeTable();

            Console.WriteLine("Write compression file.........");
            GenerateCompressionFile(huffmanCode, codeLength, rawDictFile, rawDictFileEncoding, rawIndexFile, rawIndexFileEncoding, dictOutPath, indexOutPath);
            Console.WriteLine("Serializing decoder.....");
            SerializeDecoder(decoderPath, encoder);           
        }
        
        public Encoding DefaultCompresedFileEncoding
        {
            get { return DEFAULT_COMPRESSED_FILE_ENCODING; }
            set { DEFAULT_COMPRESSED_FILE_ENCODING = value; }
        }
        #endregion

        private void GenerateCompressionFile(Dictionary<char, int> huffmanCode, Dictionary<char, int> codeLength,
          string rawDictFile, Encoding rawDictFileEncoding, string rawIndexFile, Encoding rawIndexFileEncoding, string dictOutPath, string indexOutPath)
        {
            // Starts at 400000 bytes and doubles as needed. Entries are packed back to back with
            // no byte alignment, so each entry starts at the sum of the bit lengths before it.
            BitWriter dictWriter = new BitWriter(400000);
            TextReader indexReader = new StreamReader(rawIndexFile, rawIndexFileEncoding);
            TextReader dictReader = new StreamReader(rawDictFile, rawDictFileEncoding);
            StringBuilder indexBuilder = new StringBuilder();
            string line = string.Empty;

            try
            {
                // Each index line pairs with the next dictionary line; if the dictionary has fewer
                // lines, rawText is null and rawText.Length throws.
                while ((line = indexReader.ReadLine()) != null)
                {
                    // The key is trimmed and lowercased before it goes into the new index.
                    line = line.Trim().ToLower();
                    string rawText = dictReader.ReadLine();
                    int length = 0;

                    for (int i = 0; i < rawText.Length; i++)
                    {
                        // Every character here has a code, because GetCharCount counted the same
                        // file with only line breaks removed, and ReadLine never returns line
                        // breaks.
                        length += codeLength[rawText[i]];
                        dictWriter.Write(huffmanCode[rawText[i]], codeLength[rawText[i]]);
                    }

                    // The line format is key, space, bit count, CRLF; DecoderTest splits each line
                    // with splitToken to read the count back.
                    indexBuilder.AppendFormat("{0} {1}\r\n", line, length);
                }
            }
            finally
            {
                indexReader.Close();
                dictReader.Close();
            }

            // Files are written only after both readers close, so an exception in the loop leaves
            // no output.
            File.WriteAllBytes(dictOutPath, dictWriter.GetBufferData());
            File.WriteAllText(indexOutPath, indexBuilder.ToString(), rawIndexFileEncoding);
        }
        private Dictionary<char, int> GetCharCount(string rawDictPath, Encoding rawDictEncoding)
		{
			if(!File.Exists(rawDictPath))
				throw new FileNotFoundException(rawDictPath);

			// Line breaks are stripped so they get no code and add no weight to the tree.
			string content=File.ReadAllText(rawDictPath,rawDictEncoding).Replace("\r","").Replace("\n","");

			char[] buf=content.ToCharArray();
			Dictionary<char, int> dict=new Dictionary<char,int>();

			foreach(char b in buf)
			{
				if (dict.ContainsKey(b))					
					dict[b] += 1;
            	else		
					dict.Add(b, 1);
			}

			return dict;
		}

        private void SerializeDecoder(string decoderPath, HuffmanEncoder encoder)
        {
            // Only the canonical tables are saved, since they are enough to decode without the
            // tree.
            HuffmanDecoder decoder = new HuffmanDecoder(encoder.GetSymbol(), encoder.GetFirstCode());
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            // FileMode.Create replaces any earlier decoder file at this path.
            FileStream fs = new FileStream(decoderPath, FileMode.Create);
            bf.Serialize(fs, decoder);
            fs.Close();
        }

        private void DecoderTest(char[] source, Encoding rawDictEncoding, string indexInPath, string indexOutPath,
            Encoding indexEncoding, string dictOutPath, string decoderPath, string[] splitToken)
        {
            Console.WriteLine("validate decoder...");
            // The raw text becomes bytes in the dictionary encoding, and the raw index's second
            // column is used as a byte count into them, so rawBit is a byte offset.
            byte[] rawSource = rawDictEncoding.GetBytes(source);
            StreamReader comIndexReader = new StreamReader(indexOutPath, indexEncoding);
            StreamReader rawIndexReader = new StreamReader(indexInPath, indexEncoding);
            byte[] comSource = File.ReadAllBytes(dictOutPath);

            FileStream decoderFile = new FileStream(decoderPath, FileMode.Open, FileAccess.Read);
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            bf.Binder = new DecoderBinder();
            HuffmanDecoder decoder = (HuffmanDecoder)bf.Deserialize(decoderFile);
            decoderFile.Close();

            System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();
            int comBit = 0;
            int rawBit = 0;
            string line = string.Empty;
            List<string> wrongWords = new List<string>();
            int totalCount = 0;
            int rightCount = 0;
            watch.Start();
            while ((line = comIndexReader.ReadLine()) != null)
            {
                string[] comIndexLine = line.Split(splitToken, StringSplitOptions.None);
                // Bit length of this entry, read from the second field after splitting with
                // splitToken.
                int comLength = int.Parse(comIndexLine[1]);

                // Copies only the bytes that hold the entry: bits 10 to 29 (comBit 10, length 20)
                // cover bytes 1 to 3, so byteCount = 3.
                int end = (comBit + comLength - 1) / 8;
                int start = comBit / 8;
                int byteCount = end - start + 1;

                byte[] buf = new byte[byteCount];
                Array.Copy(comSource, start, buf, 0, byteCount);
                string rawline = rawIndexReader.ReadLine();

                string[] rawIndexLine = rawline.Split(splitToken, StringSplitOptions.None);
                int rawLength = int.Parse(rawIndexLine[1]);

                byte[] rawBuff = new byte[rawLength];
                Array.Copy(rawSource, rawBit, rawBuff, 0, rawLength);
                string rawDefinition = rawDictEncoding.GetString(rawBuff);
                rawBit += rawLength;

                // Decode gets comBit but uses only comBit mod 8, since buf starts at the byte
                // holding the entry's first bit.
                string defintion = decoder.Decode(buf, comBit, comLength);
                totalCount++;

                if (rawDefinition == defintion)
                {
                    rightCount++;
                }
                else
                {
                    wrongWords.Add(comIndexLine[0]);
                }

                // Adding the bit length finds the next entry, matching how GenerateCompressionFile
                // packed them.
                comBit += comLength;
            }
            watch.Stop();
            foreach (string str in wrongWords)
            {
                Console.WriteLine(str);
            }
            Console.WriteLine(string.Format("Total time:{0} ms\tTotal words:{1}\tRight words{2}", watch.ElapsedMilliseconds, totalCount, rightCount));

            comIndexReader.Close();
            rawIndexReader.Close();
        }

        /// <summary>
        /// Set as the formatter's binder so that deserialization resolves only HuffmanDecoder and
        /// the three array types it holds; any other type name raises SerializationException.
        /// </summary>
        internal sealed class DecoderBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(HuffmanDecoder).FullName) return typeof(HuffmanDecoder);
                if (typeName == typeof(char[][]).FullName) return typeof(char[][]);
                if (typeName == typeof(char[]).FullName) return typeof(char[]);
                if (typeName == typeof(int[]).FullName) return typeof(int[]);
                throw new SerializationException("Unexpected type in decoder file: " + typeName);
            }
        }
       
    }

}
