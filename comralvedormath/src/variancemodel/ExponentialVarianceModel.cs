/*
 * Computes a variance that grows exponentially with a point's y, from coefficients a and b held by
 * the base class.
 */
using com.ralvedor.math.geometry2d;
using com.ralvedor.math.util;

namespace com.ralvedor.math.variancemodel
{
    public class ExponentialVarianceModel : LinearFormVarianceModelBase
    {
        public ExponentialVarianceModel() { }
        public ExponentialVarianceModel(double a, double b) : base(a, b) { }
        /// <summary>
        /// Example: a=2, b=0.5, y=2 gives 2·e^1 ≈ 5.44.
        /// </summary>
        public override double getVariance(Point dataPoint) => a * System.Math.Exp(dataPoint.y * b);
    }
}
