/*
 * Orders data points by ascending x for non-generic sorts such as the one in
 * IsMeanOfDatasetMonotonic. A null or non-point argument raises InvalidCastException, and NaN
 * compares equal to every value.
 */
using System;
using System.Collections;

namespace com.ralvedor.math.datamodel
{
	public class XComparator : IComparer
	{
		
		public XComparator()
		{
		}
		
		public virtual int Compare(System.Object o1, System.Object o2)
		{
			if ((!(o1 is ScalarDatapoint1d)) || (!(o2 is ScalarDatapoint1d)))
				throw new System.InvalidCastException();
			
			ScalarDatapoint1d point1 = (ScalarDatapoint1d) o1;
			ScalarDatapoint1d point2 = (ScalarDatapoint1d) o2;
			
			double concentration1 = point1.getX();
			double concentration2 = point2.getX();
			
			if (concentration1 < concentration2)
				return - 1;
			else if (concentration1 > concentration2)
				return 1;
			else
				return 0;
		}
	}
}
