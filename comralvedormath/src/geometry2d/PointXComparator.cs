/*
 * Orders Point objects by x alone for non-generic sorting; equal x gives 0 whatever the y values,
 * and a non-Point argument fails the cast.
 */
using System;

namespace com.ralvedor.math.geometry2d
{
	
	/// <summary> Compares points by their x-coordinate.</summary>
	/// <seealso cref="Point">
	/// </seealso>
	
	internal class PointXComparator : System.Collections.IComparer
	{
		
		public PointXComparator()
		{
		}
		
		public virtual int Compare(System.Object o1, System.Object o2)
		{
			Point p1 = (Point) o1;
			Point p2 = (Point) o2;
			if (p1.x > p2.x)
				return 1;
			else if (p1.x < p2.x)
				return - 1;
			else
				return 0;
		}
	}
}
