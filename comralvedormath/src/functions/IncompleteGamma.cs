/*
 * Evaluates the regularized incomplete gamma function P(a, x) and its complement Q = 1 − P. Both
 * public methods require a > 0 and x ≥ 0. They use the series when x < a + 1 and the continued
 * fraction otherwise, getting the other function by subtracting from 1. Each expansion stops once
 * a step changes the result by less than Epsilon relative to it, and throws
 * TooManyIterationsException after MaxIterations steps. Epsilon defaults to
 * MathUtils.getDoublePrecision and MaxIterations to 2000.
 */
using com.ralvedor.math.exceptions;
using System;
using MathUtils = com.ralvedor.math.util.MathUtils;

namespace com.ralvedor.math.functions
{
	public class IncompleteGamma
	{
        /// <summary>
        /// Floor on magnitudes in the continued fraction, so no step divides by zero.
        /// </summary>
        private const double small = 1.0e-45;
		
		private void  InitBlock()
		{
			epsilon = MathUtils.getDoublePrecision();
		}
		
		private double epsilon;
		
		private int maxIterations = 2000;
		
		public IncompleteGamma()
		{
			InitBlock();
		}
		
		public IncompleteGamma(double epsilon, int maxIterations)
		{
			// InitBlock runs first so that the given epsilon replaces the default.
			InitBlock();
			Epsilon = epsilon;
			MaxIterations = maxIterations;
		}
		
		public virtual double Epsilon
		{
			get
			{
				return epsilon;
			}
			
			set
			{
				epsilon = value;
			}
		}

		public virtual int MaxIterations
		{
			get
			{
				return maxIterations;
			}
			
			set
			{
				maxIterations = value;
			}
		}
		
		private double iGammaByContinuedFraction(double a, double x)
		{
			// An infinite x gives Q = 0 at once, and NaN passes through.
			if (x == (System.Double.PositiveInfinity))
				return 0.0;
			if (System.Double.IsNaN(x))
				return System.Double.NaN;
			
			double g = Gamma.lnGamma(a);
			
			double dividend;
			double divisor = x + 1.0 - a;
			// The huge starting quotient makes the first update come out almost exactly equal to
			// divisor.
			double quotient = 1.0e45;

			double reciprocal = 1.0 / divisor;
			double reciprocal_times_result = reciprocal;
			double ratio;

            int i;
            for (i = 1; i < MaxIterations;i++ )
            {
				dividend = -i * (i-a);
				divisor += 2.0;
				
				reciprocal = dividend * reciprocal + divisor;
				// A near-zero denominator is replaced by small so the following reciprocal stays
				// finite.
				reciprocal = System.Math.Abs(reciprocal) < (small)?small:reciprocal;
                
                quotient = divisor + dividend / quotient;
				quotient = (System.Math.Abs(quotient) < (small))?(small):quotient;
				
                reciprocal = 1.0 / reciprocal;
				ratio = reciprocal * quotient;
                reciprocal_times_result *= ratio;

				// Converged once the correction factor is within Epsilon of 1; the product is then
				// scaled by e^−x · x^a / Γ(a).
				if (System.Math.Abs(ratio - 1.0) < (Epsilon))
				{
                    double result = System.Math.Exp( - x + a * System.Math.Log(x) - g) * reciprocal_times_result;
                    return result;
				}
			}
            throw new TooManyIterationsException("Iterations exceeded specified maximum.");
		}
		
		private double iGammaBySeries(double a, double x)
		{
			if (x < 0.0)
				throw new System.ArgumentOutOfRangeException("Parameter x must be greater than or equal to zero.");
			
			double ln_gamma = Gamma.lnGamma(a);
			// x = 0 returns P = 0 directly, avoiding Log(0).
			if (x == 0.0)
				return 0.0;
			
			double a_orig = a;
			double term = 1.0 / a_orig;
			double summ = 1.0 / a_orig;
			int n = 1;
			
			// Each term is the previous one times x/(a+n), starting from 1/a. For a = 1 and x =
			// 0.5 the sum nears 1.297, and scaling by e^−0.5 · 0.5 gives about 0.3935, which is 1
			// − e^−0.5.
			for (; n <= MaxIterations; n++)
			{
				a += 1.0;
				term *= x / a;
				summ += term;
				if (System.Math.Abs(term) < System.Math.Abs(summ) * (Epsilon))
				{
                    double result = summ * System.Math.Exp( - x + a_orig * System.Math.Log(x) - ln_gamma);
                    return result;
				}
			}
            throw new TooManyIterationsException(
					"gammaBySeries(...) failed:  More iterations than maximum allowed (" + n + ")");
		}
		
		public virtual double p(double a, double x)
		{
			if (x < 0.0 || a <= 0.0)
			{
				throw new System.ArgumentException("Arguments out of bounds: x = " + x + "  a = " + a + ".");
			}
			
			// The switch at a + 1 picks the expansion that converges faster: a = 1 and x = 0.5 use
			// the series, while x = 3 uses the continued fraction and returns 1 − Q.
			if (x < a + 1.0)
				return iGammaBySeries(a, x);
			else
				return 1.0 - iGammaByContinuedFraction(a, x);
		}
		
		public virtual double q(double a, double x)
		{
			if (x < 0.0 || a <= 0.0)
			{
				throw new System.ArgumentException("Arguments out of bounds: x = " + x + "  a = " + a + ".");
			}
			
			if (x < a + 1.0)
				return 1.0 - iGammaBySeries(a, x);
			else
				return iGammaByContinuedFraction(a, x);
		}
	}
}
