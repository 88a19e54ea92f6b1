/*
 * Chains estimators into one 5PL starting point. Each estimator's Inputs is set just before its
 * Estimate runs. Slope feeds two a, d estimators, and their merged sets are cross-mixed. The mixed
 * pairs go to multipoint fitting and to g guessing. CRM-based a, d, g sets join the guesses, and
 * ABCDGByLogitLogEstimator turns them into full sets. Its results and the multipoint fits are
 * pooled. The best 70% are polished, the best 70% of those are kept, and the single lowest-sse set
 * is returned. No exception is caught here.
 */
using System.Collections;

namespace com.ralvedor.math.datamodel.logistic
{
	/// <summary>
	/// Summary description for FivePLStartingPointEstimator.
	/// </summary>
	public class FivePLStartingPointEstimator : LogisticEstimatorBase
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
			// Model must be a FivePLModel, because the g constraint bounds are read from it.
			FivePLModel fivePLModel = (FivePLModel)Model;
			LogisticSlopeEstimator logisticSlopeEstimator = new LogisticSlopeEstimator();
			logisticSlopeEstimator.Model = Model;
			ADByMinMaxOfDataEstiimator aDByMinMaxOfDataEstiimator = new ADByMinMaxOfDataEstiimator();
			aDByMinMaxOfDataEstiimator.Model = Model;
			ADByCrmEstimator aDByCrmEstimator = new ADByCrmEstimator();
			aDByCrmEstimator.Model = Model;
			ADGByCRMEstimator adgByCRMEstimator = new ADGByCRMEstimator();
			adgByCRMEstimator.Model = Model;
			ADGByGuessingGEstimator adgByGuessingGEstimator = new ADGByGuessingGEstimator();
			adgByGuessingGEstimator.Model = Model;
			// Five steps each way, so every mixed a, d pair gives 1 + 5 + 5 = 11 g guesses.
			adgByGuessingGEstimator.GCountGreaterThanOne = 5;
			adgByGuessingGEstimator.GCountLessThanOne = 5;
			// The 0.97 factor puts the smallest guessed g slightly below the model's lower g
			// bound. The largest guess equals the upper bound.
			adgByGuessingGEstimator.GLo = fivePLModel.Constraints.g.getLo() * 0.97;
			adgByGuessingGEstimator.GHi = fivePLModel.Constraints.g.getHi();
			ADMixingEstimator aDMixingEstimator = new ADMixingEstimator();
			aDMixingEstimator.Model = Model;
			FivePLMultipointInitialFitEstimator multipointInitialFitEstimator = new FivePLMultipointInitialFitEstimator();
			multipointInitialFitEstimator.Model = Model;
			multipointInitialFitEstimator.NumberOfTrials = 11;
			ABCDGByLogitLogEstimator aBCDGByLogitLogEstimator = new ABCDGByLogitLogEstimator();
			aBCDGByLogitLogEstimator.Model = Model;
			BestSSeFractionEstimator bestSSeFractionEstimator1 = new BestSSeFractionEstimator();
			bestSSeFractionEstimator1.Model = Model;
			bestSSeFractionEstimator1.Fraction = 0.7d;
			ABCDGPolishEstimator aBCDGPolishEstimator1 = new ABCDGPolishEstimator();
			aBCDGPolishEstimator1.Model = Model;
			// One polishing iteration per kept candidate.
			aBCDGPolishEstimator1.PolishIterations = 1;
			BestSSeFractionEstimator bestSSeFractionEstimator2 = new BestSSeFractionEstimator();
			bestSSeFractionEstimator2.Model = Model;
			bestSSeFractionEstimator2.Fraction = 0.7;
			BestSSeEstimator bestSSeEstimator = new BestSSeEstimator();
			bestSSeEstimator.Model = Model;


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
			// Example: two merged sets that each hold a and d become four pairs here, which gives
			// 44 guessing results.
			IList aDs = aDMixingEstimator.Estimate();

			multipointInitialFitEstimator.Inputs = aDs;
			IList multipointFits = multipointInitialFitEstimator.Estimate();
			
			// Get the ADG parameters:
			ArrayList thisSetOfGEstimate = new ArrayList();
			adgByCRMEstimator.Inputs = slope;
			// CRM-based a, d, g sets come from the slope, not from the mixed pairs.
			thisSetOfGEstimate.AddRange(adgByCRMEstimator.Estimate());
			adgByGuessingGEstimator.Inputs = aDs;
			thisSetOfGEstimate.AddRange(adgByGuessingGEstimator.Estimate());
			
			// For all of these AD and ADG combos, estimate A, B, C, and D
			ArrayList allABCDGEstimates = new ArrayList();
			aBCDGByLogitLogEstimator.Inputs = thisSetOfGEstimate;
			allABCDGEstimates.AddRange(aBCDGByLogitLogEstimator.Estimate());
			allABCDGEstimates.AddRange(multipointFits);
			
			// Keep only the best few ones, and polish them off.
			bestSSeFractionEstimator1.Inputs = allABCDGEstimates;
			// Example: 60 pooled candidates round to 42 survivors at 0.7.
			IList bestFit = bestSSeFractionEstimator1.Estimate();
			
			// Polish off the best fit.
			aBCDGPolishEstimator1.Inputs = bestFit;
			IList polished = aBCDGPolishEstimator1.Estimate();
			
			// Keep the best of the polished guesses.
			bestSSeFractionEstimator2.Inputs = polished;
			// Applies the 0.7 cut again after polishing, so with the count above 42 becomes 29.
			bestFit = bestSSeFractionEstimator2.Estimate();
			
			bestSSeEstimator.Inputs = bestFit;
			IList best = bestSSeEstimator.Estimate();
			return best;
		}
	}
}
