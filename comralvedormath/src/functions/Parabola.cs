using Interval = com.ralvedor.math.util.Interval;
using Scalar1d = com.ralvedor.math.function.Scalar1d;
using ScalarParameterized1d = com.ralvedor.math.function.ScalarParameterized1d;
using DefaultParameterDesc = com.ralvedor.math.function.DefaultParameterDesc;
using ParameterDesc = com.ralvedor.math.function.ParameterDesc;
namespace com.ralvedor.math.functions
{
	/// <summary>
	/// A parabola y = alpha*(x - xv)^2 + yv, held as three parameters in the order alpha, vertex x,
	/// vertex y.
	/// </summary>
	public class Parabola : ScalarParameterized1d,Scalar1d
	{
		/// <summary>
		/// Index 0 is alpha, 1 is vertex x, 2 is vertex y. The getters and setters read and write
		/// this array in place, so callers of getParameters() share it.
		/// </summary>
		internal double[] parameters = new double[3];
		internal DefaultParameterDesc[] parameterDescs = new DefaultParameterDesc[3];
		public Parabola()
		{
			initialize();
		}
		public Parabola(double alpha,double xNose,double yNose)
		{
			initialize();
			getParameters()[0] = alpha;
			getParameters()[1] = xNose;
			getParameters()[2] = yNose;
		}
		
		/// <summary>
		/// Example: with alpha 2 and vertex (1, 3), f(4) = 2*9 + 3 = 21.
		/// </summary>
		public virtual double f(double x)
		{
            double temp = x - getVertexX();
			return getAlpha() * temp * temp + getVertexY();
		}
		
		public virtual double getAlpha()
		{
			return getParameters()[0];
		}
		
		public virtual ParameterDesc[] getParameterDescs()
		{
			return parameterDescs;
		}
		
		public virtual double[] getParameters()
		{
			return parameters;
		}
		
		public virtual double getVertexX()
		{
			return getParameters()[1];
		}
		
		public virtual double getVertexY()
		{
			return getParameters()[2];
		}
		
		/// <summary>
		/// Resets to y = x^2: alpha 1 and vertex (0, 0), with every parameter allowed anywhere on
		/// the real line.
		/// </summary>
		public virtual void  initialize()
		{
			parameterDescs[0] = new DefaultParameterDesc("Alpha", new Interval(double.NegativeInfinity, double.PositiveInfinity));
			parameterDescs[1] = new DefaultParameterDesc("Vertex x", new Interval(double.NegativeInfinity, double.PositiveInfinity));
			parameterDescs[2] = new DefaultParameterDesc("Vertex y", new Interval(double.NegativeInfinity, double.PositiveInfinity));
			parameters[0] = 1;
			parameters[1] = 0;
			parameters[2] = 0;
		}
		
		public virtual void  setAlpha(double a)
		{
			getParameters()[0] = a;
		}
		
		/// <summary>
		/// Sets this parabola to the one that passes through the three points
		/// given.
		/// </summary>
		/// <param name="x0">x-coordinate of first point.
		/// </param>
		/// <param name="fx0">y-coordinate of first point.
		/// </param>
		/// <param name="x1">x-coordinate of the second point.
		/// </param>
		/// <param name="fx1">y-coordinate of the second point.
		/// </param>
		/// <param name="x2">x-coordinate of the third point.
		/// </param>
		/// <param name="fx2">y-coordinate of the third point.
		/// </param>
		/// <returns> offset of the vertex's x-coordinate from the second point's
		/// x-coordinate.
		/// </returns>
		public virtual double setPointsThrough(double x0,double fx0,double x1,double fx1,double x2,double fx2)
		{
			// The differences are taken from the middle point, so m is the vertex offset from x1.
			// Equal x values or three collinear points make the denominator zero, and m becomes
			// NaN or infinite.
			double x01 = x1 - x0, x12 = x1 - x2;
			double dfx1 = fx1 - fx0, dfx2 = fx1 - fx2;
			// Example: the points (0,1), (1,0), (2,1) give x01 = 1, x12 = -1, dfx1 = -1, dfx2 =
			// -1, so m = -0.5*(-1+1)/(-1-1) = 0 and the vertex is at 1.
			double m = -0.5 * (x01 * x01 * dfx2 - x12 * x12 * dfx1) / (x01 * dfx2 - x12 * dfx1);
			double xv = x1 + m;
			// Slope of the secant from x0 to x1 = a*(x0 + x1 - 2*xv). With the points above, a =
			// -1/(1*(0+1-2)) = 1.
			double a = dfx1 / (x01 * (x0 + x1 - 2 * xv));
			double h = x1 - xv;
			double yv = fx1 - a * h * h;
			getParameters()[0] = a;
			getParameters()[1] = xv;
			getParameters()[2] = yv;
			return m;
		}
		
		public virtual void  setVertexX(double xv)
		{
			getParameters()[1] = xv;
		}
		
		public virtual void  setVertexY(double yv)
		{
			getParameters()[2] = yv;
		}
	}
}
