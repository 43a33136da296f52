/*
 * Builds a canonical Huffman code from a table of per-character code lengths. It keeps both the
 * code for each character and the symbol and first-code tables that HuffmanDecoder needs.
 */
using System;
using System.Collections.Generic;

namespace Velnetix.Ehc.Core.Text
{
	/// <summary>
	/// HuffmanEncoder 对输入对码长表进行规范化,并创建编码表
	/// 码长表为压缩字典建立的时候生成的，codelength[i]，指第i个字符的编码长度
	/// 本类采用规范化的Huffman编码
	/// </summary>
	internal class HuffmanEncoder
	{	
        private Dictionary<char, int> m_codeLength;			//源编码长度
        private Dictionary<char, int> m_huffmanCode;			//编码
        private int m_maxLength;				//编码最大长度
        #region decoder params
        private char[][] m_symbol;
        private int[] m_firstCode;
        #endregion
		/// <param name="codeLength">编码长度表</param>
		public void Encode(Dictionary<Char, int> codeLength, int maxLength)
		{
			m_codeLength = codeLength;
            m_maxLength = maxLength;
            m_huffmanCode = new Dictionary<char, int>();
            GenerateHuffmanCode();
		}

        public void Encode(int[] codeLength, int maxLength)
        {
        }
		/// <summary>
		/// 编码实现函数
		/// </summary>
		public void GenerateHuffmanCode()
		{
			int i = 1;
			int k = m_maxLength;
			int[] lengthCount = new int[m_maxLength + 1]; //对应长度的字符个数
			int[] nextCode = new int[m_maxLength + 1];//保存下一个编码
			m_firstCode = new int[m_maxLength + 1];//保存对应长度的编码起始值
            m_symbol = new char[m_maxLength + 1][];//对应解码二维数组

            foreach (KeyValuePair<char, int> pair in m_codeLength)
				lengthCount[pair.Value]++;
			for ( i = 1; i < lengthCount.Length; ++i )
			{
				m_symbol[i] = new char[lengthCount[i]];
			}

			// Codes are numbered from the longest length upward: the longest starts at 0, and each
			// shorter length starts at half the value just past the longer codes. Lengths a:1,
			// b:2, c:3, d:3 give firstCode[3]=0, [2]=(0+2)/2=1 and [1]=(1+1)/2=1, so c=000, d=001,
			// b=01 and a=1.
			m_firstCode[k] = 0;
			nextCode[k] = 0;

			for(i=k-1;i>0;i--)
			{
                m_firstCode[i] = (m_firstCode[i + 1] + lengthCount[i + 1]) / 2;
				nextCode[i] = m_firstCode[i];
			}

			foreach (KeyValuePair<char, int> pair in m_codeLength)
			{
				// Within one length, codes follow the dictionary's enumeration order, and the
				// symbol table stores each character at its code minus firstCode.
				m_huffmanCode.Add(pair.Key, nextCode[pair.Value]);
				m_symbol[pair.Value][nextCode[pair.Value] - m_firstCode[pair.Value]] = pair.Key;
				nextCode[pair.Value]++;
			}
			
		}
		
		public Dictionary<char, int> GetHuffmanCodeTable()
		{
			return m_huffmanCode;
		}

        public char[][] GetSymbol()
        {
            return m_symbol;
        }

        public int[] GetFirstCode()
        {
            return m_firstCode;
        }
	}
}
