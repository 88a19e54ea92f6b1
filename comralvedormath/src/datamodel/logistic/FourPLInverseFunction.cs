/*
 * Computes x from y for the curve y = d + (a-d)/(1+(x/c)^b) by solving that equation for x. It
 * returns NaN when c is not positive or when y lies outside the closed range between a and d. The
 * a, b, c and d properties read and write the shared parameters array directly.
 */
using System;
using com.ralvedor.math.function;
using com.ralvedor.math.datamodel;
using com.ralvedor.math.util;

namespace com.ralvedor.math.datamodel.logistic
{
	/// <summary>
	/// This class implements the x-y transform of a four parameter logistic function.
	/// </summary>
	public class FourPLInverseFunction : ScalarParameterized1d
	{
		private double[] parameters = null;
		private DefaultParameterDesc[] parameterDescriptions = null;
		
		public FourPLInverseFunction() : base() {
			Initialize();
		}
		
		public FourPLInverseFunction(double a, double b, double c, double d) : this() {
			setParameters(a, b, c, d);
		}
		
		public FourPLInverseFunction(double[] parameters) : this() {
			setParameters(parameters);
		}
		
		public virtual double f(double y) {
			if (c <= 0)
				return double.NaN;
			
			// Only y between a and d, inclusive, is accepted, whichever of the two is larger.
			if ((y > Math.Max(a, d)) || (y < Math.Min(a, d)))
				return double.NaN;
			
			// With a=2, b=1, c=1 and d=0, y=1 gives 1*((2/1)-1)^1 = 1. With b>0, y=a gives x=0 and
			// y=d gives an infinite x.
			double result = c*Math.Pow(((a - d)/(y-d)-1), (1.0/b));
			return result;
		}
		
		public virtual ParameterDesc[] getParameterDescs() {
			return parameterDescriptions;
		}
		
		public virtual double[] getParameters() {
			return parameters;
		}
		
		/// <summary>
		/// Here C is limited to (0, infinity), matching the c&lt;=0 check in f.
		/// </summary>
		private void Initialize() {
			parameters = new double[4];
			parameterDescriptions = new DefaultParameterDesc[4];
			parameterDescriptions[0] = new DefaultParameterDesc("A (upper asymptote)",
				new com.ralvedor.math.util.Interval(0.0, System.Double.PositiveInfinity));
			parameterDescriptions[1] = new DefaultParameterDesc("B (slope)",
				new com.ralvedor.math.util.Interval(System.Double.NegativeInfinity, System.Double.PositiveInfinity));
			parameterDescriptions[2] = new DefaultParameterDesc("C (changes EC50)",
				new com.ralvedor.math.util.Interval(0.0, System.Double.PositiveInfinity));
			parameterDescriptions[3] = new DefaultParameterDesc("D (lower asymptote)",
				new com.ralvedor.math.util.Interval(0.0, System.Double.PositiveInfinity));
		}
		
		/// <summary>
		/// Keeps the caller's array itself, so later writes through a, b, c or d change that array.
		/// It needs at least four entries.
		/// </summary>
		public virtual void setParameters(double[] newParameters) {
			parameters = newParameters;
		}

		public virtual void setParameters(double a, double b, double c, double d) {
			this.a = a;
			this.b = b;
			this.c = c;
			this.d = d;
		}
		
		public double a {
			get { return parameters[0]; }
			set { parameters[0] = value; }
		}
		public double b {
			get { return parameters[1]; }
			set { parameters[1] = value; }
		}
		public double c {
			get { return parameters[2]; }
			set { parameters[2] = value; }
		}
		public double d {
			get { return parameters[3]; }
			set { parameters[3] = value; }
		}
	}
}
