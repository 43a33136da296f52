/*
 * Packs variable-length bit codes into a byte array, most significant bit first, and grows the
 * array as needed.
 */
using System;

namespace Velnetix.Ehc.Core.Text
{
    /// <summary>
    /// 位相关的操作类，因为编码得到的是32byte的整数，所有得到数据后需写成位的形式
    /// </summary>
    internal class BitWriter
    {
        private byte[] data;

        private int byteIndex;

        private int bitIndex;

        public BitWriter(int size)
        {
            this.data = new byte[size];
        }

        /// <summary>
        /// 获取最终编码的byte流长度
        /// </summary>
        public int GetByteIndex()
        {
            // Counts only full bytes; a partly filled last byte is left out here but included by
            // GetBufferData.
            return this.byteIndex;
        }

        /// <summary>
        /// 将值的低位按从高到低的顺序写入位流
        /// </summary>
        /// <param name="value"></param>
        /// <param name="length">位长度</param>
        public void  Write(int value,int length)
        {
        	// Collects the low length bits of value, least significant first, so the loop below
        	// can emit them from high to low. For example, value 5 with length 3 on an empty
        	// writer gives bits 101, and byte 0 becomes 0xA0.
        	byte[] temp=new byte[length];
			
			for(int i=0;i<length;i++)
			{
				temp[i]=(byte)(value&1);
				value>>=1;
			}



			for(int i=length-1;i>=0;i--)
			{
				// OR works here because every byte starts at zero and each bit position is written
				// once.
				data[byteIndex]|=(byte)(temp[i]<<(7-bitIndex));

				if(++bitIndex>7)
				{
					bitIndex=0;
					byteIndex++;

					// The array doubles as soon as byteIndex reaches its end, so the byte at
					// byteIndex always exists for the next bit and for GetBufferData.
					if(byteIndex==data.Length)
					{
						byte[] newBuf=new byte[data.Length*2];
						Array.Copy(data,newBuf,data.Length);
						data=newBuf;
					}
				}
			}
        }

        public byte[] GetBufferData()
        {
            int length = byteIndex;
            if (bitIndex > 0)
            {
                length++;
            }
            byte[] ret = new byte[length];
            Array.Copy(data, ret, length);
            return ret;
        }
    }
        
}
