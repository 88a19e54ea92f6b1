namespace com.ralvedor.math.function
{

	/// <summary>
	/// This interface describes an N-dimensional function where the result is a scalar. 
	/// Any class that implements ScalarNd could do the job.
	/// </summary>
	public interface ScalarNd
	{
		/// <summary>
		/// Returns f(x) where x is a vector of parameters.
		/// </summary>
		double f(double[] x);

		/// <summary>
		/// Returns an array of ParameterDesc for the description and range of each parameter.
		/// When manually minimizing a function, the user will be prompted for initial guess for each parameter.
		/// This array can also be used by a GUI to create guess boxes for each parameter.
		/// </summary>
		ParameterDesc[] getParameterDescs();
	}

}
