namespace com.ralvedor.math.variancemodel
{
	using com.ralvedor.math.geometry2d;

	/// <summary>
	/// A variance model simply provides an interface for getting the variance from an x-value.
	/// </summary>
	public interface VarianceModel
	{
 
		/// <summary>
		/// This returns the variance for this data point.
		/// </summary>
		/// <param name="dataPoint"> A point for which you want the variance. </param>
		double getVariance(Point dataPoint);
	}

}
