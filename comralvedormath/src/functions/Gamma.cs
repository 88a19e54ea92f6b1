/*
 * Approximates the natural log of the gamma function for a > 0 from a fixed six-coefficient
 * rational series, returning the value directly without iteration or error checks.
 */
using System;

namespace com.ralvedor.math.functions
{
	
	public class Gamma
	{
		static public double lnGamma(double a)
		{
			double[] coef = new double[]{76.18009172947146, - 86.50532032941678, 24.01409824083091, - 1.231739572450155, 0.001208650973866179, - 0.000005395239384953};
			
			double _x = a;
			double tmp = _x + 5.5;
			double ser = 1.000000000190015;
			tmp -= (a + 0.5) * System.Math.Log(tmp);
			for (int j = 0; j <= 5; j++)
			{
				_x += 1.0;
				ser += coef[j] / _x;
			}
			return - tmp + System.Math.Log(2.5066282746310007 * ser / a);
		}
	}
}
