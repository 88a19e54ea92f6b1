/*
 * Groups one IntervalConstraint per ABCD parameter and applies all four together. ClipTo builds a
 * new clipped ABCD, and ConstraintFunction adds the squared per-parameter DistanceTo values into
 * one penalty.
 */
using com.ralvedor.math.util;

namespace com.ralvedor.math.datamodel.logistic
{
	public class ABCDConstraints
	{
		private IntervalConstraint aa = null;
		private IntervalConstraint bb = null;
		private IntervalConstraint cc = null;
		private IntervalConstraint dd = null;

		public ABCDConstraints()
		{
			// By default a, c and d are bounded below by 0 with no upper limit, and b is unbounded
			// in both directions.
			a = new IntervalConstraint(true, true, 0, double.PositiveInfinity);
			b = new IntervalConstraint(false, false, double.NegativeInfinity, double.PositiveInfinity);
			c = new IntervalConstraint(true, true, 0, double.PositiveInfinity);
			d = new IntervalConstraint(true, true, 0, double.PositiveInfinity);
		}


		public IntervalConstraint a
		{
			get
			{
				return aa;
			}
			set
			{
				aa = value;
			}
		}

		public IntervalConstraint b
		{
			get
			{
				return bb;
			}
			set
			{
				bb = value;
			}
		}

		public IntervalConstraint c
		{
			get
			{
				return cc;
			}
			set
			{
				cc = value;
			}
		}

		public IntervalConstraint d
		{
			get
			{
				return dd;
			}
			set
			{
				dd = value;
			}
		}

		public ABCD ClipTo(ABCD paramsToClip)
		{
			// The argument is not modified; each component goes through its own constraint's Clip.
			ABCD returnOne = new ABCD(a.Clip(paramsToClip.a), b.Clip(paramsToClip.b), c.Clip(paramsToClip.c), d.Clip(paramsToClip.d));
			return returnOne;
		}

		public double ConstraintFunction(ABCD parameters)
		{
			double distA = a.DistanceTo(parameters.a);
			double distB = b.DistanceTo(parameters.b);
			double distC = c.DistanceTo(parameters.c);
			double distD = d.DistanceTo(parameters.d);
			// Distances of 0, 0, 2 and 0.5 give 0 + 0 + 4 + 0.25 = 4.25.
			double retVal = distA * distA + distB * distB + distC * distC + distD * distD;
			return retVal;
		}
	}
}
