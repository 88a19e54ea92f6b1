/*
 * Builds every combination of a and d from the input sets. Each input holding both keys passes
 * through unchanged. Every ordered pair of distinct inputs also adds one set, with a taken from
 * the first input and d from the second.
 */
using System;
using System.Collections;

namespace com.ralvedor.math.datamodel.logistic
{
	/// <summary>
	/// Summary description for ADMixingEstimator.
	/// </summary>
	public class ADMixingEstimator : LogisticEstimatorBase
	{
		public override IList Requires
		{
			get
			{
				return new string[] { "a_", "d_" };
			}
		}

		public override IList Produces
		{
			get
			{
				return new string[] { "a", "d" };
			}
		}

		public override IList Estimate()
		{
			ArrayList results = new ArrayList();
			
			try
			{
				foreach (IEstimatorParameterSet aSet in Inputs)
				{
					if (aSet.Contains("a") && aSet.Contains("d"))
						results.Add(aSet);

					foreach (IEstimatorParameterSet dSet in Inputs)
					{
						// This compares references, so an input is never mixed with itself, but
						// two separate sets holding equal values still are.
						if (aSet == dSet)
							continue;

						// Example: inputs P and Q, each holding a and d, give P, (Pa, Qd), Q and
						// (Qa, Pd). In general n such inputs give n² results.
						if (aSet.Contains("a") && dSet.Contains("d"))
						{
							IEstimatorParameterSet mix = new EstimatorParameterSet();
							mix["a"] = aSet["a"];
							mix["d"] = dSet["d"];
							results.Add(mix);
						}
					}
				}
			}
			catch
			{
			}
			return results;
		}
	}
}
