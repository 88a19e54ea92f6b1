namespace com.ralvedor.math.function
{
	/// <summary>This interface describes a double->double function.
	/// </summary>
	public interface Scalar1d
	{
		/// <summary>
		/// This returns function(x) where x is a single parameter. 
		/// </summary>
		/// <param name="x"> Parameter for the function. </param>
		double f(double x);
	}
}
