/*
 * Computes a variance proportional to a power of a point's y, from base-class coefficients a and
 * b.
 */
using com.ralvedor.math.geometry2d;
using com.ralvedor.math.util;

namespace com.ralvedor.math.variancemodel
{
    public class PowerLawVarianceModel : LinearFormVarianceModelBase
    {
        public PowerLawVarianceModel() { }
        public PowerLawVarianceModel(double a, double b) : base(a, b) { }
        /// <summary>
        /// Example: a=2, b=2, y=3 gives 18. Math.Pow returns NaN for negative y with a non-integer
        /// b.
        /// </summary>
        public override double getVariance(Point dataPoint) => a * System.Math.Pow(dataPoint.y, b);
    }
}
