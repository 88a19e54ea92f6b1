/*
 * Polishes a, b, c and d while g is held at each input's value. It does this by minimizing a
 * FivePLConstantGModel that copies the data and the a–d constraints of the current Model. The
 * Model must be a FivePLModel, or the cast fails and an empty list comes back. A single minimizer
 * is reused, and for every input g is set on the shared constant-g model before its error function
 * is handed to the minimizer.
 */
namespace com.ralvedor.math.datamodel.logistic {
    using com.ralvedor.math.datamodel;
    using com.ralvedor.math.minimize;

    using System;
    using System.Collections;

    using linear;

    public class ABCDGPolishingAlgorithm2Estimator : LogisticEstimatorBase {
        public ABCDGPolishingAlgorithm2Estimator() {
        }

        //------------------------InterfaceMethods----------------------------

        public override IList Requires => new string[] { "a", "b", "c", "d", "g" };

        public override IList Produces => new string[] { "a", "b", "c", "d", "g", "sse" };

        public int PolishIterations { get => polishIterations; set => polishIterations = value; }

        public override IList Estimate() {
            IList results = new ArrayList();

            try {
                FivePLConstantGModel constG = new FivePLConstantGModel();
                constG.setData(((FivePLModel)Model).getData());
                constG.Constraints.a = ((FivePLModel)Model).Constraints.a;
                constG.Constraints.b = ((FivePLModel)Model).Constraints.b;
                constG.Constraints.c = ((FivePLModel)Model).Constraints.c;
                constG.Constraints.d = ((FivePLModel)Model).Constraints.d;
                MinimizerNd minimizer = new PowellHeuristicMinimizer();
                minimizer.setUseFTol(false);
                minimizer.setUseMaxIterations(true);
                minimizer.setMaxIterations(polishIterations);
                foreach (IEstimatorParameterSet curInput in Inputs) {
                    ABCD curABCD = new ABCD((double)curInput["a"], (double)curInput["b"], (double)curInput["c"], (double)curInput["d"]);
                    // g must be set before setFunctionToMinimize and before the SSE below, because
                    // both take constG's minimizable for this input.
                    constG.g = (double)curInput["g"];
                    minimizer.setFunctionToMinimize(constG.getMinimizable());
                    double[] initialData = curABCD.array;
                    minimizer.setInitialPoint(initialData);
                    double[] finalPoint;
                    try {
                        minimizer.minimize();
                        // On MinimizerException the four starting values are kept.
                        finalPoint = (double[])minimizer.getFinalPoint().Clone();
                    } catch (MinimizerException) {
                        finalPoint = (double[])initialData.Clone();
                    }
                    // An input need not carry an "sse" key. The value is read but never goes into
                    // the output.
                    double originalSSE = curInput.Contains("sse") ? (double)curInput["sse"] : double.NaN;
                    // This SSE belongs to the constant-g model at the polished a–d values, so it
                    // reflects the input's g.
                    double emperricalFinalSSE = constG.getMinimizable().f(finalPoint);
                    IEstimatorParameterSet est = new EstimatorParameterSet();
                    est["a"] = finalPoint[0];
                    est["b"] = finalPoint[1];
                    est["c"] = finalPoint[2];
                    est["d"] = finalPoint[3];
                    // g passes through unchanged; only positions 0 to 3 come from the minimizer.
                    est["g"] = constG.g;
                    est["sse"] = emperricalFinalSSE;
                    results.Add(est);
                }
            } catch (Exception) { }

            return results;
        }

        /// <summary>
        /// Default cap of 4 iterations.
        /// </summary>
        private int polishIterations = 4;
    }
}
