/*
 * Restricts an n-dimensional minimizable function to a line so one-dimensional minimizers can
 * search along it. A parameter x maps to zeroPoint + x times directionVector, f evaluates the
 * wrapped function there, and getParameter maps a point back to x by projection. The wrapped
 * function, zero point and direction must be set before f or getPoint is called. Setting the
 * direction also allocates a fresh scratchpad of matching length.
 */
using com.ralvedor.math.util;
using Bracket = com.ralvedor.math.util.Bracket;

namespace com.ralvedor.math.function
{
	public class LineMinimizable:Minimizable1d,Scalar1d
	{
		private MinimizableNd minimizableNd = null;
		private double [] directionVector = null;
		private double [] zeroPoint = null;
		private double [] scratchpad = null;
		private Bracket bracket = null;
		
		public LineMinimizable()
		{
		}
		
		public LineMinimizable(MinimizableNd minimizable)
		{
			setMinimizableNd(minimizable);
		}
		
		public virtual double f(double x)
		{			
			return minimizableNd.f(getPoint(x));
		}
		
		public virtual Bracket getBracket()
		{
			return bracket;
		}
		
		public virtual double [] getDirectionVector()
		{
			return directionVector;
		}
		
		public virtual MinimizableNd getMinimizableNd()
		{
			return minimizableNd;
		}
		
		/// <summary>
		/// Projects the offset from the zero point onto the direction, so getPoint of the result
		/// gives back a point on the line.
		/// </summary>
		public virtual double getParameter(double [] p)
		{
			double[] result = VectorArrayOps.subtract(p, getZeroPoint());
			// Dividing by the squared length returns a point on the line to its own x: zero (1,1),
			// direction (2,0) and point (5,1) give 8/4 = 2. A zero direction yields NaN.
			return VectorArrayOps.dot(result, getDirectionVector()) / VectorArrayOps.dot(getDirectionVector(), getDirectionVector());
		}
		
		public virtual double [] getPoint(double x)
		{
			return VectorArrayOps.add(VectorArrayOps.multiply(directionVector, x), zeroPoint);
		}
		
		public virtual double [] getScratchpad()
		{
			return scratchpad;
		}
		
		
		public virtual double [] getZeroPoint()
		{
			return zeroPoint;
		}
		
		public virtual void  setBracket(Bracket newBracket)
		{
			bracket = newBracket;
		}
		
		public virtual void  setDirectionVector(double [] newDirectionVector)
		{
			directionVector = newDirectionVector;
			// Replacing the direction discards any scratchpad set earlier.
			scratchpad = new double[directionVector.Length];
		}
		
		public virtual void  setMinimizableNd(MinimizableNd newMinimizableNd)
		{
			minimizableNd = newMinimizableNd;
		}
		
		public virtual void  setScratchpad(double [] newScratchpad)
		{
			scratchpad = newScratchpad;
		}
		
		public virtual void  setZeroPoint(double [] newZeroPoint)
		{
			zeroPoint = newZeroPoint;
		}
	}
}
