/*
 * Computes variance at a point by passing its y and the inherited linear value a+b·y to
 * Statistics.CvToVar.
 */
using com.ralvedor.math.geometry2d;
using com.ralvedor.math.util;

namespace com.ralvedor.math.variancemodel
{
    public class LinearCvModel : LinearVarianceModel
    {
        public LinearCvModel() { }
        public LinearCvModel(double a, double b) : base(a, b) { }
        /// <summary>
        /// The base result, not the raw y, is handed on as the second argument.
        /// </summary>
        public override double getVariance(Point dataPoint) => Statistics.CvToVar(dataPoint.y, base.getVariance(dataPoint));
    }
}
