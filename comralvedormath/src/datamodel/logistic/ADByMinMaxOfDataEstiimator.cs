/*
 * Estimates the asymptotes a and d from the extremes of the replicate-averaged responses, pushes
 * them outward by a tenth of their range and clamps them through the model's Constrain. The slope
 * direction decides which extreme belongs to which asymptote. a is scaled up fourfold when no
 * inflection point is detected. Any exception ends the walk over inputs and returns the sets
 * already gathered.
 */
namespace com.ralvedor.math.datamodel.logistic {
    using com.ralvedor.math.datamodel;

    using System;
    using System.Collections;

    public class ADByMinMaxOfDataEstiimator : CrmEstimatorBase {
        public ADByMinMaxOfDataEstiimator() {
        }

        //------------------------InterfaceMethods----------------------------

        public override IList Requires => new string[] { "slope" };

        public override IList Produces => new string[] { "a", "d" };

        public override IList Estimate() {
            IList results = new ArrayList();
            try {
                foreach (IEstimatorParameterSet curInput in Inputs) {
                    SingleDatasetScalarModel1d curModel = (SingleDatasetScalarModel1d)Model;
                    ScalarDataset1d curData = curModel.getData();
                    ScalarDataset1d curDataReduced = ScalarDataset1dOps.meanOfReplicateResponses(curData);
                    LogisticSlope slope = (LogisticSlope)curInput["slope"];
                    Object nearInfAsymptoteEst = estimateNearInfinityAsymptote(curDataReduced, slope);
                    Object nearZeroAsymptoteEst = estimateNearZeroAsymptote(curDataReduced, slope);
                    bool inflection = LogisticUtilities.DetectInflectionPoint(curDataReduced, slope);
                    AD ad = calcAD(nearZeroAsymptoteEst, nearInfAsymptoteEst, inflection, slope);
                    // Constrain sees b = c = 0 and, for five-parameter models, g = 1; only
                    // positions 0 and 3 are read back.
                    double[] constrainedParameters = curModel.Constrain(MakeParametersFromAd(ad));
                    AD constrained = new AD(constrainedParameters[0], constrainedParameters[3]);
                    if (ad != null) {
                        IEstimatorParameterSet result = new EstimatorParameterSet();
                        result["a"] = constrained.a;
                        result["d"] = constrained.d;
                        results.Add(result);
                    }
                }
            } catch (Exception) { }
            return results;
        }
        /// <summary>
        /// For Down, a comes from the near-zero estimate and d from the near-infinity estimate; Up
        /// or any other slope swaps them. Example with a near-infinity estimate of 13 and slope Up:
        /// a is 13 when an inflection is detected and 52 when it is not.
        /// </summary>
        private AD calcAD(Object zeroAsymptoteEst, Object infAsymptoteEst, bool hasInflection, LogisticSlope slope) {
            AD ad = new AD();
            if (slope == LogisticSlope.Down) {
                if (zeroAsymptoteEst != null) ad.a = (hasInflection) ? (double)zeroAsymptoteEst : 4 * ((double)zeroAsymptoteEst); else throw new LogisticModelException("Failed to estimate the upper asymptote, a");
                if (infAsymptoteEst != null) ad.d = (double)infAsymptoteEst; else throw new LogisticModelException("Failed to estimate the lower asymptote, d");
            } else {
                if (infAsymptoteEst != null) ad.a = (hasInflection) ? (double)infAsymptoteEst : 4 * ((double)infAsymptoteEst); else throw new LogisticModelException("Failed to estimate the upper asymptote, a");
                if (zeroAsymptoteEst != null) ad.d = (double)zeroAsymptoteEst; else throw new LogisticModelException("Failed to estimate the lower asymptote, d");
            }
            return ad;
        }
        /// <summary>
        /// Example: responses from 2 to 12 (range 10) give 13 for Up and 1 for Down. The value is
        /// returned as a boxed double.
        /// </summary>
        private Object estimateNearInfinityAsymptote(ScalarDataset1d dataset, LogisticSlope slope) {
            double max = ScalarDataset1dOps.max(dataset).getY();
            double min = ScalarDataset1dOps.min(dataset).getY();
            if (slope == LogisticSlope.Up) return max + 0.10d * (max - min); else return min - 0.10d * (max - min);
        }

        /// <summary>
        /// Mirrors the method above: the same data give 13 for Down and 1 for Up.
        /// </summary>
        private Object estimateNearZeroAsymptote(ScalarDataset1d dataset, LogisticSlope slope) {
            double max = ScalarDataset1dOps.max(dataset).getY();
            double min = ScalarDataset1dOps.min(dataset).getY();
            if (slope == LogisticSlope.Down) return max + 0.10d * (max - min); else return min - 0.10d * (max - min);
        }

        /// <summary>
        /// Builds four entries for a FourPLModel and five otherwise, with g = 1 in the fifth slot.
        /// </summary>
        private double[] MakeParametersFromAd(AD ad) {
            double[] With5Pl = new double[] { ad.a, 0, 0, ad.d, 1 };
            double[] With4Pl = new double[] { ad.a, 0, 0, ad.d };
            if (Model is FourPLModel) return With4Pl; else return With5Pl;
        }
    }
}
