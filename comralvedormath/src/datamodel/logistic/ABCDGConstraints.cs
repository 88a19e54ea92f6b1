/*
 * Works like the four-parameter constraint set, with a fifth IntervalConstraint for g. ClipTo
 * returns a new ABCDG with each field clipped by its own interval. ConstraintFunction returns the
 * sum of the five squared DistanceTo values.
 */
using com.ralvedor.math.util;

namespace com.ralvedor.math.datamodel.logistic
{
	public class ABCDGConstraints
	{
		private IntervalConstraint aa  = null;
		private IntervalConstraint bb  = null;
		private IntervalConstraint cc  = null;
		private IntervalConstraint dd  = null;
		private IntervalConstraint gg  = null;

		public ABCDGConstraints()
		{
			a = new IntervalConstraint(true, true, 0, double.PositiveInfinity);
			b = new IntervalConstraint(false, false, double.NegativeInfinity, double.PositiveInfinity);
			c = new IntervalConstraint(true, true, 0, double.PositiveInfinity);
			d = new IntervalConstraint(true, true, 0, double.PositiveInfinity);
			// g defaults to the interval from 0.1 to 10, while a, c and d are bounded only below
			// by 0 and b is not bounded at all.
			g = new IntervalConstraint(true, true, 0.1, 10);
		}

		public ABCDG ClipTo(ABCDG paramsToClip)
		{
			// The input object is left unchanged; a new ABCDG is returned.
			ABCDG returnOne = new ABCDG(a.Clip(paramsToClip.a), b.Clip(paramsToClip.b), c.Clip(paramsToClip.c), d.Clip(paramsToClip.d), g.Clip(paramsToClip.g));
			return returnOne;
		}

		public double ConstraintFunction(ABCDG parameters)
		{
			double distA = a.DistanceTo(parameters.a);
			double distB = b.DistanceTo(parameters.b);
			double distC = c.DistanceTo(parameters.c);
			double distD = d.DistanceTo(parameters.d);
			double distG = g.DistanceTo(parameters.g);
			// Distances of 0, 1, 0, 0 and 0.5 give 1 + 0.25 = 1.25.
			double retVal = distA * distA + distB * distB + distC * distC + distD * distD + distG * distG;
			return retVal;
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

		public IntervalConstraint g
		{
			get
			{
				return gg;
			}
			set
			{
				gg = value;
			}
		}
	}
}
