/*
 * Chains estimators to get one 4PL starting point. The slope direction feeds two a, d estimators.
 * Their results are merged and cross-mixed. Each mixed pair is fitted two ways: by multipoint
 * solving and by ABCDByLogitLogEstimator. The single set with the lowest sse across both is
 * returned. Each stage's Inputs is set just before its Estimate runs. An empty dataset makes the
 * slope step throw, and that exception is not caught here.
 */
using System.Collections;
using com.ralvedor.math.util;

namespace com.ralvedor.math.datamodel.logistic
{
	/// <summary>
	/// Summary description for FourPLStartingPointEstimator.
	/// </summary>
	public class FourPLStartingPointEstimator : LogisticEstimatorBase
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
			LogisticSlopeEstimator	logisticSlopeEstimator = new LogisticSlopeEstimator();
			logisticSlopeEstimator.Model = Model;
			ADByMinMaxOfDataEstiimator aDByMinMaxOfDataEstiimator = new ADByMinMaxOfDataEstiimator();
			aDByMinMaxOfDataEstiimator.Model = Model;
			ADByCrmEstimator aDByCrmEstimator = new ADByCrmEstimator();
			aDByCrmEstimator.Model = Model;
			ADMixingEstimator aDMixingEstimator = new ADMixingEstimator();
			aDMixingEstimator.Model = Model;
			ABCDByLogitLogEstimator aBCDByLogitLogEstimator = new ABCDByLogitLogEstimator();
			aBCDByLogitLogEstimator.Model = Model;
			FourPLMultipointInitialFitEstimator fourPLMultipointInitialFitEstimator = new FourPLMultipointInitialFitEstimator();
			fourPLMultipointInitialFitEstimator.Model = Model;
			BestSSeEstimator bestSSeEstimator = new BestSSeEstimator();
			bestSSeEstimator.Model = Model;

			// A list holding one set with a "slope"; both a, d estimators read it.
			IList slope = logisticSlopeEstimator.Estimate();
			aDByMinMaxOfDataEstiimator.Inputs = slope;
			IList adByMinMax = aDByMinMaxOfDataEstiimator.Estimate();
			aDByCrmEstimator.Inputs = slope;
			IList adByCrm = aDByCrmEstimator.Estimate();
			
			// combine the ADs estimates from minmax and CRM.
			ArrayList combinedAds = new ArrayList();
			combinedAds.AddRange(adByMinMax);
			combinedAds.AddRange(adByCrm);
			
			// Mix all of the As and Ds combinations and get a big A and D list:
			aDMixingEstimator.Inputs = combinedAds;
			// With n inputs holding both a and d, this gives n² pairs.
			IList combinatorializedAds = aDMixingEstimator.Estimate();
			
			// For all of these AD combos, estimate A, B, C, and D
			ArrayList allABCDEstimates = new ArrayList();

			fourPLMultipointInitialFitEstimator.Inputs = combinatorializedAds;
			IList estimates = fourPLMultipointInitialFitEstimator.Estimate();

			allABCDEstimates.AddRange(estimates);

			aBCDByLogitLogEstimator.Inputs = combinatorializedAds;
			// Both fitters see the same mixed pairs, and their results share one pool.
			estimates = aBCDByLogitLogEstimator.Estimate();
			allABCDEstimates.AddRange(estimates);
			
			bestSSeEstimator.Inputs = allABCDEstimates;
			// Returns at most one set: the pooled candidate with the lowest sse.
			IList best = bestSSeEstimator.Estimate();
			return best;
		}
	}
}
