/*
 * Node of the Huffman tree. A leaf holds a character and its weight; a merged node holds two
 * children and their summed weight, and leaves Content at '\0'.
 */
namespace Velnetix.Ehc.Core.Text
{
	/// <summary>
	/// HuffmanTreeNode Summary
	/// </summary>
	internal class HuffmanTreeNode
	{
		#region member
		private HuffmanTreeNode lChild;	//左结点
		private HuffmanTreeNode rChild;	//右结点
		private int count;				//权重
		private char content;			//内容
		#endregion

		#region properties
		public HuffmanTreeNode LChild
		{
			get
			{
				return lChild;
			}
			set
			{
				lChild	= value;
			}
		}

		public HuffmanTreeNode RChild
		{
			get
			{
				return rChild;
			}
			set
			{
				rChild	= value;
			}
		}

		public int Count
		{
			get
			{
				return count;
			}
			set
			{
				count	= value;
			}
		}

        public char Content
		{
			get
			{
				return content;
			}
			set
			{
				content	= value;
			}
		}


		#endregion properties

	}

}
