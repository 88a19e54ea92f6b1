namespace com.ralvedor.math.datamodel
{
	using com.ralvedor.math.function;

	/// <summary>
	/// This interface describes a model that deals with number 1d datapoints. 
	/// Any class that implements ScalarModel1d could do the job.
	/// </summary>
	public interface ScalarModel1d
	{
		/// <summary>
		/// This string is paired with readData on implementations that also read data.
		/// </summary>
		string dataToString();

		/// <summary>
		/// Returns -1 if the model hasn't been fit, and the degrees of freedom otherwise.
		/// </summary>
		int getDf();


		/// <summary>
		/// Returns function to minimize. When this is minimized over the parameters, the
		/// returned object can also be used Scalar1d or an Scalar1d with a contraction mapping applied.
		/// </summary>
		MinimizableNd getMinimizable();
	}

}
