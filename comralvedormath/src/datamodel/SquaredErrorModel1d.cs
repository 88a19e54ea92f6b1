/*
 * Adds a weighted sum-of-squared-residuals objective to the scalar model. getMinimizable wraps the
 * model in SumOfSquaredErrorsMinimizable, whose f writes a trial point into the model function's
 * parameter array and then calls sumOfSquaredError. That call refreshes the residuals and weights
 * them. getFitStatistics evaluates the model's minimizable at a final point and derives degrees of
 * freedom, residual variance and a chi-square value from that.
 */
using com.ralvedor.math.function;
using com.ralvedor.math.probability.distributions;

namespace com.ralvedor.math.datamodel
{
	public abstract class SquaredErrorModel1d : DefaultScalarModel1d
	{
		public SquaredErrorModel1d():base()
		{
		}

		public override MinimizableNd getMinimizable()
		{
			// Each call returns a new wrapper with no parameter map, so its f takes the
			// whole-vector branch.
			return new SumOfSquaredErrorsMinimizable(this);
		}

		public virtual double sumOfSquaredError()
		{
			// Residuals are recomputed from the function's current parameters first, so the sum
			// reflects the last parameter write.
			updateErrorVec();
			double                  each      = 0.0;
			double                  result    = 0.0;
			int                     i         = 0;

			ScalarModelpoint1d     [] data    = getData().getData();
			double                  [] errors  = getErrorVec();

			for (i = 0, result = 0.0; i < getErrorVec().Length; i++)
			{
				each = errors[i];
				// Each squared residual is scaled by its point's weight. Errors 0.5 and -1 with
				// weights 1 and 2 give 0.25 + 2 = 2.25, and no points give 0.
				result += data[i].getWeight() * each * each;
			}

			return result;
		}

		public SquaredErrorFitStatistics getFitStatistics(double[] bestPoint)
		{
			return new SquaredErrorFitStatistics(this, bestPoint);
		}

		protected internal class SumOfSquaredErrorsMinimizable:MinimizableNd, ScalarNd
		{
			private void InitBlock(SquaredErrorModel1d enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private SquaredErrorModel1d enclosingInstance;
			internal int[] parameterMap = null;

			public SumOfSquaredErrorsMinimizable(SquaredErrorModel1d enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}

			public virtual double f(double[] x)
			{ 
				int[] map = getParameterMap();

				// With a map as long as the trial point, each x[i] is written to parameter slot
				// map[i] and the rest keep their current values.
				if (map != null && map.Length == x.Length)
				{
					// The array from getParameters is written in place, so with FivePLFunction the
					// function keeps the trial point after f returns.
					double[] currentParms = enclosingInstance.getModelFunction().getParameters();
					for (int i = 0; i < x.Length; i++)
						currentParms[map[i]] = x[i];
				}
				else
					com.ralvedor.math.util.VectorArrayOps.copy(x, enclosingInstance.getModelFunction().getParameters());

				return enclosingInstance.sumOfSquaredError();
			}

			public virtual ParameterDesc[] getParameterDescs()
			{
				ParameterDesc[] functionParms = enclosingInstance.getModelFunction().getParameterDescs();
				ParameterDesc[] result        = functionParms;

				// Descriptors are reordered only when the map length equals the function's
				// parameter count. result[i] is functionParms[map[i]], so map {2,0,1} over
				// descriptors {A,B,C} gives {C,A,B}.
				if (getParameterMap() != null && getParameterMap().Length == functionParms.Length)
				{
					result = new ParameterDesc[functionParms.Length];
					for (int i = 0; i < functionParms.Length; i++)
						result[i] = functionParms[getParameterMap()[i]];
					return result;
				}
				else
					return enclosingInstance.getModelFunction().getParameterDescs();
			}

			public virtual double[] getInitialPoint()
			{
				return enclosingInstance.getInitialParameterEstimates();
			}

			public virtual int[] getParameterMap()
			{
				return parameterMap;
			}

			public virtual void setParameterMap(int[] parameterMap)
			{
				this.parameterMap = parameterMap;
			}
		}

		public class SquaredErrorFitStatistics
		{
			public double Sse
			{
				get
				{
					return sse;
				}
				
			}
			public int Df
			{
				get
				{
					return df;
				}
				
			}
			public double Resvar
			{
				get
				{
					return resvar;
				}
				
			}
			public double FitProb
			{
				get
				{
					return fitprob;
				}
				
			}
			private double                        sse     = 0.0;
			private int                           df      = 0;
			private double                        resvar  = 0.0;
			private double                        fitprob = 0.0;
			private SquaredErrorModel1d enclosingInstance = null;

			public SquaredErrorFitStatistics(SquaredErrorModel1d enclosingInstance, double[] finalPoint)
			{
				this.enclosingInstance = enclosingInstance;
				// This goes through the virtual getMinimizable, so the sse includes anything an
				// overriding minimizable adds, and the final point is left written into the model
				// function.
				sse = this.enclosingInstance.getMinimizable().f(finalPoint);
				df  = enclosingInstance.getDf();

				// The division is done in double, so a df of 0 gives infinity or NaN rather than
				// an exception.
				resvar       = sse / df;
				fitprob      = new ChiSquare().chiSquare(sse, df);
			}
		}
	}
}
