/*
 * Measures the distance between two points as the ratio of the larger absolute x to the smaller,
 * so x values 2 and -8 give 4.
 */
using System;

namespace com.ralvedor.math.datamodel
{
	
	public class RatioOfXMetric:IScalarDataPoint1dMetric
	{


        public RatioOfXMetric()
        {
        }
		
		public double Distance(ScalarDatapoint1d x1, ScalarDatapoint1d x2)
		{
			double max = System.Math.Max(System.Math.Abs(x1.getX()), System.Math.Abs(x2.getX()));
			double min = System.Math.Min(System.Math.Abs(x1.getX()), System.Math.Abs(x2.getX()));
			// Equal magnitudes give 1; a zero x makes the ratio infinite, or NaN when both are
			// zero.
			double distance = max / min;
			return distance;
		}
	}
}
