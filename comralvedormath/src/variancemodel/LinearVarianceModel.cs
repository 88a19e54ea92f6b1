/*
 * Computes a variance linear in a point's y, using coefficients a and b held by the base class.
 */
using com.ralvedor.math.geometry2d;
using com.ralvedor.math.util;

namespace com.ralvedor.math.variancemodel
{
    public class LinearVarianceModel : LinearFormVarianceModelBase
    {
        public LinearVarianceModel() { }
        public LinearVarianceModel(double a, double b) : base(a, b) { }
        /// <summary>
        /// Example: a=1, b=2, y=3 gives 7.
        /// </summary>
        public override double getVariance(Point dataPoint) => a + b * dataPoint.y;
    }
}
