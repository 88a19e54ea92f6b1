/*
 * Orders data points by ascending y for non-generic sorts. A null or non-point argument raises
 * InvalidCastException, and NaN compares equal to every value.
 */
using System;
using System.Collections;

namespace com.ralvedor.math.datamodel
{
	
	internal class YComparator : IComparer
	{
		
		public YComparator()
		{
		}
		
		public virtual int Compare(System.Object o1, System.Object o2)
		{
			if ((!(o1 is ScalarDatapoint1d)) || (!(o2 is ScalarDatapoint1d)))
				throw new System.InvalidCastException();
			
			ScalarDatapoint1d point1 = (ScalarDatapoint1d) o1;
			ScalarDatapoint1d point2 = (ScalarDatapoint1d) o2;
			
			double response1 = point1.getY();
			double response2 = point2.getY();
			
			if (response1 < response2)
				return - 1;
			else if (response1 > response2)
				return 1;
			else
				return 0;
		}
	}
}
