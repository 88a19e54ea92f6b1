/*
 * Static helpers on single 1-d data points: componentwise max and min, difference, tangent and a
 * midpoint slope. The two-argument max and min clone the first point and fill it through the
 * three-argument versions, which write into a caller-supplied result and do nothing when any
 * argument is null.
 */
using System;

namespace com.ralvedor.math.datamodel
{
	
	public class ScalarDatapoint1dOps
	{

		public static ScalarDatapoint1d max(ScalarDatapoint1d a, ScalarDatapoint1d b)
		{
			if (a == null || b == null)
				return null;
			
			ScalarDatapoint1d result = (ScalarDatapoint1d) a.Clone();
			ScalarDatapoint1dOps.max(result, a, b);
			return result;
		}
        public static void max(ScalarDatapoint1d result, ScalarDatapoint1d a, ScalarDatapoint1d b)
        {
            if ((a == null) || (b == null) || (result == null))
                return;
            // Both maxima are computed before set is called, so result may be the same object as a
            // or b, which is how dataset folds use it.
            result.set(System.Math.Max(a.getX(), b.getX()), System.Math.Max(a.getY(), b.getY()));
        }

        public static ScalarDatapoint1d min(ScalarDatapoint1d a, ScalarDatapoint1d b)
		{
			if (a == null || b == null)
				return null;

			ScalarDatapoint1d result = (ScalarDatapoint1d) a.Clone();
			ScalarDatapoint1dOps.min(result, a, b);
			return result;
		}

        public static void min(ScalarDatapoint1d result, ScalarDatapoint1d a, ScalarDatapoint1d b)
        {
            if ((a == null) || (b == null) || (result == null))
                return;
            result.set(Math.Min(a.getX(), b.getX()), Math.Min(a.getY(), b.getY()));
        }

		/// <summary> from p1 to p2
		/// </summary>
		public static ScalarDatapoint1d slope(ScalarDatapoint1d p1, ScalarDatapoint1d p2)
		{
            ScalarDatapoint1d delta = new DefaultScalarDatapoint1d();
			ScalarDatapoint1dOps.subtract(delta, p2, p1);
			// The x becomes the midpoint of the two x values and the y the rise over run; p1 (1,2)
			// and p2 (3,6) give delta (2,4), then (2,2).
			delta.set((p1.getX() + p2.getX()) / 2.0, tangent(delta));
			return delta;
		}

		public static void  subtract(ScalarDatapoint1d result, ScalarDatapoint1d positive, ScalarDatapoint1d negative)
		{
			result.setX(positive.getX() - negative.getX());
			result.setY(positive.getY() - negative.getY());
		}

		public static double tangent(ScalarDatapoint1d datapoint)
		{
			// A zero x gives infinity or NaN, not an exception.
			return datapoint.getY() / datapoint.getX();
		}
	}
}
