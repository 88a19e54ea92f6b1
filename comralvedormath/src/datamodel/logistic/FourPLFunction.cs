using System;
using com.ralvedor.math.function;
using com.ralvedor.math.datamodel;
using com.ralvedor.math.util;

namespace com.ralvedor.math.datamodel.logistic
{
	/// <summary>
	/// This class implements a 4-parameter logistic function.
	/// </summary>
	public class FourPLFunction : ScalarParameterized1d
	{
		/// <summary>
		/// parameters holds a, b, c and d in that order, and the a..d properties read and write it
		/// directly.
		/// </summary>
		private double[] parameters = new double[4];

		private DefaultParameterDesc[] parameterDescriptions = new DefaultParameterDesc[4];
		
		/// <summary>
		/// Constructs a new uninitialized function with 4 parameters.
		/// </summary>
		public FourPLFunction() : base() {
			Initialize();
		}

		/// <summary>
		/// Constructs a function with the given parameters.
		/// <code>parameters</code> should have at least 4 elements.
		/// </summary>
		public FourPLFunction(double[] parameters) : this() {
			setParameters(parameters);
		}

		/// <summary>
		/// Constructs a function of the form: y = d + (a - d)/(1 + (x/c)^b).
		/// </summary>
		public FourPLFunction(double a, double b, double c, double d) : this() {
			setParameters(a, b, c, d);
		}

		/// <summary>
		/// Constructs a function of the form: y = d + (a - d)/(1 + (x/c)^b)
		/// using the coefficients from the <code>ABCD</code> object.
		/// </summary>
		public FourPLFunction(ABCD abcd) : this() {
			setParameters(abcd.a, abcd.b, abcd.c, abcd.d);
		}

		/// <summary>
		/// Evaluates the function at x.
		/// </summary>
		public virtual double f(double x) {
			double[] parameters = getParameters();
			double result;
			double a = parameters[0];
			double b = parameters[1];
			double c = parameters[2];
			double d = parameters[3];

			// A negative c gives NaN; a c of zero still divides x by zero.
			if (c < 0)
				return double.NaN;

			// With a=100, b=1, c=10, d=0 and x=10, the result is 0 + 100/(1+1) = 50.
			result = d + (a - d)/(1.0 + Math.Pow(x/c, b));

			return result;
		}

		public virtual ParameterDesc[] getParameterDescs() {
			return parameterDescriptions;
		}

		public virtual double[] getParameters() {
			return parameters;
		}
		
		private void Initialize() {
			parameterDescriptions[0] = new DefaultParameterDesc("A (upper asymptote)",
				new com.ralvedor.math.util.Interval(0.0, System.Double.PositiveInfinity));
			parameterDescriptions[1] = new DefaultParameterDesc("B (slope)",
				new com.ralvedor.math.util.Interval(System.Double.NegativeInfinity, System.Double.PositiveInfinity));
			// The range for c here is not limited, while the inverse function limits c to zero or
			// above.
			parameterDescriptions[2] = new DefaultParameterDesc("C (EC50)",
				new com.ralvedor.math.util.Interval(System.Double.NegativeInfinity, System.Double.PositiveInfinity));
			parameterDescriptions[3] = new DefaultParameterDesc("D (lower asymptote)",
				new com.ralvedor.math.util.Interval(0.0, System.Double.PositiveInfinity));
		}
		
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
