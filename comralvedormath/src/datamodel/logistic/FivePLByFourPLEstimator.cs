/*
 * Fits a four-parameter model to the same data as the five-parameter Model and reports the result
 * as a 5PL set. The 4PL fit copies the a to d constraints from the 5PL model, and g is fixed at 1.
 * Powell minimization starts from the 4PL model's minimizable. The sse is evaluated at the final
 * point. Model must be a FivePLModel, or the catch returns an empty list.
 */
using System;
using System.Collections;
using com.ralvedor.math.util;
using com.ralvedor.math.minimize;

namespace com.ralvedor.math.datamodel.logistic
{
	/// <summary>
	/// Summary description for FivePLByFourPLEstimator.
	/// </summary>
	public class FivePLByFourPLEstimator : LogisticEstimatorBase
	{
		public override IList Requires
		{
			get
			{
				return new string[] { };
			}
		}

		public override IList Produces
		{
			get
			{
				return new string[] { "a", "b", "c", "d", "g", "sse" };
			}
		}

		public override IList Estimate()
		{
			ArrayList results = new ArrayList();

			try
			{
				FourPLModel model = new FourPLModel();
				model.setData( ((SingleDatasetScalarModel1d)Model).getData() );
				model.Constraints = new ABCDConstraints();
				model.Constraints.a = ((FivePLModel)Model).Constraints.a;
				model.Constraints.b = ((FivePLModel)Model).Constraints.b;
				model.Constraints.c = ((FivePLModel)Model).Constraints.c;
				model.Constraints.d = ((FivePLModel)Model).Constraints.d;

				PowellHeuristicMinimizer min = new PowellHeuristicMinimizer();
				min.setFunctionToMinimize(model.getMinimizable());
				// Stopping is governed by the function tolerance alone, set a million times above
				// the double precision reported by MathUtils.
				min.setUseFTol(true);
				min.setUseMaxIterations(false);
				min.setRequiredFTol(MathUtils.getDoublePrecision() * 1e6);
				min.setMaxIterations(1000);
				min.minimize();

				// Slots 0 to 3 of the final point are read as a, b, c and d.
				double sse = min.getFunctionToMinimize().f( min.getFinalPoint() );
				EstimatorParameterSet set = new EstimatorParameterSet();
				set["a"] = min.getFinalPoint()[0];
				set["b"] = min.getFinalPoint()[1];
				set["c"] = min.getFinalPoint()[2];
				set["d"] = min.getFinalPoint()[3];
				set["g"] = 1d;
				set["sse"] = sse;
				results.Add(set);
			}
			catch(Exception)
			{
			
			}

			return results;
		}
	}
}
