/*
 * Inverts the five-parameter curve, returning the x at which d + (a - d) / (1 + (x/c)^b)^g reaches
 * a given y. The parameters live in one five-element array exposed through the a, b, c, d and g
 * properties. As in the forward function, setting them from an array shares that array by
 * reference.
 */
using System;
using com.ralvedor.math;
using com.ralvedor.math.function;
using com.ralvedor.math.util;

namespace com.ralvedor.math.datamodel.logistic
{
	public class FivePLInverseFunction : ScalarParameterized1d, Scalar1d
	{
		private double[]              parameters;
		private DefaultParameterDesc[] parameterDescriptions;

		public FivePLInverseFunction()
		{
			Initialize();
		}
		public FivePLInverseFunction(double a, double b, double c, double d, double g)  : this()
		{
			setParameters(a, b, c, d, g);
		}

		public FivePLInverseFunction(double[] parameters) : this()
		{
			setParameters(parameters);
		}

		public virtual double f(double y)
		{
			if (g <= 0 || c <= 0)      return double.NaN;
			// Only y inside the closed range between a and d is accepted, whichever of the two is
			// larger; outside it the result is NaN.
			if (y > Math.Max(a, d)  || y < Math.Min(a, d))       return double.NaN;

			// This solves ((a - d)/(y - d))^(1/g) = 1 + (x/c)^b for x. With a = 2, b = 1, c = 1, d
			// = 0, g = 1 and y = 1, it gives 1 * (2 - 1)^1 = 1, matching the forward curve at x =
			// 1. A y equal to d divides by zero.
			double result = c * Math.Pow(Math.Pow((a-d)/(y-d), 1/g) -1, 1/b);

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
			parameterDescriptions[0]   = new DefaultParameterDesc("A (upper asymptote)", new Interval(0,double.PositiveInfinity));
			parameterDescriptions[1]   = new DefaultParameterDesc("B (slope)", new Interval(double.NegativeInfinity, double.PositiveInfinity));
			parameterDescriptions[2]   = new DefaultParameterDesc("C (changes EC50)", new Interval(0,double.PositiveInfinity));
			parameterDescriptions[3]   = new DefaultParameterDesc("D (lower asymptote)", new Interval(0,double.PositiveInfinity));
			parameterDescriptions[4]   = new DefaultParameterDesc("G (asymmetry)", new Interval(0,double.PositiveInfinity));
		}

		public virtual void setParameters(double[] newParameters)
		{
			// The caller's array reference is kept rather than a copy, and fewer than five
			// elements makes the property accessors throw.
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
