/*
 * Array-based binary min-heap ordered by node Count, used by HuffmanTree to pull the two lightest
 * nodes at each merge. The children of slot i sit at 2i+1 and 2i+2, and its parent at (i-1)/2.
 */
using System;

namespace Velnetix.Ehc.Core.Text
{
	/// <summary>
	/// MinHeap Summary
	/// </summary>
	internal class MinHeap
	{
		#region member
		private int currentSize;					// Number of elements in heap 
		private int maxSize;				       // heap元素个数
		private HuffmanTreeNode[] heapArray;		// Pointer to the heap array 
		#endregion

		#region construct method
		/// <summary>
		/// Heapifies the caller's array in place. maxSize is the given size, so insert fails once
		/// the heap is that full. A size of zero or less returns early and leaves the array null.
		/// </summary>
		public MinHeap(HuffmanTreeNode[] nodes, int size)		 // Constructor 
		{
			if(size<=0)
				return;

			heapArray = nodes; 
			maxSize	  = size;
			currentSize = nodes.Length;
			buildHeap();
		}

		public MinHeap(int size)		 // Constructor 
		{
			if(size<=0)
				return;

			currentSize = 0;
			maxSize	    = size;
			heapArray   = new HuffmanTreeNode[size]; 
		}
		#endregion

		#region helper method

		/// <summary>
		/// 建堆
		/// </summary>
		private void buildHeap()
		{
			// Starts at the last slot that has a child (slot 1 for five nodes) and sifts each slot
			// down, ending at slot 0.
			for(int i=currentSize/2-1;i>=0;i--)
				siftDown(i);
		}

		/// <summary>
		///insert
		/// </summary>
		public bool insert(HuffmanTreeNode node)
		{
			// Returns false when full; HuffmanTree removes two nodes before each insert, so the
			// heap stays under its limit.
			if(currentSize==maxSize)
				return false;

			heapArray[currentSize]=node;
			siftUp(currentSize++);
			return true;
		}
        /// <summary>
        /// 获取左结点
        /// </summary>
		private int getLeftPos(int pos)
		{
			return  pos*2+1;
		}
        /// <summary>
        /// 获取右结点
        /// </summary>
        /// <param name="pos">The parent</param>
		private int getRightPos(int pos)
		{
			return pos*2+2;
		}
        /// <summary>
        /// 获取父结点
        /// </summary>
		private int getParentPos(int pos)
		{
			return (pos-1)/2;
		}
        /// <summary>
        /// 向上调整堆
        /// </summary>
		private void siftUp(int position)
		{
			int temppos=position;
            HuffmanTreeNode temp=heapArray[temppos];

			// The strict comparison keeps a node below a parent of equal weight.
			while((temppos>0)&&(heapArray[getParentPos(temppos)].Count>temp.Count))
			{
                heapArray[temppos]=heapArray[getParentPos(temppos)];
				temppos=getParentPos(temppos);
			}
			heapArray[temppos]=temp;
		}

        /// <summary>
        /// 向下调整堆
        /// </summary>
		private void siftDown(int position)
		{
			int temppos=position;
			int leftPos=getLeftPos(temppos);
            HuffmanTreeNode temp = heapArray[temppos];
            //注意需先判断左结点
            while (leftPos < currentSize)
            {
                // The right child is chosen only when strictly lighter, so ties go left; the loop
                // stops once the lighter child is no lighter than the moving node.
                if (leftPos < currentSize - 1 && (heapArray[leftPos + 1].Count < heapArray[leftPos].Count))
                    leftPos++;
                if (heapArray[leftPos].Count >= temp.Count)
                    break;
                heapArray[temppos] = heapArray[leftPos];
                temppos = leftPos;
                leftPos = getLeftPos(temppos);
            }
			heapArray[temppos]=temp;						
		}

        private void swap(int pos1,int pos2)
        {
            HuffmanTreeNode temp;
            temp=heapArray[pos1];
            heapArray[pos1]=heapArray[pos2];
            heapArray[pos2]=temp;
        }
		#endregion
		#region operate
        /// <summary>
        /// remove the first element
        /// </summary>
		public HuffmanTreeNode removeMin()
		{
			if(currentSize==0)
				return null;

			// The minimum moves to the slot just past the new end and is returned from there; the
			// next insert overwrites that slot.
			swap(0,--currentSize);
            
            // With one node or none left, no sift is needed.
            if(currentSize>1)
				siftDown(0);					

            return heapArray[currentSize];
		}

		#endregion

		#region test method
		public void echoHeap()
		{
			
			for(int i=0;i<currentSize;i++)
				Console.Write(heapArray[i].Count+" ");
			Console.WriteLine();
		}
		#endregion

	}

}
