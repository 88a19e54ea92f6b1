namespace com.ralvedor.math.function
{
	/// <summary>
	/// This interface describes a double->double function with parameters.  This allows a user interface to create suitable-length slots for parameters
	/// and enables functions to become first-class objects. Any class that implements
	/// ScalarParameterized1d could do the job.
	/// </summary>
	public interface ScalarParameterized1d : Scalar1d
	{
		/// <summary>
		/// This returns an array of ParameterDesc for the name and range of each parameter.
		/// </summary>
		ParameterDesc[] getParameterDescs();

		/// <summary>
		/// This returns an array of numeric values for each parameter, or null if the paramters have not been
		/// initialized.
		/// </summary>
		double[] getParameters();
	}
}
