/*
 * Derives starting values for a, d and g from the model's data, once for each input set that
 * carries a "slope". The replicate responses are averaged first. Two CRM fits are then found, one
 * near zero and one near infinity, and calcADG combines them. The guess passes through the model's
 * Constrain before it is emitted.
 */
using System.Collections;

namespace com.ralvedor.math.datamodel.logistic
{
	/// <summary>
	/// Summary description for ADGByCRMEstimator.
	/// </summary>
	public class ADGByCRMEstimator : CrmEstimatorBase
	{
		public override IList Requires
		{
			get
			{
				return new string[] { "slope" };
			}
		}

		public override IList Produces
		{
			get
			{
				return new string[] { "a", "d", "g" };
			}
		}

		public override IList Estimate()
		{
			ArrayList results = new ArrayList();

			// If any input throws, the loop stops; sets already added are still returned.
			try
			{
				foreach (IEstimatorParameterSet set in Inputs)
				{
					SingleDatasetScalarModel1d model = (SingleDatasetScalarModel1d)Model;
					ScalarDataset1d dataset = model.getData();
					ScalarDataset1d meanResponses = ScalarDataset1dOps.meanOfReplicateResponses(dataset);
					LogisticSlope slope = (LogisticSlope)set["slope"];
					// Either CRM may be null; findADG then returns null and this input adds
					// nothing.
					CRM nearZero = findNearZeroCRM(meanResponses, slope);
					CRM nearInfinity = findNearInfCRM(meanResponses, slope);

					IEstimatorParameterSet adg = findADG(nearZero, nearInfinity, slope);

					if (adg != null)
					{
						// Constrain takes a five-slot vector, so a, d and g go in slots 0, 3 and 4
						// with zeros in slots 1 and 2; only slots 0, 3 and 4 are read back.
						double[] guess = new double[] { (double)adg["a"], 0.0, 0.0, (double)adg["d"], (double)adg["g"] };
						double[] constrained = model.Constrain(guess);
						
						EstimatorParameterSet newresult = new EstimatorParameterSet();
						newresult["a"] = constrained[0];
						newresult["d"] = constrained[3];
						newresult["g"] = constrained[4];
						results.Add(newresult);
					}
				}
			}
			catch
			{
			}

			return results;
		}
	
		private IEstimatorParameterSet findADG(CRM zero, CRM inf, LogisticSlope slope)
		{
			IEstimatorParameterSet result = null;
			if (zero != null && inf != null)
				result = calcADG(zero, inf, slope);
			return result;
		}

		private IEstimatorParameterSet calcADG(CRM nearZero, CRM nearInfinity, LogisticSlope slope)
		{
			IEstimatorParameterSet result = new EstimatorParameterSet();
			// Every slope other than Down takes the else branch, Unknown included, and there the
			// two CRMs swap roles. Example for Down: nearZero.m = 2 and nearInfinity.m = -1 give g
			// = -(-1)/2 = 0.5.
			if (slope == LogisticSlope.Down)
			{
				result["a"] = nearZero.c;
				result["d"] = nearInfinity.c;
				result["g"] = -nearInfinity.m / nearZero.m;
			}
			else
			{
				result["a"] = nearInfinity.c;
				result["d"] = nearZero.c;
				result["g"] = -nearZero.m / nearInfinity.m;
			}
			return result;
		}
	}
}
