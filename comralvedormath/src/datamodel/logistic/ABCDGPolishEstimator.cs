/*
 * Refines complete five-parameter sets with a short Powell-style minimization of the model's error
 * function, starting from each input. One minimizer is set up before the loop and reused for every
 * input, with only its starting point changed. It stops on an iteration cap rather than a
 * tolerance. Set PolishIterations before calling Estimate, because the cap is read once per call.
 */
namespace com.ralvedor.math.datamodel.logistic {
    using com.ralvedor.math.datamodel;
    using com.ralvedor.math.minimize;

    using System;
    using System.Collections;

    using linear;

    public class ABCDGPolishEstimator : LogisticEstimatorBase {
        public ABCDGPolishEstimator() {
        }

        //------------------------InterfaceMethods----------------------------

        public override IList Requires => new string[] { "a", "b", "c", "d", "g" };

        public override IList Produces => new string[] { "a", "b", "c", "d", "g", "sse" };

        public int PolishIterations { get => polishIterations; set => polishIterations = value; }

        public override IList Estimate() {
            IList results = new ArrayList();
            try {
                MinimizerNd minimizer = new PowellHeuristicMinimizer();
                minimizer.setFunctionToMinimize(Model.getMinimizable());
                minimizer.setUseFTol(false);
                minimizer.setUseMaxIterations(true);
                minimizer.setMaxIterations(polishIterations);
                foreach (IEstimatorParameterSet curInput in Inputs) {
                    ABCDG curABCDG = new ABCDG((double)curInput["a"], (double)curInput["b"], (double)curInput["c"],
                                               (double)curInput["d"], (double)curInput["g"]);
                    double[] initialData = curABCDG.array;
                    minimizer.setInitialPoint(initialData);
                    double[] finalPoint;
                    try {
                        minimizer.minimize();
                        // The final point is copied before it goes into the result. On
                        // MinimizerException the starting values are reported as the polished
                        // ones.
                        finalPoint = (double[])minimizer.getFinalPoint().Clone();
                    } catch (MinimizerException) {
                        finalPoint = (double[])initialData.Clone();
                    }
                    double emperricalFinalSSE = Model.getMinimizable().f(finalPoint);
                    IEstimatorParameterSet est = new EstimatorParameterSet();
                    // Positions 0 to 4 are read back as a, b, c, d and g, so the minimizable's
                    // parameter order must match.
                    est["a"] = finalPoint[0];
                    est["b"] = finalPoint[1];
                    est["c"] = finalPoint[2];
                    est["d"] = finalPoint[3];
                    est["g"] = finalPoint[4];
                    est["sse"] = emperricalFinalSSE;
                    results.Add(est);
                }
            } catch (Exception) { }

            return results;
        }

        /// <summary>
        /// Default cap of 4 iterations per input.
        /// </summary>
        private int polishIterations = 4;
    }
}
