/*
 * Rescales a cloned dataset for a five-parameter fit. Each y becomes ((y-d)/(a-d))^(1/g), and each
 * weight is scaled to match, while the input dataset is left unchanged.
 */
using System;
using com.ralvedor.math.datamodel;

namespace com.ralvedor.math.datamodel.logistic
{
	/// <summary>
	/// This class contains static utility methods for use in processing data
	/// for 5-parameter logistic regression.
	/// </summary>
	public class FivePLLogisticUtilities : LogisticUtilities
	{

		public static ScalarDataset1d normalizeForLogitLogTransform(ScalarDataset1d dataset, ADG adg) {
			ScalarDataset1d result = (ScalarDataset1d) dataset.Clone();
			ScalarModelpoint1d[] oldPoints = dataset.getData();
			ScalarModelpoint1d[] newPoints = result.getData();
			ScalarModelpoint1d oldPoint, newPoint;
			double ymax_minus_ymin = adg.a - adg.d;
			double ymax_minus_ymin_squared = ymax_minus_ymin*ymax_minus_ymin;
			
			for(int i = 0; i < oldPoints.Length; i++) {
				oldPoint = oldPoints[i];
				newPoint = newPoints[i];
				// With g=1 this factor is 1. Then a=2, d=0 and y=1 give a new y of 0.5 and a
				// weight of w*4, the same result as the four-parameter version.
				double weight_prime = 1/(Math.Pow((Math.Pow(oldPoint.getY(), (1/adg.g)-1.0)/adg.g), 2.0));
				newPoint.set(oldPoint.getWeight()*ymax_minus_ymin_squared*weight_prime,
				             oldPoint.getX(), Math.Pow(((oldPoint.getY()-adg.d)/ymax_minus_ymin), (1/adg.g)));
			}
			return result;
		}
	}
}
