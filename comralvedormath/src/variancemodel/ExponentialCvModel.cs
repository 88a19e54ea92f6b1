/*
 * Computes variance at a point by feeding its y and the inherited exponential value a·e^(b·y) into
 * Statistics.CvToVar.
 */
using com.ralvedor.math.geometry2d;
using com.ralvedor.math.util;

namespace com.ralvedor.math.variancemodel
{
    public class ExponentialCvModel : ExponentialVarianceModel
    {
        public ExponentialCvModel() { }
        public ExponentialCvModel(double a, double b) : base(a, b) { }
        /// <summary>
        /// The base result, not the raw y, is handed on as the second argument.
        /// </summary>
        public override double getVariance(Point dataPoint) => Statistics.CvToVar(dataPoint.y, base.getVariance(dataPoint));
    }
}
