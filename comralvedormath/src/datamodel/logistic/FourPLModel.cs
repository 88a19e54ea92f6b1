/*
 * Fits a four-parameter logistic curve by squared error. Starting values come from the first
 * parameter set that FourPLStartingPointEstimator returns. When Constraints is set, getMinimizable
 * returns a wrapper that evaluates the base objective at clipped parameters and adds a penalty
 * computed from the unclipped ones.
 */
using com.ralvedor.math.datamodel;
using com.ralvedor.math.function;

namespace com.ralvedor.math.datamodel.logistic
{
	/// <summary>
	/// This class implements the 4-parameter logistic model.
	/// </summary>
	public class FourPLModel : SquaredErrorModel1d
	{
		private ABCDConstraints abcdConstraints = null;
		
		public FourPLModel() : base() {
			setModelFunction(new FourPLFunction());
		}
		
		public override double[] getInitialParameterEstimates() {
			FourPLStartingPointEstimator abcdEstimator = new FourPLStartingPointEstimator();
			abcdEstimator.Model = this;
			System.Collections.IList abcdGuesses = abcdEstimator.Estimate();
			// Each of a, b, c and d must be stored as a boxed double, or the (double) unboxing
			// throws.
			EstimatorParameterSet estimatedParams = (EstimatorParameterSet) abcdGuesses[0];
			ABCD abcdParams = new ABCD(((double)estimatedParams["a"]), ((double)estimatedParams["b"]), ((double)estimatedParams["c"]),
        			((double)estimatedParams["d"]));
			return abcdParams.array;
		}
		
		public ABCDConstraints Constraints {
			get { return abcdConstraints; }
			set { abcdConstraints = value; }
		}
		
		
		public override MinimizableNd getMinimizable() {
			MinimizableNd fourPLMinimizable =
						Constraints != null ? new ConstrainedMinimizable(base.getMinimizable(), Constraints) : base.getMinimizable();
			return fourPLMinimizable;
		}
		
		/*
		*@param parameters an abcd vector
		*/
		public override double[] Constrain(double[] parameters) {
			// The vector is read as a, b, c, d in that order. This requires Constraints to be set.
			ABCD inParams = new ABCD(parameters[0], parameters[1], parameters[2], parameters[3]);
			ABCD outParams = Constraints.ClipTo(inParams);
			double[] result = {outParams.a, outParams.b, outParams.c, outParams.d};
			return result;
		}
		
		/*
		* This class combines a minimizable with abcd constraints relating four parameters.
		*/
		protected internal class ConstrainedMinimizable : MinimizableNd, ScalarNd {
			
			private MinimizableNd baseMinimizable = null;
			private ABCDConstraints abcdConstraints = null;
			
			/**
			* @param baseMinimizable The underlying function to minimize.
			* @param abcdConstraints The constraints the parameters are clipped to.
			*/
			public ConstrainedMinimizable(MinimizableNd baseMinimizable, ABCDConstraints abcdConstraints) : base() {
				// Both collaborators are checked here, so f never needs to test for null.
				if (baseMinimizable == null)
					throw new LogisticModelException("Base minimizable is null.  Cannot initialize a ConstrainedMinimizable with a null base minimizable.");
				if (abcdConstraints == null)
					throw new LogisticModelException("ABCDConstraints are null.  Cannot initialize a ConstrainedMinimizable with null constraints.");
				this.baseMinimizable = baseMinimizable;
				this.abcdConstraints = abcdConstraints;
			}
			
			public double f(double[] x) {
				ABCD originalLogisticParams = new ABCD(x[0], x[1], x[2], x[3]);
				ABCD clippedLogisticParams = abcdConstraints.ClipTo(originalLogisticParams);
				double[] logisticParamsArray = {clippedLogisticParams.a, clippedLogisticParams.b, clippedLogisticParams.c, clippedLogisticParams.d};
				// Clipping keeps the base evaluation within bounds. The penalty uses the original
				// point, so moves outside the bounds still change the value.
				double result = baseMinimizable.f(logisticParamsArray) + abcdConstraints.ConstraintFunction(originalLogisticParams);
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
