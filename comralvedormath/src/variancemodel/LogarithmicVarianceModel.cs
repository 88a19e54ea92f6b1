/*
 * Computes a variance that varies with the natural log of a point's y, from base-class
 * coefficients a and b.
 */
using com.ralvedor.math.geometry2d;
using com.ralvedor.math.util;

namespace com.ralvedor.math.variancemodel
{
    public class LogarithmicVarianceModel : LinearFormVarianceModelBase
    {
        public LogarithmicVarianceModel() { }
        public LogarithmicVarianceModel(double a, double b) : base(a, b) { }
        /// <summary>
        /// Math.Log gives -Infinity for y=0 and NaN for negative y. Example: a=1, b=2, y=e gives 3.
        /// </summary>
        public override double getVariance(Point dataPoint) => a + b * System.Math.Log(dataPoint.y);
    }
}
