namespace com.ralvedor.math.function
{

	/// <summary>
	/// The minimizer starts from getInitialPoint. Its length must match getParameterDescs.
	/// </summary>
	public interface MinimizableNd : ScalarNd
	{
		/// <summary>
		/// Returns the initial point for the minimization. 
		/// </summary>
		double[] getInitialPoint();
	}

}
