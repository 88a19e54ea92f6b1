/*
 * For each input slope direction, fits a power curve c + r·x^m near each end of the x range and
 * takes the fitted c values as asymptote estimates. Whether an end gives a or d depends on whether
 * the slope is Down or Up. An input where neither end yields a fit adds nothing. An exception,
 * such as the one thrown for four or fewer points, ends the walk with the sets gathered so far.
 */
namespace com.ralvedor.math.datamodel.logistic {
    using com.ralvedor.math.datamodel;

    using System;
    using System.Collections;

    /// <summary>
    /// Produces asymptotes from end-wise power fits and then clamps them through the model's
    /// constraints.
    /// </summary>
    public class ADByCrmEstimator : CrmEstimatorBase {
        public ADByCrmEstimator() {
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
                    CRM nearZero = findNearZeroCRM(curDataReduced, slope);
                    CRM nearInfinity = findNearInfCRM(curDataReduced, slope);
                    IEstimatorParameterSet ads = calcAD(nearZero, nearInfinity, slope);
                    if (ads != null) {
                        // Only positions 0 (a) and 3 (d) are filled. b, c and g stay 0 while
                        // Constrain runs, and only those two positions are read back.
                        double[] initialParameters = new double[5];
                        if (ads.Contains("a")) initialParameters[0] = (double)ads["a"];
                        if (ads.Contains("d")) initialParameters[3] = (double)ads["d"];
                        double[] constrainedParameters = curModel.Constrain(initialParameters);
                        IEstimatorParameterSet result = null;
                        if (ads.Contains("a")) {
                            result = new EstimatorParameterSet();
                            result["a"] = constrainedParameters[0];
                        }
                        if (ads.Contains("d")) {
                            // A result holds only the keys that had a fit, so a consumer may find
                            // a without d, or d without a.
                            result = (result == null) ? new EstimatorParameterSet() : result;
                            result["d"] = constrainedParameters[3];
                        }
                        if (result != null) results.Add(result);
                    }
                }
            } catch (Exception) { }

            return results;
        }

        /// <summary>
        /// For Down, the near-zero c is a and the near-infinity c is d; Up swaps the ends. Any
        /// other slope throws. The method returns null when neither end was found.
        /// </summary>
        private IEstimatorParameterSet calcAD(CRM nearZero, CRM nearInfinity, LogisticSlope slope) {
            IEstimatorParameterSet est = new EstimatorParameterSet();
            if (slope == LogisticSlope.Down) {
                if (nearZero != null) est["a"] = nearZero.c;
                if (nearInfinity != null) est["d"] = nearInfinity.c;
            } else if (slope == LogisticSlope.Up) {
                if (nearInfinity != null) est["a"] = nearInfinity.c;
                if (nearZero != null) est["d"] = nearZero.c;
            } else throw new LogisticModelException("Indeterminant slope");
            if (!est.Contains("a") && !est.Contains("d")) est = null;
            return est;
        }
    }
}
