/*
 * Takes fixed asymptotes a and d from each input, estimates b and c from a straight-line fit to
 * logit-log transformed data, and scores the full set with the model's sum of squared errors.
 * Estimate walks Inputs in order and appends one parameter set per input. The Model must be a
 * SingleDatasetScalarModel1d. Any exception stops the walk, and the sets gathered before it are
 * returned.
 */
namespace com.ralvedor.math.datamodel.logistic {
    using com.ralvedor.math.datamodel;

    using System;
    using System.Collections;

    using linear;

    public class ABCDByLogitLogEstimator : LogisticEstimatorBase {
        public ABCDByLogitLogEstimator() {
        }

        //------------------------InterfaceMethods----------------------------

        public override IList Requires => new string[] { "a", "d" };

        public override IList Produces => new string[] { "a", "b", "c", "d", "sse" };

        public override IList Estimate() {
            IList results = new ArrayList();
            try {
                foreach (IEstimatorParameterSet curInput in Inputs) {
                    SingleDatasetScalarModel1d curModel = (SingleDatasetScalarModel1d)Model;
                    ScalarDataset1d curData = curModel.getData();
                    ScalarDataset1d curDataReduced = ScalarDataset1dOps.meanOfReplicateResponses(curData);
                    AD curAD = new AD((double)curInput["a"], (double)curInput["d"]);
                    BC curBC = findBC(curDataReduced, curAD);
                    ABCD curABCD = new ABCD(curAD.a, curBC.b, curBC.c, curAD.d);
                    double curSSE = Model.getMinimizable().f(curABCD.array);
                    IEstimatorParameterSet est = new EstimatorParameterSet();
                    est["a"] = curABCD.a;
                    est["b"] = curABCD.b;
                    est["c"] = curABCD.c;
                    est["d"] = curABCD.d;
                    est["sse"] = curSSE;
                    results.Add(est);
                }
            } catch (Exception) { }

            return results;
        }

        /// <summary>
        /// Drops points through ExcludeZeroesPredicate, normalizes the rest with a and d,
        /// transforms them and regresses. b is the negated line slope and c is exp(intercept / b).
        /// Example: a fitted slope of −2 and an intercept of 4 give b = 2 and c = e² ≈ 7.39. A
        /// failed fit yields NaN values, and these are returned as they are.
        /// </summary>
        public BC findBC(ScalarDataset1d dataset, AD ad) {
            ScalarDataset1d nonZeroDataSet = ScalarDataset1dOps.FilterDatapoints(dataset, new ExcludeZeroesPredicate());
            ScalarDataset1d normalizedDataset = FourPLLogisticUtilities.normalizeForLogitLogTransform(nonZeroDataSet, ad);
            ScalarDataset1d transformedDataset = LogisticUtilities.logitLogTransform(normalizedDataset);
            LinearModel lm = new LinearModel(transformedDataset);
            RegressionParameters lmRegr = lm.regress();
            double slope = -lmRegr.getSlope();
            double inflectionPointEtaLog = lmRegr.getIntercept() / slope;
            double inflectionPointEta = Math.Exp(inflectionPointEtaLog);
            BC bc = new BC(slope, inflectionPointEta);
            return bc;
        }
    }
}
