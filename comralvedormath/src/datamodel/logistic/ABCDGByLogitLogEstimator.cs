/*
 * Estimates b and c for five-parameter inputs that already carry a, d and g, using a logit-log
 * straight-line fit of the replicate-averaged data. Each input is scored with the model's sum of
 * squared errors and is kept only when NoNans passes on the combined parameters. A
 * LogisticModelException from findBC skips only that input. Any other exception ends the walk and
 * returns the sets gathered so far.
 */
namespace com.ralvedor.math.datamodel.logistic {
    using com.ralvedor.math.datamodel;

    using System;
    using System.Collections;

    using linear;

    public class ABCDGByLogitLogEstimator : LogisticEstimatorBase {
        public ABCDGByLogitLogEstimator() {
        }

        //------------------------InterfaceMethods----------------------------

        public override IList Requires => new string[] { "a", "d", "g" };

        public override IList Produces => new string[] { "a", "b", "c", "d", "g", "sse" };

        public override IList Estimate() {
            IList results = new ArrayList();
            try {
                foreach (IEstimatorParameterSet curInput in Inputs) {
                    SingleDatasetScalarModel1d curModel = (SingleDatasetScalarModel1d)Model;
                    ScalarDataset1d curData = curModel.getData();
                    // The reduced dataset is rebuilt from the model's data for every input.
                    ScalarDataset1d curDataReduced = ScalarDataset1dOps.meanOfReplicateResponses(curData);
                    ADG curADG = new ADG((double)curInput["a"], (double)curInput["d"], (double)curInput["g"]);
                    BC curBC;
                    try {
                        curBC = findBC(curDataReduced, curADG);
                    } catch (LogisticModelException) {
                        // An input whose logit-log regression fails is passed over; the rest go on.
                        continue;
                    }
                    ABCDG curABCDG = new ABCDG(curADG.a, curBC.b, curBC.c, curADG.d, curADG.g);
                    double curSSE = Model.getMinimizable().f(curABCDG.array);
                    // This check runs after the SSE is computed, so a set with a NaN parameter
                    // still reaches the minimizable's f before it is dropped.
                    if (curABCDG.NoNans()) {
                        IEstimatorParameterSet est = new EstimatorParameterSet();
                        est["a"] = curABCDG.a;
                        est["b"] = curABCDG.b;
                        est["c"] = curABCDG.c;
                        est["d"] = curABCDG.d;
                        est["g"] = curABCDG.g;
                        est["sse"] = curSSE;
                        results.Add(est);
                    }
                }
            } catch (Exception) { }

            return results;
        }

        /// <summary>
        /// Follows the four-parameter steps but normalizes with a, d and g. Throws
        /// LogisticModelException when b or c comes out NaN, and Estimate turns that into skipping
        /// the input. Only NaN is tested, so infinite values pass through.
        /// </summary>
        public BC findBC(ScalarDataset1d dataset, ADG adg) {
            ScalarDataset1d nonZeroDataSet = ScalarDataset1dOps.FilterDatapoints(dataset, new ExcludeZeroesPredicate());
            ScalarDataset1d normalizedDataset = FivePLLogisticUtilities.normalizeForLogitLogTransform(nonZeroDataSet, adg);
            ScalarDataset1d transformedDataset = LogisticUtilities.logitLogTransform(normalizedDataset);
            LinearModel lm = new LinearModel(transformedDataset);
            RegressionParameters lmRegr = lm.regress();
            double slope = -lmRegr.getSlope();
            double inflectionPointEtaLog = lmRegr.getIntercept() / slope;
            double inflectionPointEta = Math.Exp(inflectionPointEtaLog);
            if (double.IsNaN(slope) || double.IsNaN(inflectionPointEta)) throw new LogisticModelException("Unable to determine the values of b and c since logit-log regressions failed, likely due to high variances in transformed data.");
            BC bc = new BC(slope, inflectionPointEta);
            return bc;
        }
    }
}
