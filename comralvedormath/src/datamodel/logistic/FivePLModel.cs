/*
 * Fits a five-parameter logistic curve by squared error. Starting values come from the first
 * parameter set that FivePLStartingPointEstimator returns. When Constraints is set, getMinimizable
 * wraps the base objective so that it is evaluated only at clipped parameters, and any excursion
 * adds a penalty.
 */
using com.ralvedor.math.function;
using com.ralvedor.math.datamodel;

namespace com.ralvedor.math.datamodel.logistic
{
	/// <summary>
	/// This class implements the 5-parameter logistic model.
	/// </summary>
	public class FivePLModel : SquaredErrorModel1d
	{
		private const int countOfGLessThanOne = 11;
		private const int countOfGGreaterThanOne = 10;
		private const double gLessThanOneFactor = 1.291549665;
		private const double gGreaterThanOneFactor = 1.291549665;
		private const int initialParameterIterations = 3;
		private ABCDGConstraints abcdgConstraints = null;
		
		public FivePLModel() : base() {
			setModelFunction(new FivePLFunction());
		}
		
		public override double[] getInitialParameterEstimates() {
			FivePLStartingPointEstimator abcdGestimator = new FivePLStartingPointEstimator();
			abcdGestimator.Model = this;
			System.Collections.IList abcdGguesses = abcdGestimator.Estimate();
			
			// The estimator must store each of a, b, c, d and g as a boxed double, because
			// unboxing with (double) fails for any other stored type.
			EstimatorParameterSet estimatedParams = (EstimatorParameterSet) abcdGguesses[0];
			ABCDG abcdGparams = new ABCDG(((double)estimatedParams["a"]), ((double)estimatedParams["b"]), ((double)estimatedParams["c"]),
        			((double)estimatedParams["d"]), ((double)estimatedParams["g"]));
			return abcdGparams.array;
		}

		public ABCDGConstraints Constraints {
			get { return abcdgConstraints; }
			set { abcdgConstraints = value; }
		}
		
		
		/// <summary>
		/// A null Constraints value returns the unwrapped base objective.
		/// </summary>
		public override MinimizableNd getMinimizable() {
			MinimizableNd fivePLMinimizable =
						Constraints != null ? new ConstrainedMinimizable(base.getMinimizable(), Constraints) : base.getMinimizable();
			return fivePLMinimizable;
		}
		
		/*
		*@param parameters an abcdg vector
		*/
		public override double[] Constrain(double[] parameters) {
			// The input is read as a, b, c, d, g in that order. This requires Constraints to be
			// set.
			ABCDG inParams = new ABCDG(parameters[0], parameters[1], parameters[2], parameters[3], parameters[4]);
			ABCDG outParams = Constraints.ClipTo(inParams);
			double[] result = {outParams.a, outParams.b, outParams.c, outParams.d, outParams.g};
			return result;
		}
		
		/*
		* This class combines a minimizable with abcdg constraints relating five parameters.
		*/
		protected internal class ConstrainedMinimizable : MinimizableNd, ScalarNd {
			
			/// <summary>
			/// The constructor rejects a null base or null constraints with a
			/// LogisticModelException.
			/// </summary>
			private MinimizableNd baseMinimizable = null;
			private ABCDGConstraints abcdgConstraints = null;
			
			/**
			* @param baseMinimizable The underlying function to minimize.
			* @param abcdgConstraints The constraints the parameters are clipped to.
			*/
			public ConstrainedMinimizable(MinimizableNd baseMinimizable, ABCDGConstraints abcdgConstraints) : base() {
				if (baseMinimizable == null)
					throw new LogisticModelException("Base minimizable is null.  Cannot initialize a ConstrainedMinimizable with a null base minimizable.");
				if (abcdgConstraints == null)
					throw new LogisticModelException("ABCDGConstraints are null.  Cannot initialize a ConstrainedMinimizable with null constraints.");
				this.baseMinimizable = baseMinimizable;
				this.abcdgConstraints = abcdgConstraints;
			}
			
			public double f(double[] x) {
				ABCDG originalLogisticParams = new ABCDG(x[0], x[1], x[2], x[3], x[4]);
				ABCDG clippedLogisticParams = abcdgConstraints.ClipTo(originalLogisticParams);
				double[] logisticParamsArray = {clippedLogisticParams.a, clippedLogisticParams.b, clippedLogisticParams.c, clippedLogisticParams.d, clippedLogisticParams.g};
				// The base objective only ever sees the clipped parameters. The penalty is
				// computed from the unclipped ones, so an optimizer stepping out of bounds sees
				// the cost rise instead of a flat plateau.
				double result = baseMinimizable.f(logisticParamsArray) + abcdgConstraints.ConstraintFunction(originalLogisticParams);
				return result;
			}
			
			public ParameterDesc[] getParameterDescs() {
				return baseMinimizable.getParameterDescs();
			}
			
			public double[] getInitialPoint() {
				return baseMinimizable.getInitialPoint();
			}
		}
	}
}
