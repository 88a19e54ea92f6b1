/*
 * Fits a, b, c and d of a FivePLFunction by least squares while g stays at a fixed value set on
 * the model. The starting point comes from the first parameter set that a
 * FourPLStartingPointEstimator returns. getMinimizable wraps the base squared-error minimizable,
 * so each trial point is clipped to the ABCD constraints, extended with g to five values and
 * evaluated. It is then charged a penalty computed on the point before clipping.
 */
using System.Collections;
using com.ralvedor.math;
using com.ralvedor.math.function;
using com.ralvedor.math.util;

namespace com.ralvedor.math.datamodel.logistic
{
	public class FivePLConstantGModel:SquaredErrorModel1d
	{
		private ABCDConstraints m_ABCDConstraints  = null;
		private double         m_g                 = 1;

		public FivePLConstantGModel() : base()
		{
			setModelFunction(new FivePLFunction());
			Constraints = new ABCDConstraints();
		}

		public double g
		{
			get
			{
				return m_g;
			}
			set
			{
				m_g = value;
			}
		}

		public ABCDConstraints Constraints
		{
			get
			{
				return m_ABCDConstraints;
			}
			set
			{
				m_ABCDConstraints = value;
			}
		}


		public override double[] getInitialParameterEstimates()
		{
			FourPLStartingPointEstimator estimator = new FourPLStartingPointEstimator();
			estimator.Model = this;
			// Only the first estimate is used, and its values are unboxed with double casts, so
			// the estimator must store them as boxed doubles.
			IList  estimates      = estimator.Estimate();

			EstimatorParameterSet parameterSet = (EstimatorParameterSet)estimates[0];
				
			ABCD parms = new ABCD((double)parameterSet["a"], (double)parameterSet["b"], (double)parameterSet["c"], (double)parameterSet["d"]);
			return parms.array;
		}

		public override MinimizableNd getMinimizable()
		{
			// Constraints and g are captured when the wrapper is built. A later change to g or a
			// new Constraints object does not reach an existing wrapper, but changes made inside
			// the same ABCDConstraints object do.
			return new ConstrainedMinimizable(base.getMinimizable(), Constraints, g);
		}

		public override double[] Constrain(double[] parameters)
		{
			// Only the first four entries are read and a four-element array comes back, so any
			// value in slot 4 is dropped.
			ABCD toConstrain = new ABCD(parameters[0], parameters[1], parameters[2], parameters[3]);
			ABCD newABCD     = Constraints.ClipTo(toConstrain);

			double[] ret;

			ret    = new double[]{newABCD.a, newABCD.b, newABCD.c, newABCD.d};

			return ret;
		}

		protected internal class ConstrainedMinimizable:MinimizableNd, ScalarNd
		{

			private MinimizableNd   baseMinimizable = null;
			private ABCDConstraints abcdConstraints = null;
			private double          g               = 1.0;

			public ConstrainedMinimizable(MinimizableNd baseMinimizable, ABCDConstraints abcdConstraints, double g)
			{
				if (baseMinimizable == null)
					throw new LogisticModelException("Base minimizable is null.  Cannot initialize a ConstrainedMinimizable with a null base minimizable.");

				if (abcdConstraints == null)
					throw new LogisticModelException("ABCDConstraints are null.  Cannot initialize a ConstrainedMinimizable with null constraints.");
	        
				this.baseMinimizable = baseMinimizable;
				this.abcdConstraints = abcdConstraints;
				this.g               = g;
			}

			public double f(double[] x)
			{
				ABCD   abcd             = new ABCD(x[0], x[1], x[2], x[3]);
				ABCD   constrainedABCD  = abcdConstraints.ClipTo(abcd);
				double[] constrainedX;
				double result;

				// g is appended in slot 4 because the wrapped minimizable writes all five function
				// parameters from this vector.
				constrainedX = new double[]{constrainedABCD.a, constrainedABCD.b, constrainedABCD.c, constrainedABCD.d, g};
	        
				// The penalty uses the point before clipping, so two points that clip to the same
				// ABCD can still get different objective values.
				result = baseMinimizable.f(constrainedX) + abcdConstraints.ConstraintFunction(abcd);

				return result;
			}

			public ParameterDesc[] getParameterDescs()
			{
				ParameterDesc[] baseDescs            = baseMinimizable.getParameterDescs();
				ParameterDesc[] parameterDescriptors;

				// Only the first four descriptors are exposed, matching the four free entries of
				// the trial point.
				parameterDescriptors = new ParameterDesc[]{baseDescs[0], baseDescs[1], baseDescs[2], baseDescs[3]};

				return parameterDescriptors;
			}

			public double[] getInitialPoint()
			{
				// will never use this
				return null;
			}
		}
	}
}
