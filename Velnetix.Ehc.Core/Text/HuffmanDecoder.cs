/*
 * Turns bit ranges packed by BitWriter back into characters or bytes, using the canonical Huffman
 * tables built by HuffmanEncoder. symbol[len] lists the characters with code length len in code
 * order, and firstcode[len] holds the smallest code of that length. Both decode methods read the
 * bits one by one and extend a code until it reaches a full length.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Velnetix.Ehc.Core.Text
{
    [Serializable()]
    public class HuffmanDecoder
   {
        private char[][] symbol;
        private int[] firstcode;

        public HuffmanDecoder(char[][] symbol,int[] firstcode)
        {
            this.symbol = symbol;
            this.firstcode = firstcode;
        }

        /// <summary>
        /// The parameterless constructor, with settable Symbol and Firstcode, lets the tables be
        /// filled after creation.
        /// </summary>
        public HuffmanDecoder() { 
        }

        public char[][] Symbol
        {
            set { this.symbol=value; }
            get { return this.symbol; }
        }

        public int[] Firstcode
        {
            set { firstcode = value; }
            get { return this.firstcode; }
        }

       /// <summary>
       /// 解压缩
       /// </summary>
       /// <param name="source">编码后的字节数组</param>
       /// <param name="begin">起始位位置</param>
       /// <param name="length">编码的位长度</param>
      public string  Decode(byte[] source, int begin, int length)
       {
           StringBuilder decodeBuilder = new StringBuilder();

           // One byte per bit. source[0] must be the byte holding bit begin, since only begin mod
           // 8 is used to find the first bit.
           byte[] byteSeq = new byte[length];

           int srcIndex = 0;
           int index = begin % 8;
           for (int i = 0; i < length; i++)
           {
               byteSeq[i] = (byte)(((source[srcIndex] >> (7 - index)) & 1));
               if (++index == 8)
               {
                   index = 0;
                   srcIndex++;
               }
           }

           // j is the current code length and code the value read so far; a value below
           // firstcode[j] is not yet a full code, so one more bit is added. With lengths a:1, b:2,
           // c:3, d:3, firstcode is 1,1,0: bits 01 read 0 (below 1), then 1 at length 2, which
           // gives symbol[2][0] = b.
           int j = 1, k = 0;
           while (k < length)
           {
               int code = byteSeq[k];
               while (code < firstcode[j])
               {
                   ++j;
                   if (++k < length)
                   {
                       code = code * 2 + byteSeq[k];
                   }
                   else
                   {
                      // Leftover bits that do not finish a code are dropped, and the text decoded
                      // so far is returned.
                      return decodeBuilder.ToString();
                   }
               }

               decodeBuilder.Append(symbol[j][code - firstcode[j]]);
               k++;
               j = 1;
           }
          
           return decodeBuilder.ToString();
       }

      /// <summary>
      /// 解压缩为字节
      /// </summary>
      /// <param name="source">编码后的字节数组</param>
      /// <param name="begin">起始位位置</param>
      /// <param name="length">编码的位长度</param>
      public byte[] DecodeByByte(byte[] source, int begin, int length)
      {
          List<byte> list = new List<byte>();

         byte[] byteSeq = new byte[length];

          int srcIndex = 0;
          int index = begin % 8;
          for (int i = 0; i < length; i++)
          {
              byteSeq[i] = (byte)(((source[srcIndex] >> (7 - index)) & 1));
              if (++index == 8)
              {
                  index = 0;
                  srcIndex++;
              }
          }

          int j = 1, k = 0;
         
          while (k < length)
          {
              int code = byteSeq[k];
              while (code < firstcode[j])
              {
                  ++j;
                  if (++k < length)
                  {
                      code = code * 2 + byteSeq[k];
                  }
                  else
                  {
                      return list.ToArray();
                  }
              }

              // Each symbol character is cast to a byte, keeping only its low eight bits.
              list.Add((byte)symbol[j][code - firstcode[j]]);
              k++;
              j = 1;
          }
          return list.ToArray();
      }
    }
}
