/*
 * Rescales a cloned dataset for a four-parameter fit. Each y maps to (y-d)/(a-d), and each weight
 * is multiplied by (a-d)^2.
 */
using com.ralvedor.math.datamodel;

namespace com.ralvedor.math.datamodel.logistic
{
	/// <summary>
	/// This class contains static utility methods for use in processing data
	/// for 4-parameter logistic regression.
	/// </summary>
	public class FourPLLogisticUtilities : LogisticUtilities
	{

		public static ScalarDataset1d normalizeForLogitLogTransform(ScalarDataset1d dataset, AD ad) {
			ScalarDataset1d result = (ScalarDataset1d) dataset.Clone();
			ScalarModelpoint1d[] oldPoints = dataset.getData();
			ScalarModelpoint1d[] newPoints = result.getData();
			ScalarModelpoint1d oldPoint, newPoint;
			double ymax_minus_ymin = ad.a - ad.d;
			double ymax_minus_ymin_squared = ymax_minus_ymin*ymax_minus_ymin;
			
			for(int i = 0; i < oldPoints.Length; i++) {
				oldPoint = oldPoints[i];
				newPoint = newPoints[i];
				// For example, a=10, d=2 and y=6 give a new y of 0.5 and a weight of w*64.
				newPoint.set(oldPoint.getWeight()*ymax_minus_ymin_squared,
				             oldPoint.getX(), ((oldPoint.getY() - ad.d)/ymax_minus_ymin));
			}
			return result;
		}
	}
}
