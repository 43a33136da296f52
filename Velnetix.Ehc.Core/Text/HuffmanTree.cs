/*
 * Builds a Huffman tree from character weights using MinHeap and reports each leaf's depth as that
 * character's code length. buildTree must run first. getCodeLength or GetCharCodeLength then walks
 * the tree and sets the maximum length, which GetMaxLength only reads afterwards. The codes
 * themselves come from HuffmanEncoder, so this tree is used only for lengths.
 */
using System;
using System.Collections.Generic;

namespace Velnetix.Ehc.Core.Text
{	
	/// <summary>
	/// HuffMan树。目前由于该树是建立在0~255编码范围内的，最优情况下为每个结点在编码表的下标即为该结点的内容。
	/// 主要对数组出现的次数进行输入，从而可以到的对应内容的编码。主要传回的是各个码的长度，因为编码采用的是规范化的
	/// 编码，因此无须再记录编码表。
	/// </summary>
	internal class HuffmanTree
	{
		private HuffmanTreeNode root;
		/// <summary>
		/// Code lengths indexed by character value, filled by getCodeLength after the array
		/// overload of buildTree.
		/// </summary>
		private int[] codeLength;
        private Dictionary<char, int> charCodeLength;
		/// <summary>
		/// Never reset, so it keeps the largest length seen across every traversal of this
		/// instance.
		/// </summary>
		private int maxLength;
		#region Initialize
		/// <summary>
		/// int数组允许传入各个字符出现的权
		/// </summary>
		public void buildTree(int[] source)
		{
			HuffmanTreeNode newNode,firstNode,secondNode;
			// In the array form, character i gets weight source[i], and zero weights are included
			// as leaves.
			HuffmanTreeNode[] nodes=new HuffmanTreeNode[source.Length];
			codeLength=new int[source.Length];
			int i;
			HuffmanTreeNode temp;

			for(i=0;i<source.Length;i++)
			{
				temp=new HuffmanTreeNode();
				temp.Content=(char)i;
				temp.Count=source[i];
				nodes[i]=temp;
			}
			MinHeap heap=new MinHeap(nodes,source.Length);
			// n leaves need n-1 merges. Each merge takes the two lightest nodes and puts back
			// their parent, and the last parent made is the root. With one leaf, no merge runs and
			// root stays null.
			for(int j=1;j<source.Length;j++)
			{
				newNode=new HuffmanTreeNode();
				firstNode=heap.removeMin();
				secondNode=heap.removeMin();
				MergeNode(firstNode,secondNode,newNode);

				if(!heap.insert(newNode))
					Console.WriteLine("insert node error");
				root=newNode;
			}
		}

        public void buildTree(System.Collections.Generic.Dictionary<char, int> source)
        {
            HuffmanTreeNode newNode, firstNode, secondNode;
            HuffmanTreeNode[] nodes = new HuffmanTreeNode[source.Count];
            charCodeLength = new System.Collections.Generic.Dictionary<char, int>();
            int i = 0;
            HuffmanTreeNode temp;

            // Leaf order follows the dictionary's enumeration order, which sets the starting heap
            // layout and so how equal weights are ordered.
            foreach (var par in source)
            {
                temp = new HuffmanTreeNode();
                temp.Content = par.Key;
                temp.Count = par.Value;
                nodes[i++] = temp;
            }

            MinHeap heap = new MinHeap(nodes, source.Count);
            for (int j = 1; j < source.Count; j++)
            {
                newNode = new HuffmanTreeNode();
                firstNode = heap.removeMin();
                secondNode = heap.removeMin();
                
                MergeNode(firstNode, secondNode, newNode);

                if (!heap.insert(newNode))
                    Console.WriteLine("insert node error");
                root = newNode;
            }
        }

		/// <summary>
		/// 将两个结点信息相加，组装成父结点信息
		/// </summary>
		/// <param name="first">权重小的第一个</param>
		/// <param name="second">权重小的第二个</param>
		/// <param name="parent">父结点，用于保存结果的</param>
		private void MergeNode(HuffmanTreeNode first, HuffmanTreeNode second, HuffmanTreeNode parent)
		{
			// The lighter node becomes the left child. Every merged node has both children, which
			// is why the walks test only LChild to find leaves.
			parent.LChild=first;
			parent.RChild=second;
			parent.Count  =first.Count + second.Count;
			
		}
		#endregion

		#region Recursion

		/// <summary>
		/// 中序遍历
		/// </summary>
		/// <param name="rootNode">中序遍历的树的起点结点</param>
		/// <param name="length">从根部传下来的码长</param>
		private void InOrderArray(HuffmanTreeNode rootNode,int length)
		{
			if(rootNode!=null)
			{
				InOrderArray(rootNode.LChild,length+1);	

				//if this node is leaf,then add length and count to code
				if(rootNode.LChild==null)
				{
					codeLength[rootNode.Content]=length;
					if(length>maxLength)
						maxLength=length;
				}
				
				InOrderArray(rootNode.RChild,length+1);
			}
		}

        private void InOrderDict(HuffmanTreeNode rootNode, int length)
        {
            if (rootNode != null)
            {
                InOrderDict(rootNode.LChild, length + 1);

                //if this node is leaf,then add length and count to code
                if (rootNode.LChild == null)
                {
                    // Add throws on a duplicate key, so GetCharCodeLength can run only once per
                    // buildTree; buildTree creates a new dictionary.
                    charCodeLength.Add(rootNode.Content,length);
                    if (length > maxLength)
                        maxLength = length;
                }

                InOrderDict(rootNode.RChild, length + 1);
            }
        }

        private void InOrderEchoCode(HuffmanTreeNode rootNode, string code)
        {
            if (rootNode != null)
            {
                InOrderEchoCode(rootNode.LChild, code + "0");

                // Prints each tree path, left as 0 and right as 1. Merged nodes keep Content '\0'
                // and are skipped, as is a leaf for character 0. These paths are not the canonical
                // codes.
                if (rootNode.Content != 0)
                {
                    Console.WriteLine(rootNode.Content + " " + code);
                }

                InOrderEchoCode(rootNode.RChild, code + "1");
            }
        }

		#endregion

		#region get codelength
		public int[] getCodeLength()
		{
			InOrderArray(root,0);

			return codeLength;
		}

        public Dictionary<char, int> GetCharCodeLength()
        {
            InOrderDict(root, 0);

            return charCodeLength;

        }
		#endregion

		#region public
		
		public int GetMaxLength()
		{
			return maxLength;
		}
		#endregion

	}
}
