/*
 * Picks the single input set with the lowest "sse" value. The result holds at most that one set,
 * and is empty when there are no inputs or reading any sse fails.
 */
using System.Collections;

namespace com.ralvedor.math.datamodel.logistic
{
	/// <summary>
	/// Summary description for BestSSeEstimator.
	/// </summary>
	public class BestSSeEstimator : LogisticEstimatorBase
	{
		public override IList Requires
		{
			get
			{
				return new string[] {"sse", "other"};
			}
		}

		public override IList Produces
		{
			get
			{
				return new string[] {"sse", "other"};
			}
		}
	
		public override IList Estimate()
		{
			ArrayList results = new ArrayList();

			try
			{
				double thisSse;
				double min = double.MaxValue;
				IEstimatorParameterSet minSet = null;

				foreach (IEstimatorParameterSet set in Inputs)
				{
					thisSse = (double)set["sse"];
					// The strict comparison keeps the first of equal minima. It never selects a
					// NaN sse, nor an sse equal to double.MaxValue.
					if (thisSse < min)
					{
						min = thisSse;
						minSet = set;
					}
				}

				if (minSet != null)
					results.Add(minSet);
			}
			catch
			{
			}
			return results;
		}
	}
}
