/*
 * Evaluates the five-parameter curve d + (a - d) / (1 + (x/c)^b)^g. The parameters are kept in one
 * five-element array that the a, b, c, d and g properties index into. getParameters hands out that
 * array itself, so minimizers that write into it change the function directly.
 */
using System;
using com.ralvedor.math;
using com.ralvedor.math.function;
using com.ralvedor.math.util;
using com.ralvedor.math.probability.distributions;

namespace com.ralvedor.math.datamodel.logistic
{
	public class FivePLFunction : ScalarParameterized1d, Scalar1d
	{
		private double[]              parameters;
		private DefaultParameterDesc[] parameterDescriptions;

		public FivePLFunction()
		{
			Initialize();
		}

		public FivePLFunction(double[] parameters) : this()
		{
			setParameters(parameters);
		}

		public FivePLFunction(double a, double b, double c, double d, double g) : this()
		{
			setParameters(a, b, c, d, g);
		}

		public FivePLFunction(ABCDG abcdg) : this()
		{
			setParameters(abcdg.a, abcdg.b, abcdg.c, abcdg.d, abcdg.g);
		}

		public virtual double f(double x)
		{
			double[] parameters = getParameters();

			double a = parameters[0];
			double b = parameters[1];
			double c = parameters[2];
			double d = parameters[3];
			double g = parameters[4];
			// A g that is not positive, or a negative c, gives NaN rather than an exception.
			if (g <= 0          || c < 0)	return double.NaN;

			// precalculate here to avoid repetive calls to Math.pow below
			double xcpb        = Math.Pow(x / c, b);
			double denominator = xcpb + 1;

			double result;
			// When xcpb is so large that adding 1 is lost to rounding, or is infinite, 1 + xcpb
			// equals xcpb. In that case (x/c)^(b*g) is used instead, which can stay finite for g
			// below 1 even when xcpb itself overflowed.
			if (denominator == xcpb)
				result = d + (a - d)/ Math.Pow(x / c, b * g);
			else
				result = d + (a - d)/ Math.Pow(1 + xcpb, g);

			// With a = 2, b = 1, c = 1, d = 0 and g = 1, x = 1 gives xcpb 1 and a result of 0 + 2
			// / 2 = 1.
			return result;
		}

		public virtual ParameterDesc[] getParameterDescs()
		{
			return parameterDescriptions;
		}

		public virtual double[] getParameters()
		{
			return parameters;
		}

		private void Initialize()
		{
			parameters                  = new double[5];

			parameterDescriptions       = new DefaultParameterDesc[5];
			parameterDescriptions[0]   = new DefaultParameterDesc("A (upper asymptote)", new Interval(0, double.PositiveInfinity));
			parameterDescriptions[1]   = new DefaultParameterDesc("B (slope)", new Interval(double.NegativeInfinity, double.PositiveInfinity));
			parameterDescriptions[2]   = new DefaultParameterDesc("C (EC50)", new Interval(double.NegativeInfinity, double.PositiveInfinity));
			parameterDescriptions[3]   = new DefaultParameterDesc("D (lower asymptote)", new Interval(0, double.PositiveInfinity));
			parameterDescriptions[4]   = new DefaultParameterDesc("G (asymmetry)", new Interval(0, double.PositiveInfinity));
		}

		public virtual void setParameters(double[] newParameters)
		{
			// The caller's array reference is stored without copying, so later writes on either
			// side are shared. An array with fewer than five elements makes the property accessors
			// throw.
			parameters = newParameters;
		}

		public virtual void setParameters(double a, double b, double c, double d, double g)
		{
			this.a = a;
			this.b = b;
			this.c = c;
			this.d = d;
			this.g = g;
		}

		public double a
		{
			get
			{
				return parameters[0];
			}
			set
			{
				parameters[0] = value;
			}
		}

		public double b
		{
			get
			{
				return parameters[1];
			}
			set
			{
				parameters[1] = value;
			}
		}

		public double c
		{
			get
			{
				return parameters[2];
			}
			set
			{
				parameters[2] = value;
			}
		}

		public double d
		{
			get
			{
				return parameters[3];
			}
			set
			{
				parameters[3] = value;
			}
		}

		public double g
		{
			get
			{
				return parameters[4];
			}
			set
			{
				parameters[4] = value;
			}
		}
	}
}
